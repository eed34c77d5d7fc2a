using UnityEngine;
using UnityEngine.SceneManagement;

// This script just locks the game's framerate if 'lockFramerate" = true

public class framerateLocker : MonoBehaviour
{
    public bool lockFramerate;
    
    void Start()
    {
        if (lockFramerate)
        {
            LockFramerate();
        }
    }
    
    void LockFramerate()
    {
        // vSyncCount must be 0, or Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
}
