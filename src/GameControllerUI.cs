/*
 * Switches the scene between the periodic table view and the orbital filling view, from buttons or
 * the Z, X and B keys. While this component is enabled, the PhysicsLab children are hidden and the
 * game reflection cubemap is used; OnDisable turns those children back on and restores the lab
 * cubemap. Entering the orbital view refreshes each orbital's electron count, starts the
 * attractors and the shooter on PeriodicTableInteraction and plays an intro clip. Going back hides
 * replacement orbitals and resets the shooter.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControllerUI : MonoBehaviour {

  public GameObject explorePeriodicTable;
  public GameObject interactOrbitals;
  public GameObject electronConfigurationHint; // Hintcard
  public List<OrbitalProperties> orbitalProperties;
  public GameObject physicsLab;
  private bool isHintShown;

  public GameObject narrationDisplay;


  public Cubemap gameScene;
  public Cubemap phyScene;

  public void OnEnable() {
    RenderSettings.customReflection = gameScene;

  }
  // Start is called before the first frame update
  void Start() {
    physicsLab = FindObjectOfType<PhysicsLab>().gameObject;

    for (int i = 0; i < physicsLab.transform.childCount; i++) {
      physicsLab.transform.GetChild(i).gameObject.SetActive(false);
    }

    OrbitalProperties[] objects = FindObjectsOfType<OrbitalProperties>();

    for (int i = 0; i < objects.Length; i++) {
      orbitalProperties.Add(objects[i]);
    }

    // Start therefore leaves the scene in the periodic table view, after the orbital list has been
    // filled.
    OnBackBtnClicked();
  }

  // Update is called once per frame
  void Update() {
    if (Input.GetKeyDown(KeyCode.Z)) {
      OnLearnOrbitalBtnClicked();
    }
    if (Input.GetKeyDown(KeyCode.X)) {
      OnBackBtnClicked();
    }

    if (Input.GetKeyDown(KeyCode.B)) {
      OnHintBtnClicked();
    }
  }

  public void OnLearnOrbitalBtnClicked() {
    interactOrbitals.SetActive(true);
    explorePeriodicTable.SetActive(false);
    electronConfigurationHint.SetActive(false);
    // Cleared together with the hint card, so the next hint press shows the card instead of
    // toggling it off.
    isHintShown = false;

    // Each orbital recounts its electrons from the length of its box text, so the counts follow
    // the configuration that is shown now.
    for (int i = 0; i < orbitalProperties.Count; i++) {
      orbitalProperties[i].GetElectronCount();
    }

    PeriodicTableInteraction.instance.protonAttractorList.OnEnableAndSimulateAttractor();
    PeriodicTableInteraction.instance.neutronAttractorList.OnEnableAndSimulateAttractor();

    // Hydrogen gets its own intro clip; every other element shares the general one.
    if (PeriodicTableInteraction.instance.atomicNumber == 1) {
      PeriodicTableInteraction.instance.PlayAudioWithoutNarration(PeriodicTableInteraction.instance.shootHydrogen);
    }
    else {
      PeriodicTableInteraction.instance.PlayAudioWithoutNarration(PeriodicTableInteraction.instance.shootGeneral);
    }

    PeriodicTableInteraction.instance.shooting.InitShooter();

    narrationDisplay.SetActive(false);

    // Lets orbitals respond to gaze and clicks again, because ObjectClickable ignores them while
    // this flag is true.
    PeriodicTableInteraction.instance.isOrbitslFillingDone = false;
  }

  public void OnBackBtnClicked() {
    for (int i = 0; i < orbitalProperties.Count; i++) {
      if (orbitalProperties[i].GetComponentInChildren<ReplacementOrbitalObject>() != null) {
        orbitalProperties[i].GetComponentInChildren<ReplacementOrbitalObject>().gameObject.SetActive(false);
      }
    }

    interactOrbitals.SetActive(false);
    explorePeriodicTable.SetActive(true);

    PeriodicTableInteraction.instance.shooting.ResetShooter();

    narrationDisplay.SetActive(true);

    PeriodicTableInteraction.instance.learnOrbitals.SetActive(false);
  }

  public void OnHintBtnClicked() {
    // The flag is kept here, so the B key and the button share one toggle state.
    isHintShown = !isHintShown;
    electronConfigurationHint.SetActive(isHintShown);
  }

  public void OnDisable() {
    physicsLab = FindObjectOfType<PhysicsLab>().gameObject;
    for (int i = 0; i < physicsLab.transform.childCount; i++) {
      physicsLab.transform.GetChild(i).gameObject.SetActive(true);
    }
    RenderSettings.customReflection = phyScene;
  }
}
