/*
 * Turns mouse and touch input into a pointer marker and drag-and-drop. A ray against touchLayer
 * places this marker at the hit. Pressing on anything not tagged Table picks it up, zeroing its
 * rotation and showing a guide plane at its depth; lamps are relit, phones and cats react, and a
 * camera object is moved to z = -35. The held object then follows the ray until release restores
 * its colliders, and when neither a touch nor the mouse button is down, the plane hides and the
 * marker returns to its start.
 */
using UnityEngine;

public class RightTarget : MonoBehaviour
{
    /// <summary>
    /// Only colliders on these layers are struck by the mouse and touch rays.
    /// </summary>
    public LayerMask touchLayer;
    public GameObject targetObject;
    public GameObject targetObjectPlane;
    public Vector3 defaultPos;


    void Awake()
    {
        defaultPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        // hit stays default when nothing is struck, so a null collider is the miss test. The ray
        // reaches 100 units.
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, touchLayer);
        if (hit.collider != null)
        {
            // The marker is offset 1 unit along -z and 0.3 units up from the hit point.
            transform.position = hit.point + Vector3.forward * -1+Vector3.up*0.3f;
            if (Input.GetMouseButtonDown(0))
            {
                // Table-tagged surfaces take the pointer but are never picked up.
                if (hit.collider.gameObject.tag != "Table")
                {
                    targetObject = hit.collider.gameObject;
                    targetObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                //for kitchen instrument
                if (targetObject)
                {
                    // The guide plane goes to the held object's z at x = y = 0 and stays shown
                    // until both touch and mouse are released.
                    targetObjectPlane.SetActive(true);
                    targetObjectPlane.transform.position = new Vector3(0, 0, targetObject.transform.position.z);
                }

                //for lamp
                if (hit.collider.gameObject.GetComponent<Lamp>())
                {
                    // The lamp check uses the struck collider itself, so it works whether or not
                    // the lamp became the held object.
                    hit.collider.gameObject.GetComponent<Lamp>().TouchLight();
                }

                if (targetObject)
                {
                    //for boxcollider
                    if (targetObject.GetComponent<BoxCollider>())
                    {
                        // With its box collider off, the held object no longer blocks the ray, so
                        // later hit points come from what lies behind it.
                        targetObject.GetComponent<BoxCollider>().enabled = false;
                    }
                    //for phone
                    if (targetObject.GetComponent<Phone>())
                    {
                        targetObject.GetComponent<Phone>().TouchPhone();
                    }
                    //for cat
                    if (targetObject.GetComponent<Cat>())
                    {
                        targetObject.GetComponent<Cat>().catAudio.Play();
                    }

                    //for cam
                    if (targetObject.GetComponent<MiniCam>())
                    {
                        // A grabbed camera object is placed at z = -35, and the drag below keeps
                        // that depth.
                        targetObject.transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -35);
                    }

                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                // On release, the held object's colliders are switched back on before the
                // reference is cleared.
                if (targetObject)
                {
                    //for boxcollider
                    if (targetObject.GetComponent<BoxCollider>())
                    {
                        targetObject.GetComponent<BoxCollider>().enabled = true;
                    }


                    //for spherecollider
                    if (targetObject.GetComponent<SphereCollider>())
                    {
                        targetObject.GetComponent<SphereCollider>().enabled = true;
                    }
                }

                targetObject = null;
            }

            if (targetObject != null)
            {
                // The held object keeps its own z and follows the hit point in x, and in y at 0.1
                // below it.
                targetObject.transform.position = new Vector3(hit.point.x, hit.point.y - 0.1f, targetObject.transform.position.z);
            }


        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                // A release over empty space only drops the reference and leaves the colliders as
                // they were.
                targetObject = null;
            }
        }

        //mobile
        if (Input.touchCount > 0&&!JumpMan.readyForJump)
        {
            // The touch path runs only while no jump is being charged. It reads the first finger
            // alone and casts a 200-unit ray.
            Touch touch = Input.GetTouch(0);
            RaycastHit boxHit;
            Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out boxHit, 200, touchLayer);

            if (boxHit.collider != null)
            {
                // Unlike the mouse path, the marker sits exactly on the hit point, and the held
                // object follows it with no y offset.
                transform.position = boxHit.point;

                // On touch, grabbing repeats every frame the finger stays down; the phone and the cat
                // answer only as it comes down.
                if (boxHit.collider.gameObject.tag != "Table")
                {
                    targetObject = boxHit.collider.gameObject;
                    targetObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                if (targetObject)
                {
                    targetObjectPlane.SetActive(true);
                    targetObjectPlane.transform.position = new Vector3(0, 0, targetObject.transform.position.z);
                    targetObject.transform.position = new Vector3(boxHit.point.x, boxHit.point.y, targetObject.transform.position.z);
                }

                //for lamp
                if (boxHit.collider.gameObject.GetComponent<Lamp>())
                {
                    boxHit.collider.gameObject.GetComponent<Lamp>().TouchLight();
                }

                //for boxcollider
                if (targetObject)
                {
                    if (targetObject.GetComponent<BoxCollider>())
                    {
                        targetObject.GetComponent<BoxCollider>().enabled = false;
                    }

                    //for phone
                    if (targetObject.GetComponent<Phone>() && touch.phase == TouchPhase.Began)
                    {
                        targetObject.GetComponent<Phone>().TouchPhone();
                    }

                    //for cat
                    if (targetObject.GetComponent<Cat>() && touch.phase == TouchPhase.Began)
                    {
                        targetObject.GetComponent<Cat>().catAudio.Play();
                    }

                    //for cam
                    if (targetObject.GetComponent<MiniCam>())
                    {
                        targetObject.transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -35);
                    }
                }

            }


        }
        else if (!Input.GetMouseButton(0))
        {

            // With no touch and no mouse button held, the held item's colliders come back on and the
            // drag ends.
            if (targetObject)
            {
                //for boxcollider
                if (targetObject.GetComponent<BoxCollider>() && targetObject.gameObject.tag!="Table")
                {
                    targetObject.GetComponent<BoxCollider>().enabled = true;
                }

                //for spherecollider
                if (targetObject.GetComponent<SphereCollider>())
                {
                    targetObject.GetComponent<SphereCollider>().enabled = true;
                }

            }

            // Ending the drag here also hides the guide plane and returns the marker to the
            // position recorded in Awake.
            targetObject = null;
            targetObjectPlane.SetActive(false);
            transform.position = defaultPos;


        }




    }


}
