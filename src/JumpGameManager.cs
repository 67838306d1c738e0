/*
 * Holds the jump game's score. Events elsewhere move targetScore, and score eases 2% of the gap
 * toward it each frame, so 1000 heading for 1100 becomes 1002 after one frame. After 5 s without a
 * space press, targetScore drains by 10 per second.
 */
using UnityEngine;
using UnityEngine.UI;


public class JumpGameManager : MonoBehaviour
{
    public static float targetScore;
    public static float score;

    private float spaceTimer;
    public Text scoreText;


    void Awake()
    {
        targetScore = 1000;
        score = 1000;
    }

    // Update is called once per frame
    void Update()
    {
        spaceTimer += Time.deltaTime;
        if (spaceTimer > 5)
        {
            targetScore -= Time.deltaTime*10;
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            spaceTimer = 0;
        }

        score = Mathf.Lerp(score, targetScore, 0.02f);
        // The text stops updating once the score is 0 or below, so no negative count is shown.
        if(score>0)
        {
            scoreText.text = "观看: "+((int)score).ToString();
        }

    }
}
