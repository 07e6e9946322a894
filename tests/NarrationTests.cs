/*
 * Checks narration from PeriodicTable.json, seven lines whose clips take their WAV file names. It
 * covers NarrationManager's cursor and its OnCallActivity event. It also covers the Robo that
 * voices and types each line, pauses and resumes, waits for the play button when not continuous,
 * and shows its laser and panels. UIButtton's two-state sprites and the background music that dips
 * while the robot speaks are checked as well.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class NarrationTests {

    /// <summary>
    /// Name of the clip on the robot's voice; it expects a clip to be set.
    /// </summary>
    static string Clip(Robo robo) => robo.roboVoice.clip.name;

    [Fact]
    public void NarrationDataMovesItsCursorAndCallsTheActivity() {
        Host.Reset();
        NarrationManager manager = Narration("PeriodicTable.json");
        int calls = 0;
        manager.OnCallActivity.AddListener(() => calls++);

        Assert.Equal(7, manager.narrationDialogs.Count);
        Assert.Equal("pt_welcome", manager.narrationDialogs[0].audioClip.name);
        Assert.Equal("Each box is an element.", manager.narrationDialogs[1].displayMessage);
        Assert.Equal("pt_welcome", manager.getCurrentDialog().audioClip.name);
        Assert.Null(manager.getPreviousDialog());
        Assert.Equal("pt_elements", manager.getNextDialog().audioClip.name);
        Assert.Equal("pt_choose", manager.getDialogWithName("pt_choose").audioClip.name);
        Assert.Equal("pt_choose", manager.getCurrentAudioName());
        Assert.Equal("pt_orbitals", manager.getPreviousDialog().audioClip.name);
        Assert.Equal(4, calls);

        // A failed lookup returns null, leaves the cursor on pt_orbitals and raises no activity.
        Assert.Null(manager.getDialogWithName("missing"));
        Assert.Equal("pt_orbitals", manager.getCurrentAudioName());
        Assert.Equal(4, calls);
    }

    [Fact]
    public void PastTheLastLineTheNarrationHasEnded() {
        Host.Reset();
        NarrationManager manager = Narration("PeriodicTable.json");
        // Index 6 is the last of the seven lines: stepping past it returns null and marks the
        // narration ended while the current line stays pt_general, and stepping back clears that.
        manager.SetCurDialogIndex(6);

        Assert.Null(manager.getNextDialog());
        Assert.True(manager.isDialogEnded());
        Assert.Equal("pt_general", manager.getCurrentAudioName());
        Assert.NotNull(manager.getPreviousDialog());
        Assert.False(manager.isDialogEnded());
    }

    [Fact]
    public void RoboSpeaksEachLineInTurnAndThenGoesToTheNextSequence() {
        Host.Reset();
        SequenceMgr sequences = Lab.Sequences(2, 0);
        Robo robo = Narration("PeriodicTable.json").robo;
        // The robot stays silent with its default mouth for about two seconds. It then plays
        // pt_welcome and types its text a few characters at a time, finishing within another 1.6
        // seconds.
        Host.Run(1.9f);
        Assert.Null(robo.roboVoice.clip);
        Assert.Same(robo.DefaultMouthTexture, robo.mouthObj.GetComponent<Renderer>().sharedMaterial.mainTexture);

        Host.Run(0.3f);
        Assert.Equal("pt_welcome", Clip(robo));
        Assert.True(robo.roboVoice.isPlaying);
        string typed = robo.displayText.text;
        Assert.StartsWith(typed, "Welcome to the periodic table.");
        Assert.InRange(typed.Length, 1, 5);
        Host.Run(1.6f);
        Assert.Equal("Welcome to the periodic table.", robo.displayText.text);

        // The next line follows by itself, and the sequence does not move on here.
        Host.Run(1.2f);
        Assert.Equal("pt_elements", Clip(robo));
        Assert.Equal(0, sequences.curSequenceNo);

        // From the last line, Space and seven seconds bring sequence 1, but five seconds are not
        // enough.
        NarrationManager.Instance.SetCurDialogIndex(6);
        Host.PressKey(KeyCode.Space);
        Host.Run(5f);
        Assert.Equal(0, sequences.curSequenceNo);
        Host.Run(2f);
        Assert.Equal(1, sequences.curSequenceNo);
    }

    [Fact]
    public void PauseStopsTypingAndVoiceAndPlayResumes() {
        Host.Reset();
        Robo robo = Narration("PeriodicTable.json").robo;
        Host.Run(2.3f);
        // Pausing stops voice and typing alike, and the typed text stays frozen for the next two
        // seconds; UpArrow resumes both.
        robo.OnPlayPause();
        Host.Run(0.1f);
        string typed = robo.displayText.text;
        Assert.False(robo.roboVoice.isPlaying);

        Host.Run(2f);
        Assert.Equal(typed, robo.displayText.text);

        Host.PressKey(KeyCode.UpArrow);
        Host.Run(0.2f);
        Assert.True(robo.roboVoice.isPlaying);
        Assert.True(robo.displayText.text.Length > typed.Length);

        // Paused once typed, while the voice still plays, the line waits.
        NarrationManager.Instance.narrationDialogs[1].displayMessage = "Hi";
        // The two-letter message is typed within half a second, so the pause falls after typing
        // but during the voice.
        robo.OnNextDialog();
        Host.Run(0.5f);
        robo.OnPlayPause();
        Host.Run(3f);
        Assert.Equal("pt_elements", Clip(robo));
        Assert.True(robo.isPaused);
    }

    [Fact]
    public void NotContinuousALineEndsWithThePlayButtonInStateZero() {
        Host.Reset();
        // With continuous false, each line ends with the robot paused and the play button on state
        // 0's disabledSprite; OnNextDialog switches to state 1 until the line ends.
        Robo robo = Narration("PeriodicTable.json", continuous: false).robo;
        UIButtton play = robo.playUIButton;
        Image image = play.GetComponent<Image>();
        Host.Run(2.1f);
        Assert.Same(play.spriteState[0].disabledSprite, image.sprite);
        Assert.True(robo.isPaused);

        robo.OnNextDialog();
        Assert.Same(play.spriteState[1].disabledSprite, image.sprite);
        Assert.False(robo.isNarrationDialogEnd());
        Host.Run(2f);
        Assert.Equal("pt_elements", Clip(robo));
        // Once the line's voice ends both end checks hold, and a second later the button rests on
        // state 0 while the cursor stays on pt_elements.
        Assert.True(robo.isNarrationDialogEnd());
        Assert.True(robo.isRoboCompleteTheAudio());
        Host.Run(1f);
        Assert.Same(play.spriteState[0].disabledSprite, image.sprite);
        Assert.Equal("pt_elements", NarrationManager.Instance.getCurrentAudioName());

        // Stepping back replays pt_welcome and puts the button back on state 1.
        robo.OnPreviousDialog();
        Assert.Equal("pt_welcome", Clip(robo));
        Assert.Same(play.spriteState[1].disabledSprite, image.sprite);
    }

    [Fact]
    public void RoboLaserScrollsAndItsPanelsShowAndHide() {
        Host.Reset();
        // With navigation off the navigation group is scaled to zero, and the laser starts
        // inactive.
        Robo robo = Narration("PeriodicTable.json", navigation: false).robo;
        Assert.Equal(Vector3.zero, Lab.Field<Transform>(robo, "NavigationBtnGroup").localScale);
        var laser = Lab.Field<GameObject>(robo, "laser");
        Assert.False(laser.activeSelf);

        // Half a second of LaserOn scrolls the laser texture's x offset to 1.
        robo.LaserOn();
        Host.Run(0.5f);
        Assert.True(laser.activeSelf);
        Assert.Equal(1f, laser.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
        robo.LaserOff();
        Assert.False(laser.activeSelf);

        // The button and display panels are shown or hidden independently.
        robo.SetButtonUIVisible(false);
        robo.SetDisplayUIVisible(false);
        Assert.False(robo.buttonsUI.activeSelf || robo.displayUI.activeSelf);
        robo.SetDisplayUIVisible(true);
        Assert.True(robo.displayUI.activeSelf);
    }

    [Fact]
    public void PlayButtonShowsEachPointerStateAndFlipsOnRelease() {
        Host.Reset();
        UIButtton button = PlayButton();
        Image image = button.GetComponent<Image>();
        int clicks = 0;
        button.OnClick.AddListener(() => clicks++);
        var pointer = new PointerEventData(EventSystem.current);

        // Enter, down and up show state 0's highlighted sprite, then its pressed sprite, then
        // after the flip state 1's highlighted sprite; exit leaves state 1's disabledSprite as the
        // resting look.
        button.OnPointerEnter(pointer);
        Assert.Same(button.spriteState[0].highlightedSprite, image.sprite);
        button.OnPointerDown(pointer);
        Assert.Same(button.spriteState[0].pressedSprite, image.sprite);
        button.OnPointerUp(pointer);
        Assert.Same(button.spriteState[1].highlightedSprite, image.sprite);
        button.OnPointerClick(pointer);
        Assert.Equal(1, clicks);
        button.OnPointerExit(pointer);
        Assert.Same(button.spriteState[1].disabledSprite, image.sprite);

        // OnChangeToggle(7) puts the button back on state 0.
        button.OnChangeToggle(7);
        Assert.Same(button.spriteState[0].disabledSprite, image.sprite);

        // Pressed, dragged off and released outside: no click, so the state stays.
        button.OnPointerEnter(pointer);
        button.OnPointerDown(pointer);
        button.OnPointerExit(pointer);
        button.OnPointerUp(pointer);
        Assert.Same(button.spriteState[0].disabledSprite, image.sprite);
    }

    [Fact]
    public void BackgroundMusicDipsWhileTheRobotSpeaks() {
        Host.Reset();
        Narration("PeriodicTable.json");
        var music = Make<BackGroundMusicController>(active: false);
        music.bgAudio = music.Add<AudioSource>();
        music.gameObject.SetActive(true);

        // Volume is 0.01 at 2.2 seconds, while pt_welcome plays, and back at 0.2 a second later.
        Host.Run(2.2f);
        Assert.Equal(0.01f, music.bgAudio.volume);
        Host.Run(1f);
        Assert.Equal(0.2f, music.bgAudio.volume);
    }
}
