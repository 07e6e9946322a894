/*
 * Gives each subclass T its own static instance. Persistent ones keep the first copy across loads
 * and destroy later ones, while others let the newest Awake overwrite it.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
    public static T instance;
    public bool isPersistant;
    public virtual void Awake() {

        if (isPersistant) {

            if (instance == null) {
                instance = this as T;
            }
            else {
                Destroy(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }
        else {
            instance = this as T;
        }   
    }
}
