/*
 * Follows the program's flow between scenes on the SceneManager stub. It covers the Logo intro
 * handing over to the next sequence, and SequenceMgr loading each sequence's scene either alone or
 * beside scene 0 and logging each change. It also covers SceneSwitch's panel and keys, and the
 * Player, DebugLogger and PlayerManager that survive loads or orbit with the thumbstick. Objects
 * made inside a sceneLoaded handler belong to the scene being built, which is how the tests plant
 * rival singletons and spawn points in a freshly loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneBuilder;

public class FlowTests {

    /// <summary>
    /// Build indexes of the loaded scenes in load order: a Single load leaves one entry, and an
    /// Additive one appends.
    /// </summary>
    static int[] Loaded() => Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).buildIndex).ToArray();

    [Fact]
    public void IntroPlaysItsStagesThenTheNextSequence() {
        Host.Reset();
        SequenceMgr sequences = Lab.Sequences(2, 0);
        Player carried = Make<Player>();
        var logo = Make<Logo>(active: false);
        logo.logoAnimtor = logo.Add<Animator>();
        logo.logoTextAnimator = Make<Animator>("Logo text");
        logo.sparklePrefab = new GameObject("Sparkle");
        logo.spawnPosList = new[] { 1, 2 }.Select(x => Child("Spawn", logo).transform).ToList();
        logo.spawnPosList[1].position = new Vector3(2, 1, 0);
        AnimationState animation = logo.Add<AnimationState>();
        logo.gameObject.SetActive(true);
        Host.Frame();
        // GetInt's default of 1 means the 0 read here was written by the intro.
        Assert.Equal(0, PlayerPrefs.GetInt("ControllerHelp", 1));
        // A Player made beside the logo is destroyed, and Unity's == null is true for destroyed
        // objects.
        Assert.True(carried == null);
        Assert.True(logo.logoAnimtor.GetBool("play"));
        Assert.False(logo.logoTextAnimator.GetBool("play"));

        // Each playEnd advances one stage: the first starts the text animation, and the second
        // places one sparkle under each spawn point, at that point's position.
        animation.playEnd();
        Assert.True(logo.logoTextAnimator.GetBool("play"));
        animation.playEnd();
        Assert.True(logo.spawnPosList.All(p => p.childCount == 1));
        Assert.Equal(new Vector3(2, 1, 0), logo.spawnPosList[1].GetChild(0).position);
        // The stage reaches nextScene within 2.9 seconds and returns to logoAni by 3.1 seconds
        // without changing sequence; the sequence moves on within the next second.
        Host.Run(2.9f);
        Assert.Equal(Logo.StateAnim.nextScene, logo.stateAnim);
        Host.Run(0.2f);
        Assert.Equal(Logo.StateAnim.logoAni, logo.stateAnim);
        Assert.Equal(0, sequences.curSequenceNo);
        Host.Run(1f);
        Assert.Equal(1, sequences.curSequenceNo);
    }

    [Fact]
    public void SequencesReplaceOrAddTheirScenesAndLogEachChange() {
        Host.Reset();
        GameObject lobby = new GameObject("Lobby");
        SequenceMgr second = null;
        // The handler makes a second SequenceMgr inside scene 3, so the test can check that the
        // first one destroys the newcomer and stays the instance.
        SceneManager.sceneLoaded += (scene, mode) => {
            if (scene.buildIndex == 3) second = Lab.Sequences(1, -1);
        };
        SequenceMgr sequences = Lab.Sequences(4, 0, full: 2);
        Host.Frame();
        // Scene 1 is added beside scene 0, and OnNextSequence swaps scene 1 for scene 2 while
        // scene 0 stays.
        Assert.Equal(new[] { 0, 1 }, Loaded());
        sequences.OnNextSequence();
        Assert.Equal(new[] { 0, 2 }, Loaded());

        // Sequence 2 loads scene 3 alone, which destroys every root not kept across loads, the
        // lobby included.
        sequences.selectedSequenceNo = 2;
        Host.Frame();
        Assert.Equal(new[] { 3 }, Loaded());
        Assert.True(lobby == null && second == null);
        Assert.Same(sequences, SequenceMgr.instance);
        Assert.Single(Object.FindObjectsOfType<DebugLogger>());

        // OnSceneSwitch(9) and the two OnNextSequence calls together leave sequence 3, with scene
        // 4 added beside scene 3.
        sequences.OnSceneSwitch(9);
        sequences.OnNextSequence();
        sequences.OnNextSequence();
        Assert.Equal(3, sequences.curSequenceNo);
        Assert.Equal(new[] { 3, 4 }, Loaded());
        string log = DebugLogger.instance.debugText.text;
        Assert.Contains("Entering Scene : 0", log);
        Assert.Contains("Exting Scene : 2\nEntering Scene : 3", log);
    }

    [Fact]
    public void SceneSwitchPanelOpensButSequenceOneGoesToTheLab() {
        Host.Reset();
        SequenceMgr sequences = Lab.Sequences(4, 0);
        var sceneSwitch = Make<SceneSwitch>(active: false);
        sceneSwitch.sceneSwitchUI = new GameObject("Switch panel");
        sceneSwitch.sceneSwitchUI.SetActive(false);
        Host.Set(sceneSwitch, "physicsLabSceneNo", 3);
        sceneSwitch.gameObject.SetActive(true);
        LabManager lab = Lab.Photos();
        Host.Frame();
        sceneSwitch.SwitchUIOnOffToggle();
        Assert.True(sceneSwitch.sceneSwitchUI.activeSelf);
        sceneSwitch.SwitchUIOnOffToggle();
        Assert.False(sceneSwitch.sceneSwitchUI.activeSelf);

        // In sequence 1 the toggle no longer opens the panel but jumps to physicsLabSceneNo,
        // sequence 3.
        sequences.OnNextSequence();
        sceneSwitch.SwitchUIOnOffToggle();
        Assert.Equal(3, sequences.curSequenceNo);
        Assert.False(sceneSwitch.sceneSwitchUI.activeSelf);

        // With the Oersted photo shown, Space goes to sequence 2 and hides the photo, while N
        // changes neither.
        lab.ShowHideOerstedPhoto(true);
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        Assert.Equal(2, sequences.curSequenceNo);
        Assert.False(Lab.Field<GameObject>(lab, "wallPhotoOersted").activeSelf);
        lab.ShowHideOerstedPhoto(true);
        Host.PressKey(KeyCode.N);
        Host.Frame();
        Assert.Equal(2, sequences.curSequenceNo);
        Assert.True(Lab.Field<GameObject>(lab, "wallPhotoOersted").activeSelf);
    }

    [Fact]
    public void LoadNextSceneBringsBackThePhysicsLab() {
        Host.Reset();
        var scene = new PeriodicTableScene();
        SequenceMgr sequences = Lab.Sequences(3, 0);
        var sceneSwitch = Make<SceneSwitch>();
        Host.Frame();
        // Before the call the lab's first child is inactive; loadNextScene turns its second child
        // on and moves to sequence 1.
        Assert.False(scene.physicsLab.transform.GetChild(0).gameObject.activeSelf);

        sceneSwitch.loadNextScene();
        Assert.True(scene.physicsLab.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, sequences.curSequenceNo);
    }

    [Fact]
    public void PlayerIsKeptPlacedAndOrbitsWithTheThumbstick() {
        Host.Reset();
        Lab.Sequences(0, -1);
        var player = Make<Player>(active: false);
        player.centerEyeCamera = Make<Camera>("Eye", player);
        player.gameObject.SetActive(true);
        Player second = null;
        // Runs inside scene 1's load: a rival Player, and a spawn point two units from a table at
        // the origin.
        SceneManager.sceneLoaded += (scene, mode) => {
            second = Make<Player>();
            var spawn = Make<PlayerSpawnPosition>(active: false);
            spawn.isUpdateOnAwake = spawn.isPlayerWantToRotate = true;
            spawn.CentreObj = new GameObject("Table");
            spawn.transform.position = new Vector3(0, 0, -2);
            spawn.gameObject.SetActive(true);
        };
        SceneManager.LoadScene(1);
        Host.Frame();
        // The rival is destroyed and the first player is moved to the spawn point; the logger sits
        // at z 1.2 and its canvas takes the player's eye camera.
        Assert.True(second == null);
        Assert.Same(player, Player.instance);
        Assert.Equal(new Vector3(0, 0, -2), player.transform.position);
        Assert.Equal(1.2f, DebugLogger.instance.transform.position.z, 4);
        Assert.Same(player.centerEyeCamera, DebugLogger.instance.GetComponent<Canvas>().worldCamera);

        // Full right deflection for one second orbits the table by 5 degrees at radius 2: x =
        // 2·sin 5° ≈ 0.174, and the distance stays 2.
        OVRInput.SetAxis(OVRInput.Axis2D.SecondaryThumbstick, new Vector2(1, 0));
        Host.Run(1f);
        Assert.Equal(2 * System.MathF.Sin(5 * Mathf.Deg2Rad), player.transform.position.x, 3);
        Assert.Equal(2f, player.transform.position.magnitude, 3);

        // Button Two and key X each ask for the headset's quit dialog once, so the stub counts 2.
        OVRInput.Press(OVRInput.Button.Two);
        Host.Run(0.1f);
        Host.PressKey(KeyCode.X);
        Host.Frame();
        Assert.Equal(2, OVRManager.quitRequests);
    }

    [Fact]
    public void PlayerManagerOrbitsTheLobbyTable() {
        Host.Reset();
        var manager = Make<PlayerManager>(active: false);
        manager.table = new GameObject("Lobby table").transform;
        manager.transform.position = new Vector3(0, 0, -3);
        manager.gameObject.SetActive(true);
        // Here the orbit runs at 20 degrees a second around the lobby table at radius 3: x = 3·sin
        // 20° ≈ 1.026.
        OVRInput.SetAxis(OVRInput.Axis2D.SecondaryThumbstick, new Vector2(1, 0));
        Host.Run(1f);
        Assert.Equal(3 * System.MathF.Sin(20 * Mathf.Deg2Rad), manager.transform.position.x, 3);
    }

    [Fact]
    public void DebugLogAppendsClearsAndSurvivesSceneLoads() {
        Host.Reset();
        Lab.Sequences(0, -1);
        DebugLogger logger = DebugLogger.instance;
        logger.Log("one");
        logger.Log("two");
        Assert.Equal("onetwo", logger.debugText.text);
        logger.Clear();
        Assert.Equal("", logger.debugText.text);
        logger.Hide();
        Assert.False(logger.gameObject.activeSelf);
        logger.Show();
        Assert.True(logger.gameObject.activeSelf);
        // A Single load of scene 1 destroys only roots not kept by DontDestroyOnLoad, and the
        // logger is still the instance afterwards.
        SceneManager.LoadScene(1);
        Assert.Same(logger, DebugLogger.instance);
        Assert.True(logger != null);
    }
}
