/*
 * Lays out the jump course. It spawns a platform at its own position, then steps itself 5 to 9
 * units along +x or +z to match that platform's random facing, so the next platform lies in the
 * direction the player will jump. Instantiate runs the new Ground's Awake, so facingRight is
 * already chosen when it is read.
 */
using UnityEngine;

public class GroundManager : MonoBehaviour
{
    public GameObject groundPrefab;

    void Awake()
    {
        SpawnGround();
    }

    public void SpawnGround()
    {
        GameObject ground = Instantiate(groundPrefab, transform.position, Quaternion.identity);
        if (ground.GetComponent<Ground>().facingRight)
        {
            transform.position += Vector3.right * Random.Range(5, 10);
        }
        else
        {
            transform.position += Vector3.forward * Random.Range(5, 10);
        }
    }
}
