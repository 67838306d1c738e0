/*
 * Sets rightPos and hides the warning icon only while the object is within 1 unit of x = 0;
 * otherwise it clears rightPos and shows the icon.
 */
using UnityEngine;

public class Mic : MonoBehaviour
{
    public bool rightPos;
    public GameObject noMicIcon;

    // Update is called once per frame
    void Update()
    {
        if(Mathf.Abs(transform.position.x)>1)
        {
            rightPos = false;
            noMicIcon.SetActive(true);
        }
        else
        {
            rightPos = true;
            noMicIcon.SetActive(false);
        }
    }


}
