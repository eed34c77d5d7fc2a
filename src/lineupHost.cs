/*
 * Runs a scripted intro. A coroutine timeline types dialogue lines one character at a time, plays
 * stamp sounds between them, and then wakes the player by unblocking the view and enabling look.
 * StartTyping copies the line in act into activeDialogue and starts typing. Update then mirrors
 * the growing visibleDialogue into the UI text, and LateUpdate flags when the whole line is shown.
 * Given plays the closing lines and loads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class lineupHost : MonoBehaviour
{
    public options opt;
    public documentManager document;
    public RectTransform ui_pos;
    public MouseLook mouse;
    public GameObject viewblocker;
    public GameObject crosshair;

    public AudioSource speaker_ambience_low;
    public AudioSource speaker_ambience_high;
    public AudioSource speaker_standalone;
    public AudioSource speaker_boom;
    public AudioSource speaker_stamp;
    public AudioSource speaker_dialogueClick;

    public AudioClip sound_stampup;
    public AudioClip sound_stampdown;

    public float charDelay;

    public TMP_Text[] dialogueUI;
    public string act;
    public string dialogue1;
    public string dialogue2;
    public string dialogue3;
    public string dialogue4;
    public string dialogue5;
    public string dialogue6;
    public string dialogue7;
    public string visibleDialogue;
    public char[] dialogueArray;
    public bool reachedEnd;
    /// <summary>
    /// Makes LateUpdate set reachedEnd only once per line, and Set clears it again.
    /// </summary>
    bool fs1;
    /// <summary>
    /// Only ever assigned 0, so Update writes to dialogueUI[0].
    /// </summary>
    int index;
    public string activeDialogue;
    /// <summary>
    /// While true, Update overwrites the UI text every frame, so it is turned off whenever the text
    /// is cleared directly, or that clearing would be undone.
    /// </summary>
    bool checking = true;

    void Start()
    {
        mouse.playerCanLookAround = false;
        act = dialogue1;
        StartCoroutine(MainLoop());

        viewblocker.SetActive(true);
        crosshair.SetActive(false);

        speaker_ambience_low.Play();
    }

    public void StartTyping()
    {
        // Set must run first, or reachedEnd left over from the previous line would end the new
        // typing loop at once.
        Set();
        dialogueArray = act.ToCharArray();
        activeDialogue = act;
        StartCoroutine(typing());
    }

    void Set()
    {
        fs1 = false;
        index = 0;
        reachedEnd = false;
    }

    IEnumerator MainLoop()
    {
        // Each block types a line, waits, plays stamp down and then stamp up 0.6 s apart, and
        // clears the text before the next line.
        yield return new WaitForSeconds(2f);
        StartTyping();
        yield return new WaitForSeconds(2f);
        speaker_stamp.PlayOneShot(sound_stampdown);
        yield return new WaitForSeconds(0.6f);
        speaker_stamp.PlayOneShot(sound_stampup);
        visibleDialogue = "";
        yield return new WaitForSeconds(1f);

        act = dialogue2;
        StartTyping();
        yield return new WaitForSeconds(2f);
        speaker_stamp.PlayOneShot(sound_stampdown);
        yield return new WaitForSeconds(0.6f);
        speaker_stamp.PlayOneShot(sound_stampup);
        visibleDialogue = "";
        yield return new WaitForSeconds(1f);

        act = dialogue3;
        StartTyping();
        yield return new WaitForSeconds(2f);
        speaker_stamp.PlayOneShot(sound_stampdown);
        yield return new WaitForSeconds(0.6f);
        speaker_stamp.PlayOneShot(sound_stampup);
        visibleDialogue = "";
        yield return new WaitForSeconds(1f);

        act = dialogue4;
        StartTyping();
        yield return new WaitForSeconds(3f);

        dialogueUI[0].text = "";
        visibleDialogue = "";
        checking = false;

        WakeUp();

        // Text updates resume before dialogue5 types, and the document is allowed 1.5 seconds
        // after that line starts.
        yield return new WaitForSeconds(3f);
        checking = true;
        act = dialogue5;
        StartTyping();
        yield return new WaitForSeconds(1.5f);
        document.allowed = true;

    }

    void WakeUp()
    {
        opt.settingsAllowed = true;
        speaker_ambience_high.Play();
        speaker_boom.Play();
        // Moves the dialogue panel down to y -381 for the unblocked view.
        ui_pos.localPosition = new Vector3(0, -381, 0);
        viewblocker.SetActive(false);
        crosshair.SetActive(true);
        mouse.playerCanLookAround = true;
        speaker_ambience_high.Play();
    }

    public void Given()
    {
        StartCoroutine(FinalTransition());
    }

    IEnumerator FinalTransition()
    {
        yield return new WaitForSeconds(0.5f);
        visibleDialogue = "";
        yield return new WaitForSeconds(2f);
        act = dialogue6;
        StartTyping();
        yield return new WaitForSeconds(3f);
        visibleDialogue = "";
        yield return new WaitForSeconds(2f);
        act = dialogue7;
        StartTyping();

        yield return new WaitForSeconds(3.5f);
        speaker_stamp.PlayOneShot(sound_stampdown);
        yield return new WaitForSeconds(0.05f);
        speaker_ambience_low.Stop();
        speaker_ambience_high.Stop();

        yield return new WaitForSeconds(2f);
        speaker_stamp.PlayOneShot(sound_stampup);
        // The settings menu is closed and locked and the view is blocked one second before the
        // scene loads.
        opt.settingsAllowed = false;
        opt.viewing = false;
        checking = false;
        visibleDialogue = "";
        dialogueUI[0].text = "";
        viewblocker.SetActive(true);
        yield return new WaitForSeconds(1f);

        LoadScene();
    }

    void LoadScene()
    {
        SceneManager.LoadScene("main");
    }

    void Update()
    {
        if(checking)
        {
            dialogueUI[index].text = visibleDialogue;
        }
    }

    private void LateUpdate()
    {
        // The non-empty check keeps an empty line from ever counting as finished.
        if(visibleDialogue == activeDialogue && visibleDialogue != "" && !fs1)
        {
            reachedEnd = true;
            fs1 = true;
        }
    }

    /// <summary>
    /// Each pass of the for loop shows prefixes of length 0 through Length, waiting charDelay and
    /// clicking after each one. For "Hi" that gives "", "H" and "Hi", with three waits. Once the
    /// full line is shown, LateUpdate sets reachedEnd during the last wait, so the while loop stops
    /// after one pass.
    /// </summary>
    public IEnumerator typing()
    {
        bool looping = true;
        while(looping && !reachedEnd)
        {
            for (int i = 0; i != dialogueArray.Length + 1; i++)
            {
                visibleDialogue = activeDialogue.Substring(0, i);
                yield return new WaitForSeconds(charDelay);
                speaker_dialogueClick.Play();

            }
        }
        yield return null;
    }
}
