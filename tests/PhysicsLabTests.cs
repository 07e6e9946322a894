/*
 * xUnit tests that drive the physics lab's photo wall, Oersted experiment, Faraday info wall and
 * picture sequence through the SceneBuilder host, checking object and animator state after each
 * call or stretch of simulated time. Each test starts with Host.Reset, builds its objects with
 * Make, Child and the Lab helpers, then advances time with Host.Frame or Host.Run. Narrated is the
 * shared setup for tests that need the narration to begin at a chosen line. Scene.cs's assembly
 * attribute turns off test parallelization, so tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class PhysicsLabTests {

    // The lab's photos and its narration, starting from the given line.
    static NarrationManager Narrated(int line, out LabManager lab) {
        Host.Reset();
        lab = Lab.Photos();
        NarrationManager narration = Narration("PhysicsLab.json");
        // The narration starts at this line index instead of its beginning.
        narration.SetCurDialogIndex(line);
        return narration;
    }

    [Fact]
    public void LabPhotosShowHideAndMove() {
        Host.Reset();
        LabManager lab = Lab.Photos();
        // Two sequences starting at number 0; full is left at -1, so both scenes load additively.
        SequenceMgr sequences = Lab.Sequences(2, 0);
        Host.Frame();
        Animator wall = lab.GetComponent<Animator>();
        GameObject oersted = Lab.Field<GameObject>(lab, "wallPhotoOersted"), faraday = Lab.Field<GameObject>(lab, "wallPhotoFaraday");

        lab.ShowHideOerstedPhoto(true);
        Assert.True(oersted.activeSelf);
        // Showing Oersted alone leaves Faraday hidden and the wall's Show flag false.
        Assert.False(faraday.activeSelf || wall.GetBool("Show"));
        lab.MoveOerstedPhoto();
        lab.ShowHideFaradayPhoto(true);
        // Only after MoveOerstedPhoto and showing Faraday are both photos up and Show true.
        Assert.True(oersted.activeSelf && faraday.activeSelf && wall.GetBool("Show"));
        lab.ShowHideOerstedPhoto(false);
        // Hiding Oersted with false also clears Faraday and Show.
        Assert.False(oersted.activeSelf || faraday.activeSelf || wall.GetBool("Show"));

        lab.ShowNarration();
        // ShowNarration moves the manager from start sequence 0 to 1.
        Assert.Equal(1, sequences.curSequenceNo);
    }

    [Fact]
    public void OerstedExperimentRunsOnItsOwnLineOnly() {
        NarrationManager narration = Narrated(1, out LabManager lab);
        var experiment = Make<OerstedExperiment>(active: false);
        experiment.audioName = "pl_oersted";
        experiment.wall = Make<Animator>("Wall").gameObject;
        experiment.wall.SetActive(false);
        experiment.wall2 = new GameObject("Wall 2");
        experiment.particles = new GameObject("Particles");
        experiment.particles.SetActive(false);
        // Fields are set while the object is inactive, so they are already in place when Unity
        // runs Awake and OnEnable on activation.
        experiment.gameObject.SetActive(true);
        narration.OnCallActivity.AddListener(experiment.OnCheckActivity);
        lab.ShowHideOerstedPhoto(true);
        Host.Frame();
        // Turned off here so the next check can show that reaching the intro line turns it back
        // on.
        narration.robo.SetContinuousePlayable(false);

        // At 2.1 s the intro line plays and the photo is hidden again, but the experiment's wall
        // stays off.
        Host.Run(2.1f);
        Assert.Equal("pl_oersted_intro", narration.getCurrentAudioName());
        Assert.False(Lab.Field<GameObject>(lab, "wallPhotoOersted").activeSelf);
        Assert.True(narration.robo.isContinuousPlayable);
        Assert.False(experiment.wall.activeSelf);

        lab.ShowHideOerstedPhoto(true);
        // After 3.8 s more, the experiment's own line "pl_oersted" is playing. The wall shows,
        // wall2 and the photo hide, particles start and continuous play is off.
        Host.Run(3.8f);
        Assert.Equal("pl_oersted", narration.getCurrentAudioName());
        Assert.False(Lab.Field<GameObject>(lab, "wallPhotoOersted").activeSelf);
        Assert.True(experiment.wall.activeSelf && experiment.wall.GetComponent<Animator>().GetBool("isShow"));
        Assert.False(experiment.wall2.activeSelf);
        Assert.True(experiment.particles.activeSelf);
        Assert.False(narration.robo.isContinuousPlayable);
        Host.Run(2.1f);
        // Particles switch off 2.1 s later.
        Assert.False(experiment.particles.activeSelf);

        Host.Run(3f);
        Assert.Equal("pl_oersted", narration.getCurrentAudioName());
        // Once the line ends, narration stays on it and does not go on to the next.
        Assert.True(narration.robo.isNarrationDialogEnd());
    }

    [Fact]
    public void FaradayWallShowsEachPhotoAtItsButton() {
        Host.Reset();
        // A SequenceMgr with no entries and start number -1.
        Lab.Sequences(0, -1);
        var wall = Make<WallPhoto>(active: false);
        wall.FaradaywallAni = wall.Add<Animator>();
        var info = new List<FaradayInfo> { new FaradayInfo { photo = new Texture2D(), wallData = "Induction" }, new FaradayInfo { photo = new Texture2D(), wallData = "Dynamo" } };
        Host.Set(wall, "faradayInfo", info);
        var buttons = new[] { 1, 2 }.Select(x => Child("Button", wall).transform).ToList();
        buttons[1].position = new Vector3(2, 1, 0);
        Host.Set(wall, "btns", buttons);
        wall.displayPanel = Child("Panel", wall, false);
        wall.displayImg = Make<RawImage>("Photo", wall.displayPanel.transform);
        wall.displayTxt = Make<Text>("Text", wall.displayPanel.transform);
        wall.infoRootObject = Child("Info", wall, false);
        wall.gameObject.SetActive(true);

        wall.ShowFaradayWall();
        Assert.True(wall.FaradaywallAni.GetBool("isShow"));
        wall.ShowInfo(1);
        Assert.Same(info[1].photo, wall.displayImg.texture);
        Assert.Equal("Dynamo", wall.displayTxt.text);
        Assert.True(wall.displayPanel.activeSelf);
        Assert.Equal(new Vector3(2, 1, 0), wall.displayPanel.transform.position);
        wall.HideInfo();
        Assert.False(wall.displayPanel.activeSelf);
        wall.ShowInfo(0);
        // HideFaradayWall also closes a panel that ShowInfo left open.
        wall.HideFaradayWall();
        Assert.False(wall.displayPanel.activeSelf || wall.FaradaywallAni.GetBool("isShow"));

        wall.InfoDisplayEnter();
        Assert.True(wall.infoRootObject.activeSelf);
        wall.InfoDisplayExit();
        Assert.False(wall.infoRootObject.activeSelf);
    }

    [Fact]
    public void PictureSequenceShowsEachLinesPictureThenGoesOn() {
        NarrationManager narration = Narrated(3, out LabManager lab);
        var pictures = Make<SeqShowing>(active: false);
        // Audio names and images are paired by index: a line's picture is seqImages at that name's
        // position.
        pictures.audioNames = new List<string> { "pl_seq_wire", "pl_seq_field", "pl_seq_compass" };
        pictures.seqImages = new List<Texture> { new Texture2D(), new Texture2D(), new Texture2D() };
        pictures.seqImageUI = Make<MeshRenderer>("Picture").gameObject;
        pictures.seqImageUI.SetActive(false);
        pictures.gameObject.SetActive(true);
        narration.OnCallActivity.AddListener(pictures.OnCheckActivity);
        Texture Shown() => pictures.seqImageUI.GetComponent<MeshRenderer>().material.mainTexture;

        Host.Run(2.1f);
        Assert.True(pictures.seqImageUI.activeSelf);
        Assert.Same(pictures.seqImages[0], Shown());
        Host.Run(2.5f);
        Assert.Equal("pl_seq_field", narration.getCurrentAudioName());
        // 2.5 s later narration has reached "pl_seq_field", and picture 1 replaces picture 0.
        Assert.Same(pictures.seqImages[1], Shown());

        // Playing a line directly swaps the picture at once, without waiting on time.
        narration.robo.OnPlayDialog("pl_seq_compass");
        Assert.Same(pictures.seqImages[2], Shown());
        Host.Run(2.3f);
        Assert.True(narration.robo.isNarrationDialogEnd());
        Assert.Equal("pl_seq_compass", narration.getCurrentAudioName());
        Host.Run(0.5f);
        // After the last line ends, narration goes on to "pl_faraday" within 0.5 s.
        Assert.Equal("pl_faraday", narration.getCurrentAudioName());
    }
}
