/*
 * Checks each frame whether the object is high enough (y of at least 5) and within 1 unit of x =
 * 0, and shows a warning icon when it is not. It also reports its offset to
 * Sliders.showFacePercent: the absolute x when it is in place, and 1 when it is not.
 */
using UnityEngine;

public class MiniCam : MonoBehaviour
{
    public bool rightPos;
    private float timer;

    public GameObject noCamIcon;

    // Update is called once per frame
    void Update()
    {
        if(transform.position.y<5)
        {
            rightPos = false;
            noCamIcon.SetActive(true);
            Sliders.showFacePercent = 1;
        }
        else if(Mathf.Abs(transform.position.x)<1)
        {
            rightPos = true;
            noCamIcon.SetActive(false);
            // At x = -0.3 this reports 0.3. In-place values stay below 1, so 1 only ever marks the
            // out-of-place cases.
            Sliders.showFacePercent = Mathf.Abs(transform.position.x);
        }
        else
        {
            rightPos = false;
            noCamIcon.SetActive(true);
            Sliders.showFacePercent = 1;
        }
       
        if(!rightPos)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
        
    }



}
