/*
 * A landing platform for the jump game that picks a random facing in Awake. The first time the
 * Player enters its trigger, it becomes the respawn point and sets the jump direction. It also
 * turns the player, asks GroundManager for the next platform, moves the camera target to the
 * player and adds 100 to the target score. While the player stays on it, the direction and
 * rotation are re-applied every physics step.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
    public bool facingRight;
    private bool touched;

    private GameObject groundManager;
    private GameObject player;
    private GameObject jumpGameCam;

    private void Awake()
    {
        // The int overload of Random.Range excludes its maximum, so this is an even 0-or-1 choice.
        if(Random.Range(0,2)==0)
        {
            facingRight = true;
        }
        else
        {
            facingRight = false;
        }

        groundManager = GameObject.FindGameObjectWithTag("GroundManager");
        player = GameObject.FindGameObjectWithTag("Player");
        jumpGameCam = GameObject.FindGameObjectWithTag("JumpGameCam");

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player"&&!touched)
        {
            player.GetComponent<JumpMan>().rebornPos = transform.position;
            player.GetComponent<JumpMan>().jumpToRight = facingRight;
            if(facingRight)
            {
                // A yaw of 90 faces +x, matching the (1,1,0) right jump; a yaw of 0 faces +z,
                // matching the (0,1,1) forward jump.
                other.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
            else
            {
                other.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // This latch means scoring and spawning happen once per platform, even if the player
            // leaves and lands on it again.
            touched = true;
            groundManager.GetComponent<GroundManager>().SpawnGround();
            jumpGameCam.GetComponent<JumpGameCam>().targetPos = player.transform.position;
            JumpGameManager.targetScore += 100;
            other.GetComponent<JumpMan>().getScoreAudio.Play();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            player.GetComponent<JumpMan>().jumpToRight = facingRight;
            if (facingRight)
            {
                other.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
            else
            {
                other.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

        }
    }



}
