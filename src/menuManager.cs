/*
 * Drives the title menu. A boot coroutine shows the logo with fades and then enables input. W and
 * S move a highlight over three entries, and Space runs the chosen one. Each entry goes through
 * one coroutine that stops the music and fades to black, then resets or reads PlayerPrefs before
 * loading a scene or quitting. The continue entry is drawn opaque, and is accepted, only when the
 * save file key exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class menuManager : MonoBehaviour
{
    public bool debug_skipLineUp;

    public AudioSource speaker_music;

    public GameObject logo;
    public transition tranScript;
    public int navIndex;

    public bool hasSaveFile;
    public GameObject[] navigators;
    public bool navigationallowed;
    public AudioSource speaker_select;
    public AudioSource speaker_move;
    public TMP_Text text_continue;
    public Color32 color_opaque;
    public Color32 color_transparent;

    void Start()
    {
        print(PlayerPrefs.HasKey("save file"));
        Cursor.lockState = CursorLockMode.Locked;
        StartCoroutine(BootUp());
        // Shows the highlight for the starting navIndex before input is allowed.
        Move();
        if(PlayerPrefs.HasKey("save file"))
        {
            text_continue.color = color_opaque;
        }
        else
        {
            text_continue.color = color_transparent;
        }
       
    }
    void Update()
    {
        if(navigationallowed)
        {
            Navigation();
        }
        
    }

    void Navigation()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            // navIndex stays within 0..2, and pressing past either end plays no sound.
            if(navIndex != 0)
            {
                navIndex--;
                speaker_move.Play();
                Move();
            }

            
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            if (navIndex != 2)
            {
                navIndex++;
                speaker_move.Play();
                Move();
            }

            
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Select();
        }
    }

    void Select()
    {
        switch(navIndex)
        {
            case 0:
                speaker_select.Play();
                StartCoroutine(main("start game"));
                break;
            case 1:
                speaker_select.Play();
                // The select sound plays even without a save, but nothing else happens.
                if(PlayerPrefs.HasKey("save file"))
                {
                    StartCoroutine(main("continue"));
                }
                
                break;
            case 2:
                speaker_select.Play();
                StartCoroutine(main("exit"));
                break;
        }
    }

    void Move()
    {
        // Only navigators[navIndex] stays active, so the array needs at least three entries for
        // the bounds used in Navigation.
        foreach(GameObject g in navigators)
        {
            g.SetActive(false);
        }
        navigators[navIndex].SetActive(true);
    }

    /// <summary>
    /// About ten seconds pass before input is accepted: 1 s, logo fade-in at speed 0.2, 3 s, fade
    /// to black, 5 s, logo off, 1 s.
    /// </summary>
    IEnumerator BootUp()
    {
        yield return new WaitForSeconds(1f);
        speaker_music.Play();
        logo.SetActive(true);
        tranScript.transitionSpeed = 0.2f;
        tranScript.FadeToOpaque();
        yield return new WaitForSeconds(3f);
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(5f);
        logo.SetActive(false);
        yield return new WaitForSeconds(1f);
        navigationallowed = true;
        tranScript.FadeToOpaque();
    }

    IEnumerator main(string task)
    {
        // Input is disabled first so that a second press cannot start another transition.
        navigationallowed = false;
        speaker_music.Stop();
        foreach (GameObject g in navigators)
        {
            g.SetActive(false);
        }
        tranScript.transitionSpeed = 1f;
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(1f);
        switch (task)
        {
            case "start game":
                yield return new WaitForSeconds(1f);
                // A new game resets the day, the death flag and the sensitivity, and deletes the
                // save, so continue becomes unavailable.
                PlayerPrefs.SetInt("first time", 1);
                PlayerPrefs.SetInt("active day", 0);
                PlayerPrefs.SetInt("died", 0);
                PlayerPrefs.SetFloat("sensitivity", 200);
                PlayerPrefs.DeleteKey("save file");
                if(debug_skipLineUp)
                {
                    SceneManager.LoadScene("main");
                }
                else
                {
                    SceneManager.LoadScene("lineup");
                }

                break;
            case "continue":
                yield return new WaitForSeconds(1f);
                PlayerPrefs.SetInt("died", 0);
                PlayerPrefs.SetInt("first time", 0);
                SceneManager.LoadScene("main");
                // LoadScene completes on the next frame, so the saved day is still copied into
                // active day before the main scene starts.
                PlayerPrefs.SetInt("active day", PlayerPrefs.GetInt("save file"));
                break;
            case "exit":
                yield return new WaitForSeconds(1f);
                Application.Quit();
                break;
        }
        

    }
}
