/*
 * Cycles a phone through idle, ringing and talking states, shown as sprites 0, 1 and 2. It rings
 * once phoneTimer passes 10 s; the timer starts at a random 0 to 9, so the first ring comes after
 * about 1 to 10 s. TouchPhone answers a ringing phone or hangs up a talking one. Left ringing for
 * more than 5 s, the phone raises GameManager.foodCome and schedules a loss 4 s later, unless the
 * level is completed by then.
 */
using UnityEngine;

public class Phone : MonoBehaviour
{
    public int phoneState; // 0 no calling 1 calling 2 talking
    public AudioSource callingAudio;
    public AudioSource talkingAudio;
    public float phoneTimer;
    float callingTimer;

    public GameObject screen;
    public Sprite[] textures;

    void Awake()
    {
        phoneTimer = Random.Range(0, 10);
    }

    // Update is called once per frame
    void Update()
    {
        if(phoneState==0)
        {
            screen.GetComponent<SpriteRenderer>().sprite = textures[0];
            phoneTimer += Time.deltaTime;

            if(phoneTimer>10)
            {
                phoneState++;
                phoneTimer = 0;
                callingAudio.Play();
                Debug.Log(0);
            }
            // The calling timer is zeroed while idle, so each new ring gets the full 5 s before
            // food is sent.
            callingTimer = 0;
        }
        else if(phoneState==1)
        {
            screen.GetComponent<SpriteRenderer>().sprite = textures[1];
            callingTimer += Time.deltaTime;
            if(callingTimer>5)
            {
                GameManager.foodCome = true;
                // Each frame past 5 s of ringing schedules another delayed check, and each one
                // ends the game only if the level is not yet completed.
                Invoke("FoodManFindAnimationCompleted", 4);

            }
        }
        else
        {
            callingTimer = 0;
            screen.GetComponent<SpriteRenderer>().sprite = textures[2];
        }


    }

    public void TouchPhone()
    {
        // A touch in state 0 does nothing. The returns stop the change from 1 to 2 from falling
        // through into the hang-up branch in the same call.
        if(phoneState == 1)
        {
            callingAudio.Stop();
            talkingAudio.Play();
            phoneState++;
            Debug.Log(1);
            return;
        }
        if(phoneState ==2)
        {
            talkingAudio.Stop();
            phoneState = 0;
            Debug.Log(2);
            return;
        }
    }

    private void FoodManFindAnimationCompleted()
    {
        if(!GameManager.gameCompleted)
        {
            GameManager.gameOver = true;
        }
    }


}
