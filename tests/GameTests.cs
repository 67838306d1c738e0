/*
 * Drives each game feature through the host's text commands (load, ui, wait, hold, release, touch,
 * click, drag, drop, lift) and checks scene objects, static game fields and the printed log. Every
 * test first loads a scene over the seeded state reset by Play, so each waited time is counted
 * from that load. Several tests assert on the text that Run returns, because audio plays, animator
 * triggers and instantiations appear only as printed lines.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does.
/// </summary>
public class GameTests : Play
{
    [Fact]
    public void MenuSlidesOnePanelInAndQuits()
    {
        // A slid-in panel rests at y 540. Opening another panel moves the first one to y 2000, and
        // one that is swapped back out sits at -2000.
        Run("load 0", "ui Levels", "wait 0.5");
        Assert.Equal(540, Where("LevelsPanel").y, 0);
        Run("ui Options", "wait 0.5");
        Assert.Equal(540, Where("OptionsPanel").y, 0);
        Assert.Equal(2000, Where("LevelsPanel").y, 0);
        Run("ui Levels", "wait 0.5");
        Assert.Equal(-2000, Where("OptionsPanel").y, 0);
        // Play resets levelArrived to 0, yet Level1 is still expected to be clickable while Level2
        // stays locked.
        Assert.True(Get<Button>("Level1").interactable);
        Assert.False(Get<Button>("Level2").interactable);
        Assert.Contains("Application.Quit", Run("ui Quit"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelButtonLoadsThroughLoadingScene()
    {
        // After 1.02 s the loading scene is showing level 1's challenge text and icon with
        // progress at 0.5. One more second reaches build index 1.
        Run("load 0", "ui Level1", "wait 1.02");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Challenge of level 1", Get<Text>("ChallengeText").text);
        Assert.True(Find("Icon1").activeSelf);
        Assert.False(Find("Icon2").activeSelf);
        Assert.Equal(0.5f, Get<Slider>("ProgressSlider").value, 2);
        Run("wait 1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void JumpLandsOnTheNextPlatform()
    {
        Run("load 1", "wait 0.1");
        // The target score starts at 1100 and each landing is expected to add 100, giving the 1200
        // checked below.
        Assert.Equal(1100, JumpGameManager.targetScore);
        Vector3 next = Find("GroundManager").transform.position;
        // The newest platform clone is the one to land on. GroundManager has already moved to
        // where the next clone will be spawned.
        Vector3 target = Engine.objects.Last(o => o.name == "Ground(Clone)").transform.position;
        float distance = GroundDistance(Where("Player"), target);
        Assert.InRange(distance, 5, 9);
        // The hold time comes from the horizontal distance: for 8 units it is sqrt(8 × 9.81 / 200)
        // − 0.02 ≈ 0.61 s. InvariantCulture keeps a dot as the decimal mark whatever the machine's
        // culture, so the wait command gets a number it can read.
        string charge = Run("hold Space", "wait " + (System.Math.Sqrt(distance * 9.81 / 200) - 0.02).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Contains("Player AudioSource Play", charge);
        Assert.True(Find("Player").transform.localScale.y < 1);
        string landing = Run("release Space", "wait 1.5");
        Assert.Contains("instantiated Ground(Clone) at " + next, landing);
        Assert.Contains("ScoreSound AudioSource Play", landing);
        Assert.Equal(1200, JumpGameManager.targetScore);
        // Landing counts as within 1.5 units of the platform on the ground plane. The camera's
        // target must match, and the camera must sit 10 units behind it in z.
        Assert.True(GroundDistance(Where("Player"), target) < 1.5f);
        Vector3 seen = Get<JumpGameCam>("JumpGameCam").targetPos;
        Assert.True(GroundDistance(seen, target) < 1.5f);
        Assert.Equal(seen.z - 10, Where("JumpGameCam").z, 1);
    }

    /// <summary>
    /// Distance on the x–z plane only, ignoring height: (0,5,0) and (3,1,4) give 5.
    /// </summary>
    static float GroundDistance(Vector3 a, Vector3 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z));

    [Fact]
    public void ViewersEaseAndDrainWithoutSpace()
    {
        Run("load 1", "wait 1");
        // The viewer text shows the integer part of the score. After one second the score is
        // expected to be easing from 1000 toward the target of 1100.
        Assert.Equal("观看: " + (int)JumpGameManager.score, Get<Text>("ViewerText").text);
        Assert.InRange(JumpGameManager.score, 1000, 1100);
        Run("wait 9");
        // With no jump for 10 s the target is expected to fall to 1050. The score then drains
        // below 100 within 120 s, and the low-score texture shows one frame later.
        Assert.Equal(1050, JumpGameManager.targetScore, 0);
        WaitUntil(output => JumpGameManager.score < 100, 120);
        Run("wait 0.02");
        Assert.True(Find("LowScoreTexture").activeSelf);
    }

    [Fact]
    public void TipEveryTenSecondsShownForTwo()
    {
        Run("load 1", "wait 10.04");
        // The tip text must be a fixed prefix, one of five viewer names and an amount. At about
        // 1000 viewers the amount falls in the 50–190 tier checked in RuleTests.
        Match tip = Regex.Match(Get<Text>("TipText").text, "^观众[甲乙丙丁戊]打赏(\\d+)$");
        Assert.True(tip.Success && Get<Text>("TipText").enabled);
        Assert.InRange(int.Parse(tip.Groups[1].Value), 50, 190);
        // The first tip is the whole income so far, so the income slider equals it. Two seconds
        // later the text is hidden.
        Assert.Equal(int.Parse(tip.Groups[1].Value), Get<Slider>("IncomeSlider").value);
        Run("wait 2");
        Assert.False(Get<Text>("TipText").enabled);
        Assert.Equal(Sliders.showFacePercent, Get<Slider>("FaceSlider").value);
    }

    [Fact]
    public void LostLevelShowsFaceThenPanelAndRetries()
    {
        Run("load 1");
        // Without input the level is lost within the default 20 s. The camera trigger may be
        // printed in the frame that sets gameOver or in the next one, so both outputs are
        // searched.
        string lost = WaitUntil(output => GameManager.gameOver);
        Assert.Contains("Main Camera Animator trigger gameOver", lost + Run("wait 0.02"));
        Assert.Equal(0, Find("Girl").layer);
        Assert.False(Get<AudioSource>("GameManager").isPlaying);
        // The face appears between 1.9 s and 2.1 s after the loss. The game-over panel slides in
        // from -2000 to 540 after 1.5 s more.
        Run("wait 1.9");
        Assert.False(Find("Face").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("Face").activeSelf);
        Assert.Equal(-2000, Where("GameOverPanel").y, 0);
        Run("wait 1.5");
        Assert.Equal(540, Where("GameOverPanel").y, 0);
        Assert.Contains("scene loaded: Level1", Run("ui Retry", "wait 0.02"));
        Assert.False(GameManager.gameOver);
    }

    [Fact]
    public void TouchOrMouseDragsAnItemAndActsOnce()
    {
        // Touching MiniCam picks it up. Moving the touch to (3, 5.5, -35) puts the drag plane at
        // that z and the right hand at x 3, and lifting drops the item there with its collider
        // enabled again.
        Run("load 1", "touch MiniCam", "wait 0.1", "touch 3 5.5 -35", "wait 0.1");
        Assert.True(Find("DragPlane").activeSelf);
        Assert.Equal(-35, Where("DragPlane").z);
        Assert.Equal(3, Where("RightHand").x, 1);
        Run("lift", "wait 0.5");
        Assert.Equal(3, Where("MiniCam").x, 1);
        Assert.False(Find("DragPlane").activeSelf);
        Assert.True(Get<BoxCollider>("MiniCam").enabled);
        // A touch on empty space at (3, 5, -37) must pick nothing and leave the drag plane hidden.
        Run("touch 3 5 -37", "wait 0.1");
        Assert.Null(Get<RightTarget>("RightHand").targetObject);
        Assert.False(Find("DragPlane").activeSelf);
        Run("lift");
        // Assert.Single checks that one click or one touch plays the cat's sound exactly once, not
        // once for each input path.
        Assert.Single(Regex.Matches(Run("click Cat", "wait 0.1"), "Cat AudioSource Play"));
        Assert.Single(Regex.Matches(Run("touch Cat", "wait 0.1", "lift"), "Cat AudioSource Play"));
        // The same pick-and-drop done with the mouse commands, this time to x -3.
        Run("wait 0.1", "drag MiniCam", "wait 0.1", "drag -3 5.5 -35", "wait 0.1", "drop", "wait 0.5");
        Assert.Equal(-3, Where("MiniCam").x, 1);
        Assert.True(Get<BoxCollider>("MiniCam").enabled);
    }

    [Fact]
    public void LampGoesDarkAndAClickRelightsIt()
    {
        Run("load 1");
        // The lamp goes dark, with its sound, within 7 s of loading, and a click restores the
        // light material. Left dark after a reload, noLight is expected within 13 s.
        WaitUntil(output => output.Contains("Lamp AudioSource Play"), 7);
        Lamp lamp = Get<Lamp>("Lamp");
        Assert.Same(lamp.darkMaterial, Get<MeshRenderer>("Lamp").material);
        Run("click Lamp");
        Assert.Same(lamp.lightMaterial, Get<MeshRenderer>("Lamp").material);
        Run("load 1");
        WaitUntil(output => GameManager.noLight, 13);
        Assert.True(Find("NoLightTexture").activeSelf);
    }

    [Fact]
    public void PhoneRingsAndUnansweredBringsTheFoodMan()
    {
        Run("load 1");
        Phone phone = Get<Phone>("Phone");
        // Setting phoneTimer to 10 makes the phone ring within the next frames. The first click
        // answers it (state 2), the second ends it (state 0), and a touch also answers.
        phone.phoneTimer = 10;
        Run("wait 0.04");
        Assert.Equal("Calling", Get<SpriteRenderer>("PhoneScreen").sprite.name);
        Assert.Contains("PhoneVoice AudioSource Play", Run("click Phone"));
        Assert.Equal(2, phone.phoneState);
        Run("click Phone");
        Assert.Equal(0, phone.phoneState);
        phone.phoneTimer = 10;
        Run("wait 0.04", "touch Phone", "wait 0.1", "lift");
        Assert.Equal(2, phone.phoneState);

        Run("load 1");
        Get<Phone>("Phone").phoneTimer = 10;
        Assert.Contains("Phone AudioSource Play", Run("wait 0.02"));
        // Left unanswered, the food man arrives within 5.1 s and stands 3 s later, but the level
        // is lost only about a second after that.
        string came = Run("wait 5.1");
        Assert.Contains("FoodMan activated", came);
        Assert.Contains("Main Camera Animator trigger move", came);
        Assert.True(Find("FoodComeTexture").activeSelf);
        Assert.Contains("FoodMan Animator trigger Stand", Run("wait 3"));
        Assert.False(GameManager.gameOver);
        Run("wait 1");
        Assert.True(GameManager.gameOver);
    }

    [Fact]
    public void CatLeapsKnocksTheWebcamFallsAndComesBack()
    {
        Run("load 1", "wait 6.98");
        Assert.Contains("Cat AudioSource Play", Run("wait 0.1"));
        // About 7 s after loading the cat leaps, and the webcam is knocked toward -x at 5–6 units
        // a second.
        Assert.InRange(Get<Rigidbody>("MiniCam").velocity.x, -6, -5);
        WaitUntil(output => !Find("Cat").activeSelf, 3);
        // The cat stays hidden for about 10 s and then returns at y 5, z -37, where it can be
        // clicked again.
        Run("wait 9.9");
        Assert.False(Find("Cat").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("Cat").activeSelf);
        Assert.Equal(5, Where("Cat").y, 1);
        Assert.Equal(-37, Where("Cat").z, 1);
        Assert.Contains("Cat AudioSource Play", Run("click Cat"));
    }

    [Fact]
    public void WebcamOffCentreShowsTheFaceAndLoses()
    {
        // Dropping the webcam at x 0.7 sets the face slider to 0.7. The face is shown between 6.6
        // s and 7.2 s after the drop, and then the slider reads 1.
        Run("load 1", "touch MiniCam", "wait 0.1", "touch 0.7 5.5 -35", "wait 0.1", "lift", "wait 0.1");
        Assert.Equal(0.7f, Get<Slider>("FaceSlider").value, 1);
        Assert.False(Find("NoCamIcon").activeSelf);
        Run("wait 6.5");
        Assert.False(GameManager.showFace);
        Run("wait 0.6");
        Assert.True(Find("ShowFaceTexture").activeSelf);
        Assert.True(Find("NoCamIcon").activeSelf);
        Assert.Equal(1, Get<Slider>("FaceSlider").value);
    }

    [Fact]
    public void MicOffCentreShowsTheNoMicIcon()
    {
        // The mic dropped at x 2 shows the no-mic icon, and dropped again at x 0.5 hides it.
        Run("load 1", "touch Mic", "wait 0.1", "touch 2 5.5 -40", "wait 0.1", "lift", "wait 0.1");
        Assert.True(Find("NoMicIcon").activeSelf);
        Run("touch Mic", "wait 0.1", "touch 0.5 5.5 -40", "wait 0.1", "lift", "wait 0.1");
        Assert.False(Find("NoMicIcon").activeSelf);
    }

    [Fact]
    public void LeftHandPressesWhileSpaceIsHeld()
    {
        Run("load 1", "wait 0.5");
        // Holding Space lowers the left hand from y 6 to 5.5 within half a second, and releasing
        // it restores y 6.
        Assert.Equal(6, Where("LeftHand").y, 2);
        Run("hold Space", "wait 0.5");
        Assert.Equal(5.5f, Where("LeftHand").y, 2);
        Run("release Space", "wait 0.5");
        Assert.Equal(6, Where("LeftHand").y, 2);
    }

    [Fact]
    public void RKeyMovesTheMainCamera()
    {
        // The trailing newline checks that the printed trigger name is exactly "move".
        Assert.Contains("Main Camera Animator trigger move\n", Run("load 1", "hold R", "wait 0.02", "release R"));
    }

    [Fact]
    public void WheelSpinsAndItsMotionAmountFollows()
    {
        Run("load Wheel", "hold UpArrow", "wait 0.3");
        Material material = Get<MeshRenderer>("Wheel").material;
        int motion = Shader.PropertyToID("_MotionAmount");
        // While accelerating, the motion amount tracks minus the x spin divided by 100. Held
        // longer it reads 0.25, or -0.25 when reversed.
        Assert.Equal(-Get<Rigidbody>("Wheel").angularVelocity.x / 100, material.GetFloat(motion), 3);
        Run("wait 1");
        Assert.Equal(0.25f, material.GetFloat(motion));
        Run("release UpArrow", "hold DownArrow", "wait 3");
        Assert.Equal(-0.25f, material.GetFloat(motion));
        // The key is released so that the held state does not carry into the next test.
        Run("release DownArrow");
    }
}
