/*
 * Charge-and-release jumping for the player. Pressing space or the on-screen button starts a
 * charge timer and squashes the model. Releasing launches the rigidbody diagonally right or
 * forward, with speed scaled by the charge time. Falling below -5 puts the player 3 units above
 * the last platform touched and takes 200 from the target score.
 */
using UnityEngine;

public class JumpMan : MonoBehaviour
{
    public bool jumpToRight;
    public float jumpTimer;
    /// <summary>
    /// Static so that RightTarget skips touch input while a jump is being charged.
    /// </summary>
    public static bool readyForJump;
    public AudioSource readyAudio;
    public AudioSource getScoreAudio;
    public Vector3 rebornPos;

    private void Awake()
    {
        rebornPos = transform.position;
    }

    /// <summary>
    /// In Update, not FixedUpdate, so GetKeyDown and GetKeyUp see every press.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            FButtonDown();
        }
        if(readyForJump)
        {
            jumpTimer += Time.deltaTime;
        }
        if(Input.GetKeyUp(KeyCode.Space))
        {
            FButtonUp();
        }
        if(transform.position.y<-5)
        {
            transform.position = rebornPos+Vector3.up*3;
            JumpGameManager.targetScore -= 200;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }


        if(readyForJump)
        {
           // The squash grows with charge time, down to a tenth of the height.
           transform.localScale = new Vector3(1, Mathf.Clamp(1-jumpTimer, 0.1f, 1), 1);
        }
    }

    void PlayerJump(float jumpPower)
    {
        if (jumpToRight)
        {
            // A 1-second charge gives (1,1,0)*10, a speed of about 14.1. Nothing caps the charge
            // time, so the speed grows with how long the button is held.
            GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 0) * jumpPower * 10;

        }
        else
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 1) * jumpPower * 10;
        }
    }

    public void FButtonDown()
    {
        readyForJump = true;
        jumpTimer = 0;
        readyAudio.Play();
    }

    public void FButtonUp()
    {
        readyForJump = false;
        PlayerJump(jumpTimer);       
        readyAudio.Stop();
        // Restores full height, since the squash in Update only runs while charging.
        transform.localScale = new Vector3(1, 1, 1);

    }

}
