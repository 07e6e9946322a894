/*
 * Keeps one on-screen log that persists across scene loads. It appends text to a UI Text and can
 * move its canvas in front of a player and assign the camera that renders it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugLogger : MonoBehaviour
{
    public static DebugLogger instance;

    public Text debugText;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Log(string val)
    {
        // The append runs on a coroutine, so this GameObject must be active; entries are joined
        // with no separator.
        StartCoroutine(UpdateLog(val));
    }

    IEnumerator UpdateLog(string val)
    {
        debugText.text += val;
        yield return null;
    }

    public void UpdateDebugCamera(Camera camera, Transform player)
    {
        Vector3 debugPos = player.position;
        // Places the canvas 3.2 units along world z from the player, keeping the player's x and y.
        debugPos.z = player.position.z + 3.2f;
        transform.position = debugPos;
        GetComponent<Canvas>().worldCamera = camera;
    }

    public void Clear()
    {
        debugText.text = "";
    }
}
