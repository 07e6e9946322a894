/*
 * Tracks the chosen language and the highlighted language button, and plays hint narration in that
 * language. Each Hint and ok list holds two versions of one object: index 0 for language 0 and
 * index 1 for any other language. Showing any hint switches all three hint cards and their ok
 * buttons to the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LocalizationMgr : MonoBehaviour {
  public List<AudioClip> englishAudio;
  public List<AudioClip> chineseAudio;


  public int languageId;
  public GameObject curObj;
  public GameObject prevObj;


  public List<GameObject> Hint1;
  public List<GameObject> ok1;

  public List<GameObject> Hint2;
  public List<GameObject> ok2;

  public List<GameObject> Hint3;
  public List<GameObject> ok3;
  // Start is called before the first frame update
  void Start() {
    curObj.GetComponent<Image>().color = Color.green;
  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// Run from a language button's event; the button that the EventSystem has selected becomes
  /// curObj and turns green, and the one before it turns white.
  /// </summary>
  public void OnLanguageChanged(int _languageId) {
    if (curObj != null) {
      prevObj = curObj;
    }

    curObj = EventSystem.current.currentSelectedGameObject.gameObject;
    languageId = _languageId;
    prevObj.GetComponent<Image>().color = Color.white;
    curObj.GetComponent<Image>().color = Color.green;

  }

  public void PlayAudioWhenHintShown(int _hintId) {
    if (languageId == 0) {
      // _hintId indexes the clip list, so both clip lists need an entry at every hint id in use:
      // ObjectClickable passes 0, 1 and 2.
      PeriodicTableInteraction.instance.PlayAudioWithoutNarration(englishAudio[_hintId]);

      Hint1[0].SetActive(true);
      Hint1[1].SetActive(false);
      Hint2[0].SetActive(true);
      Hint2[1].SetActive(false);
      Hint3[0].SetActive(true);
      Hint3[1].SetActive(false);

      ok1[0].SetActive(true);
      ok1[1].SetActive(false);

      ok2[0].SetActive(true);
      ok2[1].SetActive(false);

      ok3[0].SetActive(true);
      ok3[1].SetActive(false);

    }
    else {
      PeriodicTableInteraction.instance.PlayAudioWithoutNarration(chineseAudio[_hintId]);
      Hint1[0].SetActive(false);
      Hint1[1].SetActive(true);
      Hint2[0].SetActive(false);
      Hint2[1].SetActive(true);
      Hint3[0].SetActive(false);
      Hint3[1].SetActive(true);


      ok1[0].SetActive(false);
      ok1[1].SetActive(true);

      ok2[0].SetActive(false);
      ok2[1].SetActive(true);

      ok3[0].SetActive(false);
      ok3[1].SetActive(true);
    }
  }
}
