using UnityEngine;

public class MainCam : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Same camera move trigger GameManager uses for the food man, fired by hand with R.
        if(Input.GetKeyDown(KeyCode.R))
        {
            GetComponent<Animator>().SetTrigger("move");
        }
    }
}
