using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The periodic table scene as Unity would load it over the physics lab, built by the host.
/// </summary>
public class PeriodicTableScene {
    public static readonly string[] sBoxes = { "1s", "2s", "3s", "4s" };
    public static readonly string[] pBoxes = { "2p1", "2p2", "2p3", "3p1", "3p2", "3p3" };

    // Each electron's box in filling order: an s box twice, a p subshell's three boxes once, then again.
    static readonly string[] fillingOrder = {
        "1s", "1s", "2s", "2s", "2p1", "2p2", "2p3", "2p1", "2p2", "2p3",
        "3s", "3s", "3p1", "3p2", "3p3", "3p1", "3p2", "3p3", "4s", "4s" };

    public readonly GameObject physicsLab;
    public readonly Dictionary<string, ObjectClickable> orbitals = new Dictionary<string, ObjectClickable>();
    public readonly PeriodicTableInteraction table;
    public readonly GameControllerUI controller;
    public readonly LocalizationMgr localization;
    public readonly Nucleus nucleus;
    public readonly Shooting shooting;
    public readonly Robo robo;

    public PeriodicTableScene() {
        physicsLab = Make<PhysicsLab>("Physics lab").gameObject;
        Child("Oersted wall", physicsLab.transform);
        Child("Faraday wall", physicsLab.transform);
        Make<EventSystem>();
        Make<PeriodDataReader>();

        var manager = Make<ElectronOrbitManager>("Configuration", active: false);
        Dictionary<string, Text> boxes = sBoxes.Concat(pBoxes).ToDictionary(n => n, n => {
            var box = Make<Text>(n, manager);
            box.Add<electronfillingPropery>().property = n;
            return box;
        });
        manager.sOrbitals = sBoxes.Select(n => boxes[n]).ToList();
        manager.pOrbitals = pBoxes.Select(n => boxes[n]).ToList();
        manager.elememtName = Make<Text>("Element name", manager);
        manager.eleConfig = Make<Text>("Element configuration", manager);
        manager.Add<FillingOrder>().order = fillingOrder.Select(n => boxes[n].gameObject).ToList();
        manager.gameObject.SetActive(true);

        table = Make<PeriodicTableInteraction>("Periodic table interaction", active: false);
        table.Add<AudioSource>();
        table.gazed = new Material { name = "Gazed" };
        table.degazed = new Material { name = "Degazed" };
        table.learnOrbitals = Child("Learn button", table, false);
        table.wrong = Clip("wrong");
        table.correct = Clip("correct");
        table.shootHydrogen = Clip("shoot hydrogen");
        table.shootGeneral = Clip("shoot general");

        GameObject interact = new GameObject("Orbitals");
        Transform centre = Child("Atom centre", interact.transform).transform;
        centre.position = new Vector3(0, 1, 3);
        centre.localScale = Vector3.one * 0.2f;
        float x = -4.5f;
        foreach (string n in sBoxes.Concat(pBoxes)) {
            var orbital = Make<ObjectClickable>(n, interact.transform, active: false);
            orbital.transform.position = new Vector3(x++, 2, 3);
            var properties = orbital.Add<OrbitalProperties>();
            properties.shellName = n;
            properties.OrbitalsValEles = boxes[n];
            properties.isScale = true;
            orbital.Add<BoxCollider>();
            var mesh = Make<MeshToGaze>("Mesh", orbital);
            mesh.Add<MeshRenderer>();
            Make<OneElectron>("Electron 1", mesh).Add<MeshRenderer>();
            Make<TwoElectron>("Electron 2", mesh).Add<MeshRenderer>();
            orbital.iconConfigText = Child("Label", orbital);
            Make<Text>("Arrows", orbital.iconConfigText.transform);
            Make<Text>("Name", orbital.iconConfigText.transform).text = n.Substring(0, 2);
            Child("Replacement", orbital, false).AddComponent<ReplacementOrbitalObject>();
            orbital.gameObject.SetActive(true);
            orbitals[n] = orbital;
        }

        nucleus = Make<Nucleus>("Nucleus", interact.transform, active: false);
        nucleus.transform.position = centre.position;
        nucleus.outSphere = Child("Outer sphere", nucleus).transform;
        nucleus.outSphereSizes = new[] { 0.1f, 0.15f, 0.2f, 0.25f }.Select(s => Vector3.one * s).ToList();
        table.protonAttractorList = Particles("Proton", 20, nucleus);
        table.neutronAttractorList = Particles("Neutron", 22, nucleus);
        nucleus.gameObject.SetActive(true);

        var ray = Make<OVRInputModule>("Input module");
        ray.rayTransform = Child("Controller ray", ray).transform;
        Make<LaserPointer>("Laser pointer").Add<LineRenderer>();
        shooting = Make<Shooting>("Electron gun", active: false);
        shooting.bulletLoadPos = Child("Load position", shooting).transform;
        var bullet = Make<Bullet>("Electron", shooting, active: false);
        bullet.Add<MeshRenderer>();
        bullet.trailParticles = Child("Trail", bullet, false);
        bullet.gameObject.SetActive(true);
        shooting._bulletObj = bullet.gameObject;
        for (int i = 0; i < 20; i++) {
            var bulletCase = Make<MeshRenderer>("Case " + i, shooting);
            Child("Electron", bulletCase, false);
            shooting.bulletCaseList.Add(bulletCase.gameObject);
        }
        shooting.audioSource = shooting.Add<AudioSource>();
        shooting.emptyBullet = new Material { name = "Empty case" };
        shooting.fullBullet = new Material { name = "Full case" };
        shooting.shootMat = new Material { name = "Laser shooting" };
        shooting.normMat = new Material { name = "Laser" };
        shooting.gameObject.SetActive(true);
        table.shooting = shooting;

        localization = Make<LocalizationMgr>("Localization", active: false);
        localization.englishAudio = Enumerable.Range(1, 3).Select(i => Clip("hint " + i + " english")).ToList();
        localization.chineseAudio = Enumerable.Range(1, 3).Select(i => Clip("hint " + i + " chinese")).ToList();
        localization.curObj = Make<Image>("English button").gameObject;
        Make<Image>("Chinese button");
        table.HintCard = new List<GameObject>();
        for (int i = 1; i <= 3; i++) {
            GameObject card = Child("Hint card " + i, table, false);
            table.HintCard.Add(card);
            var hint = new List<GameObject> { Child("Hint english", card.transform), Child("Hint chinese", card.transform) };
            var ok = new List<GameObject> { Child("OK english", card.transform), Child("OK chinese", card.transform) };
            Host.Set(localization, "Hint" + i, hint);
            Host.Set(localization, "ok" + i, ok);
        }
        localization.gameObject.SetActive(true);
        table.localizationMgr = localization;

        table.orbitalFilling = Make<OrbitalFilling>("Orbital filling", interact.transform, active: false);
        Host.Set(table.orbitalFilling, "centerObject", centre);
        table.orbitalFilling.fuseAtom = Child("Fuse atom", interact.transform);
        table.gameObject.SetActive(true);
        table.orbitalFilling.gameObject.SetActive(true);

        controller = Make<GameControllerUI>("Game controller", active: false);
        controller.explorePeriodicTable = new GameObject("Periodic table");
        controller.interactOrbitals = interact;
        controller.electronConfigurationHint = new GameObject("Configuration hint card");
        controller.narrationDisplay = new GameObject("Narration display");
        controller.gameScene = new Cubemap();
        controller.phyScene = new Cubemap();
        controller.gameObject.SetActive(true);

        NarrationManager narration = Narration("PeriodicTable.json");
        robo = narration.robo;
        var music = Make<BackGroundMusicController>(active: false);
        music.bgAudio = music.Add<AudioSource>();
        music.gameObject.SetActive(true);
        var chemistry = Make<ChemistryExp>();
        chemistry.audioName = "pt_choose";
        narration.OnCallActivity.AddListener(chemistry.OnCheckActivity);
    }

    /// <summary>
    /// Points the laser at the orbital and clicks it: pointer enter, click, exit.
    /// </summary>
    public static void Click(ObjectClickable orbital) {
        orbital.OnPointerEnter();
        orbital.OnPointerClick();
        orbital.OnPointerExit();
    }

    // The nucleus's protons or neutrons, hidden and held until an element is learned.
    static AttractorList Particles(string name, int count, Nucleus nucleus) {
        var list = Make<AttractorList>(name + "s", nucleus);
        for (int i = 0; i < count; i++) {
            var particle = Make<MeshRenderer>(name + " " + i, list);
            particle.transform.position = nucleus.transform.position + Quaternion.Euler(i * 47, i * 29, 0) * new Vector3(0, 0, 0.5f);
            particle.enabled = false;
            particle.Add<Rigidbody>().isKinematic = true;
            list.attractors.Add(particle.gameObject);
            nucleus.attractor.Add(particle.gameObject);
        }
        return list;
    }
}
