/*
 * Loads a narration script and serves its lines through a shared cursor. A JSON file in
 * StreamingAssets lists audio paths and messages, and the clips are loaded from Resources into
 * narrationDialogs. Moving by next, previous or name fires OnCallActivity, and so does
 * getCurrentDialog; SetCurDialogIndex moves the cursor without firing it. Reloading replaces the
 * list but keeps the cursor. On the web-request path the list stays empty until the request
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Random = UnityEngine.Random;


[System.Serializable]
public class Dialog
{
    public AudioClip audioClip;
    public string displayMessage;
}

[System.Serializable]
public class DialogData
{
    public string audioPath;
    public string displayMessage;
}

/// <summary>
/// Target of JsonUtility: the JSON root needs a Dialogs array of objects with audioPath and
/// displayMessage.
/// </summary>
public class NarrationData
{
    public DialogData[] Dialogs;
}

public class NarrationManager : MonoBehaviour
{
    private static NarrationManager _instance;


    public static NarrationManager Instance { get { return _instance; } }

    public Robo robo;


    public List<Dialog> narrationDialogs;

    [SerializeField] string narrationFilename;
    private int currentDialogIndex = 0;

    private int previousDialogIndex = 0;

    private int nextDialogIndex = 0;

    private bool isDialogEnd;

    [Header("Event For Activity")] public UnityEvent OnCallActivity;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else _instance = this;

        // Loads the file set in the inspector; any later setAndLoadNarrationData call replaces the
        // list.
        setAndLoadNarrationData(narrationFilename);
    }

    public Dialog getPreviousDialog()
    {
        // Example: at cursor 0 the index is -1, so null is returned, the cursor stays at 0 and no
        // event fires; at cursor 3 the cursor moves to 2, the end flag clears and the event fires.
        previousDialogIndex = currentDialogIndex - 1;
        if (previousDialogIndex < 0)
        {
            previousDialogIndex = 0;
            return null;
        }
        else
        {
            isDialogEnd = false;
            currentDialogIndex = previousDialogIndex;
            OnCallActivity.Invoke();
            return narrationDialogs[previousDialogIndex];
        }
    }

    /// <summary>
    /// Fires the event without moving the cursor, so listeners check the same line again.
    /// </summary>
    public Dialog getCurrentDialog()
    {
        OnCallActivity.Invoke();
        return narrationDialogs[currentDialogIndex];
    }

    /// <summary>
    /// Moves the cursor to the first clip with this name and invokes OnCallActivity. With no match
    /// the cursor stays, null is returned, and no event fires.
    /// </summary>
    public Dialog getDialogWithName(string audioname)
    {
        for (int i = 0; i < narrationDialogs.Count; i++)
        {
            if (narrationDialogs[i].audioClip.name.Equals(audioname))
            {
                currentDialogIndex = i;
                OnCallActivity.Invoke();
                return narrationDialogs[i];
            }
        }

        return null;
    }

    public string getCurrentAudioName()
    {
        Debug.Log(currentDialogIndex);
        // An empty list, such as one still loading, makes this indexer throw.
        return narrationDialogs[currentDialogIndex].audioClip.name;
    }


    public Dialog getNextDialog()
    {
        // Past the last line the end flag is set, the cursor stays and null is returned; with 5
        // lines and cursor 4, index 5 > 4 ends the script.
        nextDialogIndex = currentDialogIndex + 1;
        Debug.Log(nextDialogIndex + "count:" + narrationDialogs.Count);
        if (nextDialogIndex > (narrationDialogs.Count - 1))
        {
            Debug.Log("count:" + narrationDialogs.Count);
            isDialogEnd = true;
            nextDialogIndex = currentDialogIndex;
            return null;
        }
        else
        {
            currentDialogIndex = nextDialogIndex;
            OnCallActivity.Invoke();
            return narrationDialogs[nextDialogIndex];
        }
    }

    public bool isDialogEnded()
    {
        return isDialogEnd;
    }

    public void setAndLoadNarrationData(string _filename)
    {
        StartCoroutine(LoadNarrationData(_filename));
    }


    IEnumerator LoadNarrationData(string fileName)
    {
        narrationDialogs = new List<Dialog>();
        string filePath = Path.Combine(Application.streamingAssetsPath + "/", fileName);
        string dataAsJson;
        // A path with a URL scheme, as StreamingAssets has on Android, must be fetched with
        // UnityWebRequest; any other path is read from disk.
        if (filePath.Contains("://") || filePath.Contains(":///"))
        {
            UnityWebRequest www = UnityWebRequest.Get(filePath);
            yield return www.SendWebRequest();
            dataAsJson = www.downloadHandler.text;
            www.Dispose();
        }
        else dataAsJson = File.ReadAllText(filePath);
        NarrationData loadedData = JsonUtility.FromJson<NarrationData>(dataAsJson);
        StartCoroutine(LoadDialogs(loadedData));
    }

    IEnumerator LoadDialogs(NarrationData narrationData)
    {

        for (int i = 0; i < narrationData.Dialogs.Length; i++)
        {
            Dialog d = new Dialog();

            // audioPath is relative to a Resources folder; Resources.Load returns null when
            // nothing is found there, leaving the clip empty.
            d.audioClip = Resources.Load(narrationData.Dialogs[i].audioPath, typeof(AudioClip)) as AudioClip;

            d.displayMessage = narrationData.Dialogs[i].displayMessage;
            narrationDialogs.Add(d);
        }

        yield return null;
    }

    public void SetCurDialogIndex(int index)
    {
        // Sets the cursor with no range check and no event.
        currentDialogIndex = index;
    }
}
