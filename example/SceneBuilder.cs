using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part in building a scene: objects as the scene holds them, with what the Inspector sets.
/// Art is a blank placeholder.
/// </summary>
public static class SceneBuilder {

    /// <summary>
    /// A new object holding T, made inactive so that fields can be set before Awake.
    /// </summary>
    public static T Make<T>(string name = null, Component parent = null, bool active = true) where T : Component {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        T component = go.AddComponent<T>();
        if (active) go.SetActive(true);
        return component;
    }

    public static T Add<T>(this Component c) where T : Component => c.gameObject.AddComponent<T>();

    public static GameObject Child(string name, Component parent, bool active = true) {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static AudioClip Clip(string name) => AudioClip.Create(name, 8000, 1, 8000, false);

    /// <summary>
    /// The narration of a scene: NarrationManager reading file, and its Robo with the play button.
    /// </summary>
    public static NarrationManager Narration(string file, bool continuous = true, bool navigation = true) {
        var manager = Make<NarrationManager>("Narration", active: false);
        Host.Set(manager, "narrationFilename", file);
        var robo = Make<Robo>("Robo", active: false);
        robo.roboVoice = robo.Add<AudioSource>();
        robo.displayText = Make<Text>("Subtitle");
        robo.isContinuousPlayable = continuous;
        robo.playUIButton = PlayButton();
        robo.buttonsUI = new GameObject("Buttons");
        robo.displayUI = new GameObject("Display");
        Host.Set(robo, "laser", Make<MeshRenderer>("Laser").gameObject);
        Host.Set(robo, "laserRotationSpeed", 2f);
        Host.Set(robo, "NavigationBtnGroup", new GameObject("Navigation").transform);
        Host.Set(robo, "isNavigationBtnNeeded", navigation);
        robo.mouthObj = Make<MeshRenderer>("Mouth").gameObject;
        robo.mouthObj.GetComponent<Renderer>().sharedMaterial = new Material();
        robo.DefaultMouthTexture = new Texture2D();
        manager.robo = robo;
        manager.gameObject.SetActive(true);
        robo.gameObject.SetActive(true);
        return manager;
    }

    public static UIButtton PlayButton() {
        var button = Make<UIButtton>("Play", active: false);
        Host.Set(button, "targetGraphics", button.Add<Image>());
        Host.Set(button, "isToggle", true);
        button.spriteState = new SpriteState[2];
        for (int i = 0; i < 2; i++) {
            button.spriteState[i] = new SpriteState { highlightedSprite = new Sprite(), pressedSprite = new Sprite(), disabledSprite = new Sprite() };
        }
        button.gameObject.SetActive(true);
        return button;
    }
}
