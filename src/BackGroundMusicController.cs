/*
 * Lowers the background music while the robot's voice source is playing and restores it
 * afterwards, checked every frame. The two flags make each volume change happen once per
 * transition instead of on every frame.
 */
using UnityEngine;

public class BackGroundMusicController : MonoBehaviour
{
    public AudioSource bgAudio;
    /// <summary>
    /// Starts true so the first frame of robot speech lowers the volume; after either method runs,
    /// the two flags always hold opposite values.
    /// </summary>
    private bool isIncreseVolume = true;
    private bool isDecreseVolume = false;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // With no robot instance the volume is left as it is.
        if (Robo.Instance != null)
        {
            if (Robo.Instance.roboVoice.isPlaying)
            {
                if (isIncreseVolume)
                {
                    DecreseVolume();

                }
            }
            else if(isDecreseVolume) {
                IncreaseVolume();
            }
           
        }
    }

    public void IncreaseVolume()
    {
        isIncreseVolume = true;
        isDecreseVolume = false;
        // 0.2 is the normal level and 0.01 the lowered level used during speech.
        bgAudio.volume = 0.2f;
    }

    public void DecreseVolume()
    {
        isIncreseVolume = false;
        isDecreseVolume = true;
        bgAudio.volume = 0.01f;
        
        
    }
}
