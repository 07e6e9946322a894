/*
 * Turns a pointer click or the N key into a timed pair of events. ClickEvent fires at once and
 * delayEvent fires after delayTime seconds. A tenth of a second later, the parent is hidden if
 * isHidePanel is set. Pointer enter and exit show and hide an optional highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIInteraction3D : MonoBehaviour ,  IPointerEnterHandler, IPointerExitHandler , IPointerClickHandler { 

    public bool isHidePanel;
    public float delayTime;

    [SerializeField]
    private GameObject higlightObject;

    public UnityEvent ClickEvent;
    public UnityEvent delayEvent;

    public void Update() {

        if (Input.GetKeyDown(KeyCode.N)) {
            StartCoroutine(StartPointerClick());
        }
    }


    #region IInteract

    public void OnPointerClick(PointerEventData eventData) {      
        // Each click starts its own coroutine, so repeated clicks fire both events again.
        StartCoroutine(StartPointerClick());
    }

    public void OnPointerEnter(PointerEventData eventData) {

        if (higlightObject != null) {
            higlightObject.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData) {

        if (higlightObject != null) {
            higlightObject.SetActive(false);
        }
    }
    #endregion

    #region COROUTINES
    public IEnumerator StartPointerClick() {

        ClickEvent.Invoke();
        yield return new WaitForSeconds(delayTime);

        delayEvent.Invoke();
        yield return new WaitForSeconds(.1f);

        // Should disable the button after object
        if (isHidePanel) {
            // Deactivating the parent also stops any coroutine still running on this object.
            transform.parent.gameObject.SetActive(false);
        }        

    }
    #endregion

}
