/*
 * Runs a cat that deactivates itself once it falls below height -1. On a repeating 7-second timer
 * it aims at the object tagged MiniCam and lunges at it at speed 20 with a sound. Touching that
 * object pushes it sideways at speed 6, away from the cat's side.
 */
using UnityEngine;

public class Cat : MonoBehaviour
{
    public AudioSource catAudio;
    private GameObject miniCam;
    /// <summary>
    /// Public so GameManager can zero it when it respawns the cat.
    /// </summary>
    public float timer;


    void Awake()
    {
        miniCam = GameObject.FindGameObjectWithTag("MiniCam");
        catAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.y<-1)
        {
            gameObject.SetActive(false);
        }
        
        timer += Time.deltaTime;
        if(timer>5)
        {
            transform.LookAt(miniCam.transform);
        }

        // Past 5 s the cat turns toward the camera every frame. At 7 s the timer resets, so each
        // cycle is 2 s of tracking and then one dash along its forward axis.
        if (timer > 7)
        {
            transform.LookAt(miniCam.transform);
            timer = 0;
            GetComponent<Rigidbody>().velocity = transform.forward * 20;
            catAudio.Play();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == miniCam)
        {
            if(miniCam.transform.position.x>transform.position.x)
            {          
                miniCam.GetComponent<Rigidbody>().velocity = Vector3.right*6;
            }
            else
            {
                miniCam.GetComponent<Rigidbody>().velocity = Vector3.right * -6;
            }
        }
    }
}
