/*
 * Keeps this object hovering 2 units along -z from the object tagged KeyBoard, moving half the
 * remaining distance each frame. It sits 1 unit above that object normally and 0.5 units above it
 * while space is held.
 */
using UnityEngine;

public class LeftTarget : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 targetPos;
    private GameObject keyBoard;

    void Awake()
    {
        startPos = transform.position;
        targetPos = startPos;
        keyBoard = GameObject.FindGameObjectWithTag("KeyBoard");


    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Space))
        {
            transform.position = Vector3.Lerp(transform.position, keyBoard.transform.position+new Vector3(0,0.5f,-2), 0.5f);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, keyBoard.transform.position+new Vector3(0,1,-2), 0.5f);
        }
    }
}
