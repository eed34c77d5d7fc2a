/*
 * Shows the contents of a disk handed over by diskIntake. A non-blank disk opens the table window
 * at its first image, with the page number after the branch's header. A blank disk that isn't yet
 * wiped opens the blank-disk window. Nav steps between pages 0 to 2. ClearWindow hides both
 * windows and marks a blank disk as wiped, so ReadDisk won't show it again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class diskReader : MonoBehaviour
{
    public int navIndex;
    public diskBranch activeBranch;
    public GameObject parent_table;
    public GameObject parent_blankDisk;
    public Texture[] images;
    public RawImage activeImage;
    public TMP_Text ui_header;
    
    void Start()
    {
        ClearWindow();
    }
    
    public void ReadDisk()
    {
        if (!activeBranch.isBlank)
        {
            // Parent the computer's disk window
            navIndex = 0;
            ui_header.text = activeBranch.header;
            // Nav can reach index 2, so a branch needs at least three images.
            images = activeBranch.images;
            activeImage.texture = images[navIndex];
            // This overwrites the previous line's header with the page number appended; index 0
            // shows the header followed by 1.
            ui_header.text = activeBranch.header + (1 + navIndex).ToString();
            parent_table.SetActive(true);
        }
        // Parent the computer's blank disk window
        if (activeBranch.isBlank && !activeBranch.wiped)
        {
            parent_blankDisk.SetActive(true);
        }
    }

    public void Nav(string dir)
    {
        switch (dir)
        {
            case "up":
                // Index 2 is the upper cap, so the third image is the last reachable.
                if (navIndex == 2)
                {
                    break;
                }
                navIndex += 1;
                break;
            case "down":
                // Stop the index from going below 0
                if (navIndex == 0)
                {
                    break;
                }
                navIndex -= 1;
                break;
        }
        // Any other dir string leaves the index unchanged and just redraws the current page.
        activeImage.texture = images[navIndex];
        ui_header.text = activeBranch.header + (1 + navIndex).ToString();
    }

    public void ClearWindow()
    {
        parent_table.SetActive(false);
        parent_blankDisk.SetActive(false);
        if (activeBranch != null)
        {
            if (activeBranch.isBlank == true)
            {
                // Setting wiped stops later ReadDisk calls from opening the blank window for this
                // disk.
                activeBranch.wiped = true;
                GameObject.Find("disk_blank").GetComponent<itemBranch>().originalScale = new Vector3(1, 1, 1);
            }
        }
    }
}
