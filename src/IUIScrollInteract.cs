/*
 * Base MonoBehaviour requiring subclasses to handle click, enter and exit.
 */
using UnityEngine;

public abstract class IUIScrollInteract : MonoBehaviour
{
    public abstract void OnClicked();
    public abstract void OnEnter();
    public abstract void OnExit();
}
