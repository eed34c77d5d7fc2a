/*
 * Fades an AudioSource between minVol and the source's starting volume over duration seconds.
 * FadeIn and FadeOut reset the timer and switch direction, and Update applies the lerp each frame.
 */
using UnityEngine;

public class speakerControls : MonoBehaviour
{
    public AudioSource source;
    public bool muteOnStart;
    public float maxVol;
    public float minVol;
    public float duration;
    float elapsed;

    bool fadingOut;
    bool fadingIn;

    // Start is called before the first frame update
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        // The source's volume at start replaces the inspector value of maxVol.
        maxVol = source.volume;

        if (muteOnStart)
        {
            source.volume = 0f;
        }
           
    }

    public void FadeIn()
    {
        elapsed = 0f;
        fadingOut = false;
        fadingIn = true;
    }

    public void FadeOut()
    {
        elapsed = 0f;
        fadingIn = false;
        fadingOut = true;
    }
        

    // Update is called once per frame
    void Update()
    {

        if(fadingIn)
        {
            elapsed += Time.deltaTime;
            // Mathf.Lerp clamps t, so with a duration of 2 the volume is halfway at 1 s and holds
            // the end value after 2 s.
            float t = elapsed / duration;
            source.volume = Mathf.Lerp(minVol, maxVol, t);
        }

        if (fadingOut)
        {
            elapsed += Time.deltaTime;
            float t = elapsed / duration;
            source.volume = Mathf.Lerp(maxVol, minVol, t);
        }
    }
}
