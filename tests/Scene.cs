using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: objects built as a scene holds them, with what the Inspector sets.
/// </summary>
static class Scene {

    /// <summary>
    /// A new object holding T, made inactive so that fields can be set before Awake.
    /// </summary>
    public static T Make<T>(string name = null, Component parent = null, bool active = true) where T : Component {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        T component = go.AddComponent<T>();
        if (active) go.SetActive(true);
        return component;
    }

    public static T Add<T>(this Component c) where T : Component => c.gameObject.AddComponent<T>();
}

static class Lab {

    /// <summary>
    /// The narration of a scene: NarrationManager reading file, and its Robo with the play button.
    /// </summary>
    public static NarrationManager Narration(string file, bool continuous = true, bool navigation = true) {
        var manager = Scene.Make<NarrationManager>("Narration", active: false);
        Host.Set(manager, "narrationFilename", file);
        var robo = Scene.Make<Robo>("Robo", active: false);
        robo.roboVoice = robo.Add<AudioSource>();
        robo.displayText = Scene.Make<Text>("Subtitle");
        robo.isContinuousPlayable = continuous;
        robo.playUIButton = PlayButton();
        robo.buttonsUI = new GameObject("Buttons");
        robo.displayUI = new GameObject("Display");
        Host.Set(robo, "laser", Scene.Make<MeshRenderer>("Laser").gameObject);
        Host.Set(robo, "laserRotationSpeed", 2f);
        Host.Set(robo, "NavigationBtnGroup", new GameObject("Navigation").transform);
        Host.Set(robo, "isNavigationBtnNeeded", navigation);
        robo.mouthObj = Scene.Make<MeshRenderer>("Mouth").gameObject;
        robo.mouthObj.GetComponent<Renderer>().sharedMaterial = new Material();
        robo.DefaultMouthTexture = new Texture2D();
        manager.robo = robo;
        manager.gameObject.SetActive(true);
        robo.gameObject.SetActive(true);
        return manager;
    }

    public static UIButtton PlayButton() {
        var button = Scene.Make<UIButtton>("Play", active: false);
        Host.Set(button, "targetGraphics", button.Add<Image>());
        Host.Set(button, "isToggle", true);
        button.spriteState = new SpriteState[2];
        for (int i = 0; i < 2; i++) {
            button.spriteState[i] = new SpriteState { highlightedSprite = new Sprite(), pressedSprite = new Sprite(), disabledSprite = new Sprite() };
        }
        button.gameObject.SetActive(true);
        return button;
    }

    /// <summary>
    /// The persistent SequenceMgr with its DebugLogger; sequence i loads scene i + 1 additively.
    /// </summary>
    public static SequenceMgr Sequences(int count, int start) {
        var logger = Scene.Make<DebugLogger>("DebugLog", active: false);
        logger.debugText = Scene.Make<Text>("DebugText", logger);
        logger.Add<Canvas>();
        logger.gameObject.SetActive(true);
        var sequences = Scene.Make<SequenceMgr>("Sequences", active: false);
        sequences.isPersistant = true;
        sequences.startScequenceNo = start;
        for (int i = 0; i < count; i++) {
            sequences.sequenceList.Add(new SequenceData { sequenceNo = i, sceneBuildNo = i + 1 });
        }
        sequences.gameObject.SetActive(true);
        return sequences;
    }
}
