/*
 * Runs a timed income round each frame: it adds random tips every 10 seconds toward a target,
 * counts play time up to 100 seconds, and tracks how long a shared face percentage stays above
 * half. Each outcome raises a static GameManager flag, but only while neither gameOver nor
 * gameCompleted is set. Tip size depends on JumpGameManager.score, and a coroutine briefly shows
 * each tip with a random viewer label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Sliders : MonoBehaviour
{
    public Slider incomeSlider;
    public Slider timeSlider;
    public Slider showFaceSlider;

    public int targetIncome;

    public int currentIncome;

    private float gameTimer;

    private float showFaceTimer;

    private float incomeTimer;

    public static float showFacePercent;

    public Text getIncomeText;

    private void Awake()
    {
        // Slider ranges are set only once here, so a later change to targetIncome does not update
        // the income bar's maximum.
        incomeSlider.maxValue = targetIncome;
        timeSlider.maxValue = 100;
        showFaceSlider.maxValue = 1;
    }

    private void Update()
    {
        // Once currentIncome reaches the target, the bar stops updating and the success flag is
        // set again on every frame.
        if(targetIncome > currentIncome)
        {
            incomeSlider.value = currentIncome;
        }
        else
        {
            if(!GameManager.gameOver && !GameManager.gameCompleted)
            {
                GameManager.getEnoughIncome = true;
            }
        }

        incomeTimer += Time.deltaTime;

        if(incomeTimer > 10)
        {
            incomeTimer = 0;
            GetIncome();
        }

        gameTimer += Time.deltaTime;

        if(gameTimer < 100)
        {
            // Casting to int makes the bar advance in whole seconds.
            timeSlider.value = (int)gameTimer;
        }
        else
        {
            if (!GameManager.gameOver && !GameManager.gameCompleted)
            {
                GameManager.timeOver = true;
            }
        }

        showFaceSlider.value = showFacePercent;

        // One frame at or below 0.5 resets the timer, so the flag needs more than 7 unbroken
        // seconds above half.
        if(showFacePercent > 0.5f)
        {
            showFaceTimer += Time.deltaTime;
        }
        else
        {
            showFaceTimer = 0;
        }

        if(showFaceTimer > 7f && !GameManager.gameOver && !GameManager.gameCompleted)
        {
            GameManager.showFace = true;
        }
    }


    private void GetIncome()
    {
        // The integer Random.Range excludes its upper bound, so tips are 10–90 below 1000 points,
        // 50–190 below 2000, and 100–290 otherwise.
        if (JumpGameManager.score < 1000)
        {
            int income = Random.Range(1, 10) * 10;
            currentIncome += income;
            getIncomeText.text = "打赏" + income.ToString();
        }
        else if (JumpGameManager.score >= 1000 && JumpGameManager.score < 2000)
        {
            int income = Random.Range(5, 20) * 10;
            currentIncome += income;
            getIncomeText.text = "打赏" + income.ToString();
        }
        else
        {
            int income = Random.Range(10, 30) * 10;
            currentIncome += income;
            getIncomeText.text = "打赏" + income.ToString();
        }

        StartCoroutine(ShowGetIncomeText());
    }

    IEnumerator ShowGetIncomeText()
    {
        getIncomeText.enabled = true;
        // The value is 0–4, which selects one of five prefixes.
        int i = Random.Range(0, 5);
        if (i == 0)
        {
            getIncomeText.text = "观众甲" + getIncomeText.text;
        }
        else if (i == 1)
        {
            getIncomeText.text = "观众乙" + getIncomeText.text;
        }
        else if (i == 2)
        {
            getIncomeText.text = "观众丙" + getIncomeText.text;
        }
        else if (i == 3)
        {
            getIncomeText.text = "观众丁" + getIncomeText.text;
        }
        else 
        {
            getIncomeText.text = "观众戊" + getIncomeText.text;
        }
        // The text stays visible for 2 seconds, well inside the 10-second gap between tips.
        yield return new WaitForSeconds(2);
        getIncomeText.enabled = false;
    }
}
