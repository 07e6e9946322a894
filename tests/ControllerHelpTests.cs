/*
 * Checks the controller tutorial that ControllerHelp runs from the narration in
 * ControllerHelp.json. It shows the hand and annotations, then lights one step at a time. A step
 * is dimmed once it is done, either by the right press after its line or by ten seconds without
 * one. Tutorial builds the tutorial inactive, fills its private lists through Host.Set, links the
 * narration's activity event to OnCheckActivity and only then activates it. AssertStep spells out
 * what a lit or dim step looks like, and the PlayerPrefs key ControllerHelp tells a first visit
 * from a later one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class ControllerHelpTests {

    /// <summary>
    /// Expected material colours of a guide line: Green while its step is lit, Grey otherwise.
    /// </summary>
    static readonly Color Green = new Color32(92, 255, 72, 255), Grey = new Color32(67, 67, 67, 255);

    /// <summary>
    /// Filled by Tutorial and kept so the assertions can compare sprites and textures by reference.
    /// </summary>
    List<Image> images;
    List<Sprite> looks;
    List<Texture> textures;
    List<LineRenderLoad> lines;

    ControllerHelp Tutorial() {
        NarrationManager manager = Narration("ControllerHelp.json");
        var help = Make<ControllerHelp>(active: false);
        help.audioName = new List<string> { "ch_controller", "ch_touchpad", "ch_trigger", "ch_back" };
        images = Enumerable.Range(0, 4).Select(i => Make<Image>("Button" + i)).ToList();
        looks = new List<Sprite> { new Sprite(), new Sprite() };
        // Five textures: 0 to 3 belong to the four steps, and 4 is the controller's texture while
        // no step is lit.
        textures = Enumerable.Range(0, 5).Select(i => (Texture)new Texture2D()).ToList();
        // Each guide line gets its LineRenderer and its three points while inactive, and is
        // activated only once they are set.
        lines = Enumerable.Range(0, 4).Select(i => {
            var line = Make<LineRenderLoad>("Guide" + i, active: false);
            line.Add<LineRenderer>();
            line.startPoint = new GameObject("Start").transform;
            line.midPoint = new GameObject("Mid").transform;
            line.endPoint = new GameObject("End").transform;
            line.gameObject.SetActive(true);
            return line;
        }).ToList();
        Host.Set(help, "imageList", images);
        Host.Set(help, "toggleUIImg", looks);
        Host.Set(help, "controllerTextureList", textures);
        Host.Set(help, "lineRenderLoad", lines);
        help.HandObj = new GameObject("Hand").transform;
        help.HandObj.gameObject.SetActive(false);
        help.controllerObj = Make<MeshRenderer>("Controller").transform;
        help.Annotations = new GameObject("Annotations");
        help.Annotations.SetActive(false);
        manager.OnCallActivity.AddListener(help.OnCheckActivity);
        help.gameObject.SetActive(true);
        return help;
    }

    /// <summary>
    /// Lit means sprite looks[1], a Green line and the step's own texture; dim means looks[0], Grey
    /// and textures[4]. For step 2, lit expects textures[2] and dim expects textures[4].
    /// </summary>
    void AssertStep(ControllerHelp help, int step, bool lit) {
        Assert.Same(looks[lit ? 1 : 0], images[step].sprite);
        Assert.Equal(lit ? Green : Grey, lines[step].GetComponent<LineRenderer>().material.GetColor("_Color"));
        Assert.Same(textures[lit ? step : 4], help.controllerObj.GetComponent<Renderer>().material.GetTexture("_MainTex"));
    }

    [Fact]
    public void TutorialLightsEachStepUntilItIsDone() {
        Host.Reset();
        ControllerHelp help = Tutorial();
        // The first visit records the flag at once, so a later visit takes the short path.
        Assert.Equal(1, PlayerPrefs.GetInt("ControllerHelp"));
        Assert.Equal("ch_welcome", NarrationManager.Instance.getCurrentAudioName());

        Host.Run(2.1f);
        Assert.True(help.Annotations.activeSelf && help.HandObj.gameObject.activeSelf);
        Host.Run(4.1f);
        Assert.Equal("ch_controller", NarrationManager.Instance.getCurrentAudioName());
        AssertStep(help, 0, true);
        Assert.NotEqual(Quaternion.identity, help.HandObj.rotation);

        // Step 0 waits for its line, then ten seconds with no press.
        Host.Run(12.5f);
        AssertStep(help, 0, true);
        // Lit after 12.5 seconds and dim 0.3 seconds later, so step 0's wait ends between the two
        // checks.
        Host.Run(0.3f);
        AssertStep(help, 0, false);
        Host.Run(0.5f);
        Assert.Equal("ch_touchpad", NarrationManager.Instance.getCurrentAudioName());
        AssertStep(help, 1, true);

        Host.Run(2f);
        // OVRInput.Press makes the button down on the next frame, so a 0.1 second run is enough
        // for the press to count.
        OVRInput.Press(OVRInput.Button.PrimaryTouchpad);
        Host.Run(0.1f);
        AssertStep(help, 1, false);
        Host.Run(0.6f);
        Assert.Equal("ch_trigger", NarrationManager.Instance.getCurrentAudioName());
        AssertStep(help, 2, true);

        // A press during the line completes the step only after the line; the last step lights too.
        OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger);
        Host.Run(1.7f);
        Assert.Equal("ch_trigger", NarrationManager.Instance.getCurrentAudioName());
        Host.Run(1f);
        Assert.Equal("ch_back", NarrationManager.Instance.getCurrentAudioName());
        AssertStep(help, 3, true);
    }

    [Fact]
    public void LaterVisitsPlayTheShortTutorial() {
        Host.Reset();
        // With the flag already set, the tutorial opens with ch_again instead of ch_welcome.
        PlayerPrefs.SetInt("ControllerHelp", 1);
        Tutorial();
        Assert.Equal("ch_again", NarrationManager.Instance.getCurrentAudioName());
    }

    [Fact]
    public void GuideLinesFollowTheirPoints() {
        Host.Reset();
        Tutorial();
        // After one frame the renderer's middle position, index 1, matches the moved mid point.
        lines[0].midPoint.position = new Vector3(1, 2, 3);
        Host.Frame();
        Assert.Equal(new Vector3(1, 2, 3), lines[0].GetComponent<LineRenderer>().GetPosition(1));
    }
}
