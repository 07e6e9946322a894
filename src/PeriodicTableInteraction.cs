using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The periodic table scene's hub: the chosen element, the shared materials, clips and hint cards, and
/// the count of electrons still to be placed.
/// </summary>
public class PeriodicTableInteraction : Singleton<PeriodicTableInteraction> {
  public int atomicNumber;
  public int remainingElectrons;
  public bool isOrbitslFillingDone;

  public Material gazed;
  public Material degazed;

  public Shooting shooting;
  public LocalizationMgr localizationMgr;
  public OrbitalFilling orbitalFilling;

  public List<GameObject> HintCard;
  public GameObject learnOrbitals;

  public AudioClip wrong;
  public AudioClip correct;
  public AudioClip shootHydrogen;
  public AudioClip shootGeneral;

  public AttractorList protonAttractorList;
  public AttractorList neutronAttractorList;

  /// <summary>
  /// Called by an element's button on the table: writes the element's configuration and readies one
  /// bullet per electron and its nucleus. A number with no element changes nothing.
  /// </summary>
  public void OnElementSelected(int _atomicNumber) {
    ElementData element = FindObjectOfType<PeriodDataReader>().GetElementData(_atomicNumber);
    if (element == null) return;
    atomicNumber = _atomicNumber;

    ElectronOrbitManager.instance.elememtName.text = element.name;
    ElectronOrbitManager.instance.MaxElectronsInEachShell(element);

    shooting.electronCount = atomicNumber;
    remainingElectrons = atomicNumber;

    protonAttractorList.count = atomicNumber;
    neutronAttractorList.count = Mathf.RoundToInt((float)element.atomic_mass) - atomicNumber;

    learnOrbitals.SetActive(true);
  }

  public void PlayAudioWithoutNarration(AudioClip clip) {
    AudioSource audioSource = GetComponent<AudioSource>();
    audioSource.clip = clip;
    audioSource.Play();
  }

  /// <summary>
  /// One electron fewer to place; with none left the filling is done.
  /// </summary>
  public void ReduceElectronCount() {
    remainingElectrons--;
    if (remainingElectrons <= 0) {
      isOrbitslFillingDone = true;
    }
  }
}
