/*
 * Fades the ambient audio in or out by area. Each method picks the interior or exterior array by
 * name and calls the matching fade on the speakerControls of every source in it.
 */
using UnityEngine;

public class ambienceManager : MonoBehaviour
{
    public AudioSource[] ambience_exterior;
    public AudioSource[] ambience_interior;

    /// <summary>
    /// area is "interior" or "exterior"; other values do nothing. Each source needs a speakerControls
    /// on its own object.
    /// </summary>
    public void FadeIn(string area)
    {
        switch (area)
        {
            case "interior":
                foreach (AudioSource speaker in ambience_interior)
                {
                    speaker.GetComponent<speakerControls>().FadeIn();
                }
                break;

            case "exterior":

                foreach(AudioSource speaker in ambience_exterior)
                {
                    speaker.GetComponent<speakerControls>().FadeIn();
                }
                break;
        }
    }

    /// <summary>
    /// Same lookup as FadeIn, but it calls FadeOut. Fading one area never touches the other, so
    /// callers pair the calls themselves, as the airlock sequence does with FadeOut("exterior") and
    /// FadeIn("interior").
    /// </summary>
    public void FadeOut(string area)
    {
        switch (area)
        {
            case "interior":
                foreach (AudioSource speaker in ambience_interior)
                {
                    speaker.GetComponent<speakerControls>().FadeOut();
                }
                break;

            case "exterior":

                foreach (AudioSource speaker in ambience_exterior)
                {
                    speaker.GetComponent<speakerControls>().FadeOut();
                }
                break;
        }
    }
}
