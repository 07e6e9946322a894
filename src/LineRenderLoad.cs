/*
 * Draws a three-point line through the start, mid and end transforms, updated every frame, and
 * switches its material colour between a selected state and a normal state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineRenderLoad : MonoBehaviour
{
    public Transform startPoint;
    public Transform midPoint;
    public Transform endPoint;

    LineRenderer lineRenderer;

    // Start is called before the first frame update
    void Start()
    {
        // The LineRenderer needs at least three positions, because Update sets indices 0 to 2.
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lineRenderer.SetPosition(0, startPoint.position);
        lineRenderer.SetPosition(1, midPoint.position);
        lineRenderer.SetPosition(2, endPoint.position);
    }

    public void OnSelectColor()
    {
        // Green marks the selected state; OnNormalColor restores dark grey.
        GetComponent<LineRenderer>().material.SetColor("_Color", new Color32(92, 255, 72, 255));
    }

    public void OnNormalColor()
    {
        GetComponent<LineRenderer>().material.SetColor("_Color", new Color32(67, 67, 67, 255));
    }
}
