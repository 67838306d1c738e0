/*
 * Runs a lamp on a random 5- or 6-second cycle: it flickers dark and then light in the last 2 s,
 * then goes dark with a sound. If it stays dark for more than 5 s, it sets GameManager.noLight,
 * which ends the level. TouchLight, called by RightTarget when the lamp is clicked or tapped,
 * relights it and restarts the cycle.
 */
using UnityEngine;

public class Lamp : MonoBehaviour
{
    public Material lightMaterial;
    public Material darkMaterial;
    public AudioSource lightOffAudio;
    private float timer;
    float lightTime;
    float darkTimer;
    bool noLight;

    void Awake()
    {
        lightTime = Random.Range(5, 7);
        GetComponent<MeshRenderer>().material = lightMaterial;
        lightOffAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // With a lightTime of 6, the lamp shows dark between 4 and 5 s and light between 5 and 6
        // s.
        if(timer>lightTime-2&&timer<lightTime-1)
        {
            GetComponent<MeshRenderer>().material = darkMaterial;
        }

        if(timer>lightTime-1&&timer<lightTime)
        {
            GetComponent<MeshRenderer>().material = lightMaterial;
        }

        if(timer>lightTime)
        {
            timer = 0;
            lightTime = Random.Range(5, 7);
            GetComponent<MeshRenderer>().material = darkMaterial;
            noLight = true;
            lightOffAudio.Play();
        }

        if(noLight)
        {
            darkTimer += Time.deltaTime;
        }
        else
        {
            darkTimer = 0;
        }

        // This disables the lamp's audio source. GameManager turns the flag into a loss unless the
        // level is already completed.
        if(darkTimer>5)
        {
            GameManager.noLight = true;
            lightOffAudio.enabled = false;
        }


    }

    public void TouchLight()
    {
        noLight = false;
        GetComponent<MeshRenderer>().material = lightMaterial;
        timer = 0;
    }
}
