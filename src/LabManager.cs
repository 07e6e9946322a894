/*
 * Keeps one scene-wide instance that controls the lab wall photos. It can advance the sequence
 * through SequenceMgr, show or hide the Oersted and Faraday photos, and set the wall animator's
 * Show flag.
 */
using UnityEngine;

public class LabManager : MonoBehaviour
{
    private static LabManager _instance;

    public static LabManager Instance { get { return _instance; } }

    [SerializeField] private GameObject wallPhotoOersted;
    [SerializeField] private GameObject wallPhotoFaraday;
    [SerializeField] private Animator wallAnimator;


    void Awake()
    {
        // A second copy destroys its own GameObject, and the first stays in Instance.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else _instance = this;
    }

    public void ShowNarration()
    {
        SequenceMgr.instance.OnNextSequence();
    }
    
    

    public void ShowHideOerstedPhoto(bool value)
    {
        // Showing or hiding the Oersted photo also clears the wall's Show flag and always hides
        // the Faraday photo.
        wallAnimator.SetBool("Show", false);
        wallPhotoFaraday.SetActive(false);
        wallPhotoOersted.SetActive(value);
        Debug.Log("Oersted Photo");
    }

    public void MoveOerstedPhoto()
    {
        wallAnimator.SetBool("Show", true);
    }

    public void ShowHideFaradayPhoto(bool value)
    {
        wallPhotoFaraday.SetActive(value);
    }
}
