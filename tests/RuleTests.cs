/*
 * Checks the game's rules at their exact bounds and on paths that must not change state. The tests
 * set static fields or call private methods by reflection, then run frames and read the result.
 * They depend on Play's fixed random seed, which makes the 300 tip draws and the timings repeat
 * from run to run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the game rests on, at their bounds and on their error paths.
/// </summary>
public class RuleTests : Play
{
    [Theory]
    [InlineData(999.9f, 10, 90)]
    [InlineData(1000, 50, 190)]
    [InlineData(1999.9f, 50, 190)]
    [InlineData(2000, 100, 290)]
    public void TipTierFollowsTheViewerCountAtItsBounds(float viewers, int least, int most)
    {
        Run("load 1");
        Sliders sliders = Get<Sliders>("Sliders");
        MethodInfo getIncome = typeof(Sliders).GetMethod("GetIncome", BindingFlags.Instance | BindingFlags.NonPublic);
        JumpGameManager.score = viewers;
        // Each call adds one tip to currentIncome, so the difference before and after is that tip.
        // With the fixed seed, the 300 draws are expected to reach both ends of the range.
        var tips = Enumerable.Range(0, 300).Select(i =>
        {
            int before = sliders.currentIncome;
            getIncome.Invoke(sliders, null);
            return sliders.currentIncome - before;
        }).ToList();
        Assert.Equal(least, tips.Min());
        Assert.Equal(most, tips.Max());
    }

    [Fact]
    public void MenuUnlocksUpToLevelArrivedAndCompletingOnlyRaisesIt()
    {
        Menu.levelArrived = 2;
        Run("load 0");
        Assert.True(Get<Button>("Level2").interactable);
        // Finishing level 1 when level 5 is already reached must leave levelArrived at 5.
        Menu.levelArrived = 5;
        Run("load 1");
        Get<Sliders>("Sliders").currentIncome = 1000;
        Run("wait 0.1");
        Assert.True(GameManager.gameCompleted);
        Assert.Equal(5, Menu.levelArrived);
    }

    [Fact]
    public void CompletedLevelStaysWonUnlocksTheNextAndNextLoadsIt()
    {
        Run("load 1");
        // An income of 1000 completes the level, shows the completed panel and unlocks level 2. A
        // later drain of the score below 100 must not turn the win into a loss.
        Get<Sliders>("Sliders").currentIncome = 1000;
        Run("wait 1");
        Assert.Equal(540, Where("CompletedPanel").y, 0);
        Assert.Equal(2, Menu.levelArrived);
        WaitUntil(output => JumpGameManager.score < 100, 120);
        Run("wait 0.02");
        Assert.False(GameManager.gameOver);
        Run("ui Next", "wait 2.1");
        Assert.Equal("Level2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Run("ui Menu", "wait 0.02");
        Assert.True(Get<Button>("Level2").interactable);
    }

    [Fact]
    public void LostLevelIsNotCompletedByIncomeOrTime()
    {
        Run("load 1");
        WaitUntil(output => GameManager.gameOver);
        // After a loss, neither enough income nor 100 s of play sets its flag, and even forcing
        // timeOver must not complete the level or unlock level 2.
        Get<Sliders>("Sliders").currentIncome = 1000;
        Run("wait 100");
        Assert.False(GameManager.getEnoughIncome || GameManager.timeOver);
        GameManager.timeOver = true;
        Run("wait 0.02");
        Assert.False(GameManager.gameCompleted);
        Assert.True(Menu.levelArrived < 2);
    }

    [Fact]
    public void RelightingTheLampRestartsTheDarkTime()
    {
        Run("load 1");
        WaitUntil(output => output.Contains("Lamp AudioSource Play"), 7);
        // Relighting 4 s into the dark resets the count. After the next dark starts, noLight is
        // still false at 4 s and true by 5.1 s.
        Run("wait 4", "click Lamp");
        WaitUntil(output => output.Contains("Lamp AudioSource Play"), 7);
        Run("wait 4");
        Assert.False(GameManager.noLight);
        Run("wait 1.1");
        Assert.True(GameManager.noLight);
    }

    [Fact]
    public void KnockedDownWebcamShowsTheFaceWhateverItsX()
    {
        Run("load 1");
        // Placed at x 0.2, near the centre but off its stand at z -30, the webcam falls below y 5
        // and still counts as fully showing the face.
        Find("MiniCam").transform.position = new Vector3(0.2f, 5.5f, -30);
        Run("wait 0.5");
        Assert.True(Where("MiniCam").y < 5);
        Assert.Equal(1, Sliders.showFacePercent);
        Assert.True(Find("NoCamIcon").activeSelf);
    }

    [Fact]
    public void FallingPlayerComesBackAboveTheLastPlatformForTwoHundred()
    {
        // Pressing FDown for a second drops the player. The respawn at x 100, y 3 is expected to
        // cost exactly 200 of the target score within 5 s.
        Run("load 1", "wait 0.1", "ui FDown", "wait 1", "ui FUp");
        float before = JumpGameManager.targetScore;
        WaitUntil(output => JumpGameManager.targetScore < before, 5);
        Assert.Equal(before - 200, JumpGameManager.targetScore);
        Assert.Equal(100, Where("Player").x, 0);
        Assert.Equal(3, Where("Player").y, 0);
    }

    [Fact]
    public void PhoneTouchedWhileIdleStaysIdle()
    {
        Run("load 1", "wait 0.1");
        Phone phone = Get<Phone>("Phone");
        // A touch on a phone that is not ringing must leave phoneState at 0.
        phone.TouchPhone();
        Assert.Equal(0, phone.phoneState);
    }
}
