/*
 * Keeps the camera at its starting offset from the player, easing 20% of the way toward targetPos
 * plus that offset each frame. Ground moves targetPos only on a new landing, so the camera steps
 * between platforms instead of following each jump.
 */
using UnityEngine;

public class JumpGameCam : MonoBehaviour
{
    private GameObject player;

    public Vector3 targetPos;
    private Vector3 offset;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        targetPos = player.transform.position;
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, targetPos+offset, 0.2f);

    }

}
