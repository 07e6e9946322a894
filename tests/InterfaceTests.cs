/*
 * Exercises the small interface components one by one. These are UIInteraction3D's highlight,
 * click, delayed event and panel hiding; ScrollViewController's scrollbar colours; and
 * CanavasConfig's camera and laser set-up. The tests also cover the animation event relay, effect
 * spawning, the UserHandedness singleton, the AdvancedMerge sphere grid and RandomRotation. Each
 * test resets the host first and activates a component only after its fields are set.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class InterfaceTests {

    /// <summary>
    /// Builds a button under a Panel parent with a one-second delay and an inactive highlight
    /// child; calls[0] counts ClickEvent and calls[1] counts delayEvent.
    /// </summary>
    static UIInteraction3D Button(bool hidePanel, out int[] calls) {
        Host.Reset();
        var button = Make<UIInteraction3D>("Button", new GameObject("Panel").transform, active: false);
        button.isHidePanel = hidePanel;
        button.delayTime = 1;
        Host.Set(button, "higlightObject", Child("Highlight", button, false));
        // The lambdas capture the local counts, since C# does not let a lambda use an out
        // parameter.
        int[] counts = calls = new int[2];
        button.ClickEvent.AddListener(() => counts[0]++);
        button.delayEvent.AddListener(() => counts[1]++);
        button.gameObject.SetActive(true);
        return button;
    }

    [Fact]
    public void ButtonClicksThenDelaysThenHidesItsPanel() {
        UIInteraction3D button = Button(true, out int[] calls);
        GameObject highlight = button.transform.GetChild(0).gameObject, panel = button.transform.parent.gameObject;
        button.OnPointerEnter(null);
        Assert.True(highlight.activeSelf);
        button.OnPointerExit(null);
        Assert.False(highlight.activeSelf);

        // The click fires ClickEvent at once; delayEvent follows after the one-second delay, and
        // the panel hides only within the next tenth of a second.
        button.OnPointerClick(null);
        Assert.Equal(new[] { 1, 0 }, calls);
        Host.Run(1.05f);
        Assert.Equal(new[] { 1, 1 }, calls);
        Assert.True(panel.activeSelf);
        Host.Run(0.1f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void KeyNClicksAButtonThatKeepsItsPanel() {
        UIInteraction3D button = Button(false, out int[] calls);
        // Key N acts as a click; with isHidePanel false the panel stays active after both events.
        Host.PressKey(KeyCode.N);
        Host.Run(1.5f);
        Assert.Equal(new[] { 1, 1 }, calls);
        Assert.True(button.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ScrollViewHighlightsItsScrollbarWhileOver() {
        Host.Reset();
        var laser = Make<LaserPointer>();
        laser.laserBeamBehavior = LaserPointer.LaserBeamBehavior.Off;
        var view = Make<ScrollViewController>(active: false);
        view.scrollBar = Make<Scrollbar>();
        view.scrollBar.colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.5f, 0.5f, 0.5f) };
        view.viewColor = new ColorBlock { normalColor = new Color(0.9f, 0.9f, 0.9f), highlightedColor = Color.green };
        view.gameObject.SetActive(true);
        // One frame is enough for the view to switch the laser beam On.
        Host.Frame();
        Assert.Equal(LaserPointer.LaserBeamBehavior.On, laser.laserBeamBehavior);

        // OnEnter puts viewColor's highlighted colour into the scrollbar's normal colour; OnExit
        // restores viewColor's normal one and keeps the scrollbar's own highlighted colour.
        view.OnEnter();
        Assert.Equal(Color.green, view.scrollBar.colors.normalColor);
        view.OnExit();
        Assert.Equal(new Color(0.9f, 0.9f, 0.9f), view.scrollBar.colors.normalColor);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), view.scrollBar.colors.highlightedColor);
    }

    static Canvas ConfiguredCanvas() {
        // The player and its eye camera are set up before the canvas, and one frame lets
        // CanavasConfig copy that camera into the canvas.
        var player = Make<Player>(active: false);
        player.centerEyeCamera = Make<Camera>("Eye", player);
        player.gameObject.SetActive(true);
        var canvas = Make<Canvas>();
        canvas.Add<CanavasConfig>();
        Host.Frame();
        return canvas;
    }

    [Fact]
    public void CanvasTakesThePlayersEyeAndTurnsTheLaserOn() {
        Host.Reset();
        var laser = Make<LaserPointer>();
        laser.laserBeamBehavior = LaserPointer.LaserBeamBehavior.Off;
        Canvas canvas = ConfiguredCanvas();
        Assert.Same(Player.instance.centerEyeCamera, canvas.worldCamera);
        Assert.Equal(LaserPointer.LaserBeamBehavior.On, laser.laserBeamBehavior);
    }

    [Fact]
    public void CanvasWithoutALaserPointerReportsAnError() {
        Host.Reset();
        // Debug.LogError writes "Error: " plus the message to the console, so output is captured
        // in a StringWriter, and the console is restored in finally even if set-up throws.
        TextWriter console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        Canvas canvas;
        try {
            canvas = ConfiguredCanvas();
        }
        finally {
            System.Console.SetOut(console);
        }
        // Without a LaserPointer the camera is still set; only the error is added.
        Assert.Same(Player.instance.centerEyeCamera, canvas.worldCamera);
        Assert.StartsWith("Error: Debug UI requires use of a LaserPointer", log.ToString());
    }

    [Fact]
    public void AnimationEventsInvokeTheirLists() {
        Host.Reset();
        var events = Make<AnimationInvokeEvent>();
        int started = 0, ended = 0;
        events.animationStartEvents.AddListener(() => started++);
        events.animationEndEvents.AddListener(() => ended++);
        events.OnStartCallActivity();
        Assert.Equal((1, 0), (started, ended));
        events.OnEndCallActivity();
        Assert.Equal((1, 1), (started, ended));
    }

    [Fact]
    public void EffectSpawnsAsAChildAtTheObject() {
        Host.Reset();
        var manager = Make<EffectManager>(active: false);
        manager.effects = new[] { new GameObject("Smoke"), new GameObject("Sparks") };
        manager.gameObject.SetActive(true);
        var effect = Make<Effect>();
        effect.transform.position = new Vector3(1, 2, 3);
        // PlayEffect(1) clones effects[1], Sparks, under the effect at its position.
        effect.PlayEffect(1);
        Transform spawned = effect.transform.GetChild(0);
        Assert.Equal("Sparks(Clone)", spawned.name);
        Assert.Equal(new Vector3(1, 2, 3), spawned.position);
    }

    [Fact]
    public void HandednessFollowsTheHeadsetAndStaysSingle() {
        Host.Reset();
        UserHandedness hand = Make<UserHandedness>();
        // Before any hand is set the plugin reports Unsupported, so neither check holds.
        Assert.False(hand.IsRightie() || hand.IsLeftie());
        OVRPlugin.SetDominantHand(OVRPlugin.Handedness.LeftHanded);
        Assert.True(hand.IsLeftie() && !hand.IsRightie());
        OVRPlugin.SetDominantHand(OVRPlugin.Handedness.RightHanded);
        Assert.True(hand.IsRightie());

        // A second UserHandedness is destroyed, and Status keeps the first.
        UserHandedness second = Make<UserHandedness>();
        Assert.True(second == null);
        Assert.Same(hand, UserHandedness.Status);
    }

    [Fact]
    public void SphereGridPutsOneSphereInEachCell() {
        Host.Reset();
        var grid = Make<AdvancedMerge>();
        // Two rows by three columns give six children, one MeshRenderer each, at six distinct
        // points, the last at (1, 0, 2).
        grid.noOfRaw = 2;
        grid.noOfColumn = 3;
        Host.Frame();
        Assert.Equal(6, grid.transform.childCount);
        Assert.Equal(6, Object.FindObjectsOfType<MeshRenderer>().Length);
        var cells = Enumerable.Range(0, 6).Select(i => grid.transform.GetChild(i).position).ToList();
        Assert.Equal(new Vector3(1, 0, 2), cells[5]);
        Assert.Equal(6, cells.Distinct().Count());
    }

    [Fact]
    public void TumbleTurnsEachPhysicsStep() {
        Host.Reset();
        Transform tumbler = Make<RandomRotation>().transform;
        // The first frame already turns it away from identity, and the next turns it again.
        Host.Frame();
        Quaternion first = tumbler.rotation;
        Host.Frame();
        Assert.NotEqual(Quaternion.identity, first);
        Assert.NotEqual(first, tumbler.rotation);
    }
}
