using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Changes the scrollbar's normal colour while the laser is over the view, to show hover.
/// </summary>
public class ScrollViewController : IUIScrollInteract
{
    
    public ColorBlock viewColor;
    public Scrollbar scrollBar;
    
    private ColorBlock cb;

    // Behavior of the LaserBeam when UI is activated.  Currently there aren't 
    // any behaviors but this could be more elegant.  It's a hack to avoid
    // having the laser show when touchpad is used.
    private LaserPointer lp;
    public LaserPointer.LaserBeamBehavior laserBeamBehavior;

    void Start()
    {
        lp = FindObjectOfType<LaserPointer>();
        // Without a LaserPointer the method returns before Initialize, so cb is never filled and
        // OnEnter and OnExit write a default ColorBlock.
        if (!lp)
        {
            Debug.LogError("Debug UI requires use of a LaserPointer and will not function without it. Add one to your scene, or assign the UIHelpers prefab to the DebugUIBuilder in the inspector.");
            return;
        }
        lp.laserBeamBehavior = LaserPointer.LaserBeamBehavior.On;

        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // A copy of the scrollbar's colours; only normalColor is changed later, so the other
        // states keep their set-up values.
        cb = scrollBar.colors;
        yield return null;
    }

    public override void OnClicked()
    {
        Debug.Log("Clicked");
    }

    public override void OnEnter()
    {
        cb.normalColor = viewColor.highlightedColor;
        scrollBar.colors = cb;
    }

    public override void OnExit()
    {
        cb.normalColor = viewColor.normalColor;
        scrollBar.colors = cb;
    }    
}
