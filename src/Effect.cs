/*
 * Spawns the EffectManager effect at the given index, parented to this object.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public void PlayEffect(int index)
    {
        EffectManager.Instance.ShowEffect(transform, index);
    }
}
