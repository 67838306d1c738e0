/*
 * Moves the object one unit forward per frame for its first 3 seconds, then fires the Stand
 * animator trigger on every later frame.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    float timer;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer<3)
        {
            transform.Translate(Vector3.forward);
        }
        else
        {
           GetComponent<Animator>().SetTrigger("Stand");
        }
        
    }
}
