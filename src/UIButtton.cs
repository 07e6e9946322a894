using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
///  When adding to a scene, remember that a EventSystem object is needed

/// Ui Image has  raycast target needs to be true
/// </summary>
/// 
[RequireComponent(typeof(Image))]
public class UIButtton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler

{
    [SerializeField]
    private Image targetGraphics;

    #region EVENTS

    public UnityEvent OnClick;
    
    #endregion

    public SpriteState[] spriteState;
    [SerializeField]
    private bool isToggle;
    [SerializeField]
    private bool isToggleActive;
    private int  toggleIndex;
    private bool isPointerInside;

    #region UNITY
    // Use this for initialization
    void Start () {

        // A pre-active toggle starts on the second sprite set, so spriteState needs at least two
        // entries.
        if (isToggleActive) {
            toggleIndex            = 1;
            targetGraphics.sprite  = spriteState[toggleIndex].disabledSprite;
        }
    }
    #endregion

    #region IPointer
    public void OnPointerClick(PointerEventData eventData) {

        OnClick.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData) {
        // spriteState is indexed by toggleIndex (0 or 1); each set supplies highlighted, pressed
        // and disabled sprites.
        isPointerInside       = true;
        targetGraphics.sprite = spriteState[toggleIndex].highlightedSprite;
    }

    public void OnPointerExit(PointerEventData eventData) {
        isPointerInside       = false;
        targetGraphics.sprite = spriteState[toggleIndex].disabledSprite;
    }
    
    public void OnPointerDown(PointerEventData eventData) {
        targetGraphics.sprite = spriteState[toggleIndex].pressedSprite;
    }
    public void OnPointerUp(PointerEventData eventData) {       

        if (isToggle && isPointerInside) {
            // The index flips on release rather than on click, so the highlight shown right after
            // shows the new state; a release off the button fires no click and flips nothing.
            toggleIndex = toggleIndex != 0 ? 0 : 1;            
        }

        targetGraphics.sprite = isPointerInside ? spriteState[toggleIndex].highlightedSprite : spriteState[toggleIndex].disabledSprite;
    }
    #endregion

    #region API

    /// <summary>
    /// Toggle button Change by active index
    /// </summary>
    /// <param name="index">int [0,1] </param> 
    public void OnChangeToggle(int index) {
        if (isToggle) {
            // Any index above 1 falls back to 0; negative values pass through and would fail as an
            // array index.
            toggleIndex = index <= 1 ? index : 0;
        } 

        // Shows the disabled sprite, used here as the resting look of the chosen state.
        targetGraphics.sprite = spriteState[toggleIndex].disabledSprite;
    }

    #endregion


}
