using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Robo : MonoBehaviour {

    public AudioSource roboVoice;
    public Text displayText;

    public bool isPaused;
    public bool isContinuousPlayable;

    private bool isSentenceCompleted = false;
    private bool isDialogEnd         = false;


    [Header("UI Propertise")]
    public  UIButtton    playUIButton;
    public  GameObject   buttonsUI;
    public  GameObject   displayUI;


    [Header("Robo Laser Properties")]
    [SerializeField]
    private GameObject laser;
    [SerializeField]
    private bool       isLaserOn;
    [SerializeField]
    private float      laserRotationSpeed;   
    private Renderer   laserRenderer;
    private Vector2    laserOffset;

    [Header("Robo Target Place To Show OtherActivity")]
    public GameObject targetObject;
    public Texture    DefaultMouthTexture;
    public GameObject mouthObj;
    // Store the coroutine being played 
    private IEnumerator displayCoroutine;

    /// <summary>
    /// The first Robo keeps the instance; later copies destroy themselves, but they still run the
    /// rest of Awake first.
    /// </summary>
    private static Robo _instance;
    public  static Robo Instance { get { return _instance; } }

    [SerializeField]
    private Transform NavigationBtnGroup;
    [SerializeField]
    private bool isNavigationBtnNeeded = true;

    // Keep trak of the selected language
    private int  languageId;
    private bool isLanguageSelectionChanged = false;                          


    private void Awake() {

        // A scale of zero hides the navigation buttons while leaving them active.
        if (isNavigationBtnNeeded)
            NavigationBtnGroup.localScale = new Vector3(1, 1, 1);
        else
            NavigationBtnGroup.localScale = new Vector3(0, 0, 0);

        // sharedMaterial changes the asset used by every renderer sharing it, not only this mouth.
        mouthObj.GetComponent<Renderer>().sharedMaterial.mainTexture = DefaultMouthTexture;

        if (_instance != null && _instance != this) {
            Destroy(gameObject);
        }
        else {
            _instance = this;
        }

        // Initialize laser
        LaserInitialize();
    }

    #region LASER

    private void LaserInitialize() {

        laserRenderer = laser.GetComponent<Renderer>();

        if (isLaserOn) {
            LaserOn();
        }
        else {
            LaserOff();
        }
    }

    #endregion


    // Use this for initialization
    void Start () {

        if (isContinuousPlayable) 
            StartCoroutine(Initialize());       
        else 
            StartCoroutine(InitializeNotContinuous());        
    }

    private void Update() {

        if (Input.GetKeyDown(KeyCode.Space)) {
            OnCurrentDialog();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            OnPlayPause();
        }        

        // The laser texture scrolls along x at laserRotationSpeed units per second while it is on.
        if (isLaserOn)
        {
            laserOffset.x += Time.deltaTime * laserRotationSpeed;
            // Reading renderer.material gives this renderer its own material instance, so the
            // shared asset is left alone.
            laserRenderer.material.mainTextureOffset = laserOffset;
        }
    }

    #region COROUTINES
    /// <summary>
    /// Waits 2 seconds after start; a Robo that starts paused waits for OnPlayPause to begin.
    /// </summary>
    IEnumerator Initialize() {
        yield return new WaitForSeconds(2f);

        if (isPaused == false) {
            OnCurrentDialog();   
        }

        yield return null;
    }

    /// <summary>
    /// Non-continuous mode never auto-plays; it pauses and sets the play button to state 0.
    /// </summary>
    IEnumerator InitializeNotContinuous() {

        yield return new WaitForSeconds(2f);

        OnDialogEnd();

        yield return null;
    }
    #endregion

    public void RotateAround(Transform _table,Vector3 _touchPadPos,float _rotationSpeed) {
        transform.RotateAround(_table.position, new Vector3(0, -1, 0), _touchPadPos.x * Time.deltaTime * _rotationSpeed);
    }

    #region CORE DIALOG CONTROLLERS

    /// <summary>
    /// PLay the first dialog according to default language.
    /// </summary>
    /// <returns></returns>
    IEnumerator DisplayTextWithVoice(AudioClip _audioClip, string displayMessage) {

        // Cleared first so pause and next-dialog checks treat the new line as in progress until
        // audio and text both finish.
        isSentenceCompleted = false;

        while (roboVoice.isPlaying) {
            roboVoice.Stop();
        }

        roboVoice.clip = _audioClip;
        roboVoice.Play();

        displayText.text = "";

        // Character Display Message           
        foreach (char c in displayMessage.ToCharArray()) {

            displayText.text += c.ToString();

            // Typing halts while paused; the audio is paused separately by OnPlayPause.
            while (isPaused) {
                yield return null;
            }

            // 0.055 seconds per character, so a 100-character line takes about 5.5 seconds to
            // type.
            yield return new WaitForSeconds(0.055f);
        }

        // Control the sentence Display: a paused voice is not playing, so a pause waits here too
        while (roboVoice.isPlaying || isPaused) {
            yield return null;
        }

        isSentenceCompleted = true;

        if (!isContinuousPlayable) {
            isDialogEnd = true;
        }
                

        // Give some time when complete the sentence
        yield return new WaitForSeconds(1);

        if (isContinuousPlayable) {
            OnNextDialog();
            Debug.Log("Next Dialog");
        }
        else {
            OnDialogEnd();
        }

    }

    #endregion

    #region API  PLAY DIALOGES

    // Call play button
    public void OnPreviousDialog() {
        // Cleared before the cursor moves, so an activity started by OnCallActivity waits for this
        // line; cleared even when no dialog is returned.
        isDialogEnd = false;
        Dialog dialog = NarrationManager.Instance.getPreviousDialog();

        // If more dialogues available in the list
        if (dialog != null) {

            // Disbale the pause
            if (isPaused)
                isPaused = false;

            OnPlayBtnUIChange(1);
            PlayDialog(dialog);
        }
    }

    // Call to start the current Dialog
    public void OnCurrentDialog() {

        // Only this entry point guards against a missing NarrationManager; the others dereference
        // it directly.
        if (NarrationManager.Instance != null) {
            isDialogEnd   = false;
            Dialog dialog = NarrationManager.Instance.getCurrentDialog();

            if (dialog != null) {
                PlayDialog(dialog);
            }
        }
    }
    // Call play button
    public void OnNextDialog() {
        isDialogEnd   = false; 
        Dialog dialog = NarrationManager.Instance.getNextDialog();

        // If more dialogues available in the list
        if (dialog != null) {

            // Disbale the pause
            if (isPaused == true)
                isPaused = false;

            OnPlayBtnUIChange(1);
            PlayDialog(dialog);
        } 
        else {

            //1.Check the Narration manager and Dialog List Empty
            //2.Check the Delay for 2 Sec
            if (NarrationManager.Instance.isDialogEnded() && isSentenceCompleted) {
                OnDialogEnd();
                StartCoroutine(StartNextScene());
            }
                
            Debug.Log("Dialog Ended");
        }
    }

    /// <summary>
    /// Play specific audio clip according to its name 
    /// </summary>
    /// <param name="audioName">string Name of the audio clip</param>
    public void OnPlayDialog(string audioName) {
        isDialogEnd   = false;
        Dialog dialog = NarrationManager.Instance.getDialogWithName(audioName);

        // If more dialogues available in the list
        if (dialog != null) {

            // Disbale the pause
            if (isPaused == true)
                isPaused = false;

            PlayDialog(dialog);
        }
    }

    // End the dialog
    public void OnDialogEnd() {
        // Ending is modelled as being paused, so OnPlayPause later resumes from this state.
        isPaused = true;

        // Disable UI Components
        OnPlayBtnUIChange(0);
    }

    IEnumerator StartNextScene() {
        yield return new WaitForSeconds(2f);

        // Checked again after 2 seconds, so a dialog restarted meanwhile cancels the scene change.
        if (NarrationManager.Instance.isDialogEnded() && isSentenceCompleted && SequenceMgr.instance != null) {
            SequenceMgr.instance.OnNextSequence();
        }
    }

    // Start the Coroutine according to the Dialog
    void PlayDialog(Dialog dialog) {

        // Stops the running line first; otherwise two typing coroutines would write into the same
        // text.
        if (displayCoroutine != null) {
            StopCoroutine(displayCoroutine);

            displayCoroutine = DisplayTextWithVoice(dialog.audioClip, dialog.displayMessage);
            StartCoroutine(displayCoroutine);
        }
        else {
            displayCoroutine = DisplayTextWithVoice(dialog.audioClip, dialog.displayMessage);
            StartCoroutine(displayCoroutine);
        }
    }

    //Call Pause button
    public void OnPlayPause() {

        // Once a sentence is finished, the button no longer resumes play; it only ends the dialog
        // at the end of the list.
        if (isSentenceCompleted == false) {
            if (isPaused) // PLayStill
            {
                isPaused = false;
                roboVoice.Play();

                // If nothing has played yet, resuming starts the current dialog.
                if (displayCoroutine == null) {
                    OnCurrentDialog(); // If start at paused, then need to start the dialog
                }

            }
            else {
                isPaused = true;
                roboVoice.Pause();
            }
        }
        else {
            if (NarrationManager.Instance.isDialogEnded()) {
                OnDialogEnd();
            }
        }
    }

    #endregion

    private void OnPlayBtnUIChange(int toggleIndex) {      
        if (playUIButton != null) {
            playUIButton.OnChangeToggle(toggleIndex);
        }
    }

    #region API CONTROLLERS

    /// <summary>
    /// Set On-Off the buttons on playground
    /// </summary>
    /// <param name="isVisible">If true will available and mouse Interaction available or vise versa</param>
    public void SetButtonUIVisible(bool isVisible) {
        buttonsUI.SetActive(isVisible);
    }

    public void SetDisplayUIVisible(bool isVisible) {
        displayUI.SetActive(isVisible);
    }

    /// <summary>
    /// By default false,  If true the next dialog will be invoked at the end
    /// </summary>
    /// <param name="isPlayable"></param>
    public void SetContinuousePlayable(bool isPlayable) {
        isContinuousPlayable = isPlayable;
    }

    public void ContinueNextDialogPlayable() {
        // Force the playable to true
        isContinuousPlayable = true;
        OnNextDialog();
    }


    /// <summary>
    /// Check the robo completed saying current dialogue.
    /// </summary>
    /// <returns>True - Robo saying is done</returns>
    public bool isRoboCompleteTheAudio() {
        return isSentenceCompleted;
    }

    public bool isNarrationDialogEnd() {
        return isDialogEnd;
    }
        
    #endregion

    #region API  - ROBO TARGET OBJECT
    /// <summary>
    /// Get the Target object where the robo can interact.
    /// </summary>
    /// <returns></returns>
    public Transform GetTargetObject() {
        return targetObject.transform;
    }
    #endregion

    #region API  LANGUAGE SELCTOR
    /// <summary>
    /// Select subtitle language
    /// </summary>
    /// <param name="_languageId">0 - English, 1 - Chineses(Sample), Confc........</param>
    public void SubTitleLanguageSelector(int _languageId) {

        // The choice is only stored here; nothing in this class reads it.
        languageId = _languageId;        
        isLanguageSelectionChanged = true;
    }    
    #endregion

    public void LaserOn() {
        laser.SetActive(true);
        isLaserOn = true;
    }

    public void LaserOff() {
        laser.SetActive(false);
        isLaserOn = false;
    }
}
