/*
 * These xUnit tests drive a periodic-table learning scene through a simulated Host: each test
 * resets the host, builds the scene, advances frames, selects an element and presses keys, then
 * checks UI text, audio clip names, hint cards and physics. The Scene, Press and Click helpers fix
 * the call order the scene needs: Reset, construction, one frame, element selection, then Z to
 * start learning. The tests share static state through Host and singletons such as
 * ElectronOrbitManager.instance and NarrationManager.Instance, so each one starts with Host.Reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class PeriodicTableTests {

    /// <summary>
    /// An element of 0 skips selection, and learn presses Z. The frame after construction lets the
    /// scene run once before OnElementSelected is called.
    /// </summary>
    static PeriodicTableScene Scene(int element = 0, bool learn = true) {
        Host.Reset();
        var scene = new PeriodicTableScene();
        Host.Frame();
        if (element > 0) scene.table.OnElementSelected(element);
        if (learn) Press(KeyCode.Z);
        return scene;
    }

    /// <summary>
    /// Each press is followed by one frame, so the input is handled before the test asserts
    /// anything.
    /// </summary>
    static void Press(KeyCode key) {
        Host.PressKey(key);
        Host.Frame();
    }

    // Each orbital is clicked as the laser would, and the bullet and the copy land.
    static void Click(PeriodicTableScene scene, params string[] names) {
        foreach (string name in names) {
            PeriodicTableScene.Click(scene.orbitals[name]);
            // 2.1 seconds covers the 0.6 s flight and the further 1.1 s for the copy to land, as
            // timed in the carbon test, so each shot finishes before the next click.
            Host.Run(2.1f);
        }
    }

    /// <summary>
    /// All Text children are joined in order, so an arrow "↑" and "1s1" read as "↑1s1".
    /// </summary>
    static string Label(ObjectClickable orbital) => string.Concat(orbital.iconConfigText.GetComponentsInChildren<Text>().Select(t => t.text));
    static bool ElectronsShown(ObjectClickable orbital) => orbital.OneElectron[0].GetComponent<MeshRenderer>().enabled;
    static string Played(PeriodicTableScene scene) => scene.table.GetComponent<AudioSource>().clip.name;
    /// <summary>
    /// Gives the indices, 0 to 2, of the hint cards that are active.
    /// </summary>
    static int[] HintCards(PeriodicTableScene scene) => Enumerable.Range(0, 3).Where(i => scene.table.HintCard[i].activeSelf).ToArray();

    [Fact]
    public void ElementDataIsReadFromStreamingAssets() {
        Host.Reset();
        var reader = Make<PeriodDataReader>();
        Host.Frame();

        ElementData carbon = reader.GetElementData(6);
        Assert.Equal("Carbon", carbon.name);
        Assert.Equal(new[] { "1s2", "2s2", "2p2" }, carbon.electron_configuration);
        Assert.Equal(new[] { 2, 4 }, carbon.shells);
        Assert.Equal("Ca", reader.GetElementData(20).symbol);
        // Number 21 and number 0 both return null, so the data read here covers 1 to 20 only.
        Assert.Null(reader.GetElementData(21));
        Assert.Null(reader.GetElementData(0));
    }

    [Fact]
    public void ChoosingAnElementWritesItsOrbitalsAndReadiesTheNucleus() {
        PeriodicTableScene scene = Scene(8, learn: false);
        ElectronOrbitManager manager = ElectronOrbitManager.instance;

        Assert.Equal("Oxygen", manager.elememtName.text);
        Assert.Equal("1s2 2s2 2p4", manager.eleConfig.text);
        // The first four texts are s boxes and the next six are p boxes. For 2p4 the first p box
        // gets a pair and the next two get single arrows.
        Assert.Equal(new[] { "↑↓", "↑↓", "", "", "↑↓", "↑", "↑", "", "", "" }, manager.sOrbitals.Concat(manager.pOrbitals).Select(t => t.text));
        // One entry per electron: after 1s and 2s, the three 2p boxes each take one electron
        // before the fourth pairs up back in 2p1.
        Assert.Equal(new[] { "1s", "1s", "2s", "2s", "2p1", "2p2", "2p3", "2p1" }, manager.availableOlrbitals.Take(8).Select(o => o.name));
        Assert.Equal("1s", manager.curOrbitalObj.name);
        // Oxygen's eight electrons also set eight protons and eight neutrons for the nucleus.
        Assert.Equal(8, scene.shooting.electronCount);
        Assert.Equal(8, scene.table.protonAttractorList.count);
        Assert.Equal(8, scene.table.neutronAttractorList.count);
        Assert.True(scene.table.learnOrbitals.activeSelf);

        // Element 21 has no data, so oxygen stays selected.
        scene.table.OnElementSelected(21);
        Assert.Equal(8, scene.table.atomicNumber);
        Assert.Equal("Oxygen", manager.elememtName.text);

        // Ten electrons count as ten, and a second d subshell fills its own five boxes.
        manager.dOrbitals = Enumerable.Range(0, 10).Select(i => Make<Text>()).ToList();
        manager.MaxElectronsInEachShell(new ElementData { electron_configuration = new[] { "1s2", "3d10", "4d2" }.ToList() });
        // 3d10 fills the first five boxes with pairs, and 4d2 puts single arrows in boxes six and
        // seven, leaving three empty.
        Assert.Equal("↑↓ ↑↓ ↑↓ ↑↓ ↑↓ ↑ ↑   ", string.Join(" ", manager.dOrbitals.Select(t => t.text)));
    }

    [Fact]
    public void LearningCarbonFillsItsOrbitalsShotByShot() {
        PeriodicTableScene scene = Scene(6, learn: false);
        // Skip(1) drops the lab's own root transform, so only its children must be inactive.
        Assert.DoesNotContain(scene.physicsLab.GetComponentsInChildren<Transform>(true).Skip(1), t => t.gameObject.activeSelf);
        Assert.Same(scene.controller.gameScene, RenderSettings.customReflection);
        Assert.False(scene.controller.interactOrbitals.activeSelf);

        Press(KeyCode.Z);
        Assert.True(scene.nucleus.gameObject.activeInHierarchy);
        Assert.Equal("shoot general", Played(scene));
        // Carbon's six electrons split as 2, 2, 1, 1, 0, and six bullet cases start loaded.
        Assert.Equal(new[] { 2, 2, 1, 1, 0 }, new[] { "1s", "2s", "2p1", "2p2", "2p3" }.Select(n => scene.orbitals[n].GetComponent<OrbitalProperties>().totalelectronCount));
        Assert.Equal(6, scene.shooting.bulletCaseList.Count(c => c.transform.GetChild(0).gameObject.activeSelf));

        ObjectClickable first = scene.orbitals["1s"];
        first.OnPointerEnter();
        Assert.Same(scene.table.gazed, first.gazeMat[0].sharedMaterial);
        first.OnPointerClick();
        Host.Run(0.5f);
        first.OnPointerClick();
        GameObject bullet = scene.shooting._bulletObj;
        // After the second click the bullet is in flight, between 0.5 and 5 units from the
        // orbital, with its trail on.
        Assert.InRange(Vector3.Distance(bullet.transform.position, first.transform.position), 0.5f, 5f);
        Assert.True(bullet.GetComponent<Bullet>().trailParticles.activeSelf);
        Host.Run(0.6f);
        Assert.False(bullet.GetComponent<Bullet>().trailParticles.activeSelf);
        Assert.True(ElectronsShown(first));
        Assert.False(first.TwoElectron[0].GetComponent<MeshRenderer>().enabled);
        Assert.Equal("↑1s1", Label(first));
        // One shot uses one electron and empties one case, so 6 becomes 5.
        Assert.Equal(5, scene.table.remainingElectrons);
        Assert.Equal(5, scene.shooting.bulletCaseList.Count(c => c.transform.GetChild(0).gameObject.activeSelf));
        GameObject copy = scene.table.orbitalFilling.instObj.Single();
        Host.Run(1.1f);
        // The copy of the orbital ends at (0, 1, 3), checked to within 1e-4.
        Assert.True(Vector3.Distance(new Vector3(0, 1, 3), copy.transform.position) < 1e-4f);
        first.OnPointerExit();
        Assert.Same(scene.table.degazed, first.gazeMat[0].sharedMaterial);

        // These four clicks plus the first make five electrons, so filling is not done until 2p2
        // adds the sixth.
        Click(scene, "1s", "2s", "2s", "2p1");
        Assert.Equal("↑↓1s2", Label(first));
        Assert.True(bullet.GetComponent<MeshRenderer>().enabled);
        Assert.False(scene.table.isOrbitslFillingDone);
        Click(scene, "2p2");
        Assert.True(scene.table.isOrbitslFillingDone);
        Assert.False(bullet.GetComponent<MeshRenderer>().enabled);
        // A click after filling is done adds no electron, no copy and no hint card.
        Click(scene, "2p3");
        Assert.False(ElectronsShown(scene.orbitals["2p3"]));
        Assert.Equal(6, scene.table.orbitalFilling.instObj.Count);
        Assert.Empty(HintCards(scene));

        // B toggles the hint. X leaves learning and hides both panels and the bullet. S shows the
        // bullet again and R hides it.
        Press(KeyCode.B);
        Assert.True(scene.controller.electronConfigurationHint.activeSelf);
        Press(KeyCode.B);
        Assert.False(scene.controller.electronConfigurationHint.activeSelf);
        Press(KeyCode.X);
        Assert.False(scene.controller.interactOrbitals.activeSelf || scene.table.learnOrbitals.activeSelf || bullet.activeInHierarchy);
        Press(KeyCode.S);
        Assert.True(bullet.activeSelf && bullet.GetComponent<MeshRenderer>().enabled);
        Press(KeyCode.R);
        Assert.False(bullet.activeSelf);

        // Disabling the controller turns the physics lab back on and restores its reflection.
        scene.controller.gameObject.SetActive(false);
        Assert.True(scene.physicsLab.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(scene.controller.phyScene, RenderSettings.customReflection);
    }

    [Fact]
    public void WrongClicksShowTheHintsInOrderAgainAfterBack() {
        PeriodicTableScene scene = Scene(6);
        // Each wrong click shows the next of the three hint cards and plays the matching clip.
        Click(scene, "2s");
        Assert.Equal(new[] { 0 }, HintCards(scene));
        Assert.Equal("hint 1 english", Played(scene));
        Click(scene, "2s");
        Assert.Equal(new[] { 1 }, HintCards(scene));
        Assert.Equal("hint 2 english", Played(scene));
        // After the correct five shots, a second 2p1 is wrong because 2p2 is expected, so card 2
        // shows and one electron remains.
        Click(scene, "1s", "1s", "2s", "2s", "2p1", "2p1");
        Assert.Equal(new[] { 2 }, HintCards(scene));
        Assert.Equal("hint 3 english", Played(scene));
        Assert.Equal(1, scene.table.remainingElectrons);

        // Leaving with X and choosing carbon again resets the electrons to 6 and restarts the
        // hints, so two wrong clicks reach card 1 again.
        Press(KeyCode.X);
        scene.table.OnElementSelected(6);
        Press(KeyCode.Z);
        Click(scene, "2s", "2s");
        Assert.Equal(new[] { 1 }, HintCards(scene));
        Assert.Equal(6, scene.table.remainingElectrons);
    }

    [Fact]
    public void AnExpectedOrbitalWithNoElectronsLearnedCountsAsWrong() {
        PeriodicTableScene scene = Scene(1);
        Assert.Equal("shoot hydrogen", Played(scene));
        // Carbon is chosen while hydrogen's lesson is running, without another Z press.
        scene.table.OnElementSelected(6);
        Click(scene, "1s", "1s", "2s");
        Assert.Equal("hint 2 english", Played(scene));
        Assert.Equal(new[] { 1 }, HintCards(scene));
        Assert.False(ElectronsShown(scene.orbitals["2s"]));
        // Only the two 1s shots counted, leaving 6 minus 2, and the rejected 2s shows no
        // electrons.
        Assert.Equal(4, scene.table.remainingElectrons);
    }

    [Fact]
    public void HintsPlayInTheChosenLanguage() {
        PeriodicTableScene scene = Scene(6);
        GameObject english = scene.localization.curObj, chinese = Object.FindObjectsOfType<Image>().First(i => i.name == "Chinese button").gameObject;
        Assert.Equal(Color.green, english.GetComponent<Image>().color);
        EventSystem.current.SetSelectedGameObject(chinese);
        // The Chinese button is selected before index 1 is passed, and then it turns green while
        // English turns white.
        scene.localization.OnLanguageChanged(1);
        Assert.Equal(Color.green, chinese.GetComponent<Image>().color);
        Assert.Equal(Color.white, english.GetComponent<Image>().color);

        Click(scene, "2s");
        Assert.Equal("hint 1 chinese", Played(scene));
        // Index 1 picks the Chinese hint and OK objects, and index 0, the English ones, stays
        // hidden.
        Assert.True(scene.localization.Hint1[1].activeSelf && scene.localization.ok3[1].activeSelf);
        Assert.False(scene.localization.Hint1[0].activeSelf);
    }

    [Fact]
    public void NucleusPullsTheElementsParticlesAndSizesItsSphere() {
        PeriodicTableScene scene = Scene(6);
        var particles = scene.nucleus.attractor.Select(a => a.GetComponent<Rigidbody>()).ToList();
        // Carbon's six protons and six neutrons make twelve visible, non-kinematic particles.
        Assert.Equal(12, particles.Count(p => p.GetComponent<Renderer>().enabled && !p.isKinematic));
        Assert.Equal(12, scene.table.protonAttractorList.attractors.Concat(scene.table.neutronAttractorList.attractors).Count(a => a.GetComponent<Renderer>().enabled));
        Host.Frame();
        // After one frame the outer sphere takes the third configured size.
        Assert.Equal(scene.nucleus.outSphereSizes[2], scene.nucleus.outSphere.localScale);

        Rigidbody free = particles[0], held = particles[6];
        Vector3 heldAt = held.position;
        float distance = Vector3.Distance(free.position, scene.nucleus.transform.position);
        free.velocity = Vector3.zero;
        Host.Frame();
        // Starting from rest, one 0.02 s step of inverse-square pull gives basePull / d² × 0.02.
        // For example, a pull of 10 at distance 2 gives 0.05, compared to three decimals.
        Assert.Equal(scene.nucleus.basePull / (distance * distance) * 0.02f, free.velocity.magnitude, 3);
        Assert.True(Vector3.Distance(free.position, scene.nucleus.transform.position) < distance);
        // Particle 6 is expected not to move during that frame.
        Assert.Equal(heldAt, held.position);
    }

    [Fact]
    public void ChemistryLineMovesTheNarrationByElement() {
        Scene(1, learn: false);
        NarrationManager narration = NarrationManager.Instance;
        narration.getDialogWithName("pt_elements");
        Assert.Equal("pt_elements", narration.getCurrentAudioName());
        Assert.True(narration.robo.isContinuousPlayable);

        narration.getDialogWithName("pt_choose");
        // With hydrogen selected, pt_choose resolves to pt_hydrogen and turns off continuous play.
        Assert.Equal("pt_hydrogen", narration.getCurrentAudioName());
        Assert.False(narration.robo.isContinuousPlayable);

        PeriodicTableInteraction.instance.OnElementSelected(6);
        narration.getDialogWithName("pt_choose");
        // After carbon is selected, the same dialog resolves to pt_general.
        Assert.Equal("pt_general", narration.getCurrentAudioName());
    }
}
