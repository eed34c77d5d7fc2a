/*
 * Sets up the scene for the day stored in PlayerPrefs under "active day". ChangeLevel applies a
 * configuration for each day from 0 to 4. It sets which equipment is present, which interaction
 * permissions in globalVariables are on, and which lifeform, sounds and threat level apply. It
 * also places the player in the sleep position and chooses the dream sequence. On days 1 and 2, a
 * set "died" flag picks a different dream and is then cleared, so it affects only one load. Days 1
 * to 3 write the day to the "save file" key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dayManager : MonoBehaviour
{
    public detonatorHost detonator;
    public GameObject controlpanel_desk;
    public computerLightSetup setup;
    public GameObject blankDiskObj;
    public blankDiskManager blankDisk;
    public equipmentManager equipment;
    public lifeformData data;
    public dreamHost dream;
    public sleepManager sleep;
    public blockoutManager blockout;
    public MouseLook mouse;
    public transition tranScript;
    public globalVariables gl;
    public footstep footsteps;
    public trainController trainManager;
    public int activeDay;
    public GameObject[] day0_disableArray;
    // Start is called before the first frame update
    void Start()
    {
        activeDay = PlayerPrefs.GetInt("active day");
        ChangeLevel(activeDay);
    }
    private void ChangeLevel(int day)
    {
        switch (day)
        {
            case 0:
                blockout.Exterior(true);
                blockout.Interior(false);
                // Looking around is turned off while day 0 is set up and turned back on after the
                // train movement starts below.
                mouse.playerCanLookAround = false;
                equipment.SurfaceAnalyzer(false);
                equipment.Welder(false);
                controlpanel_desk.SetActive(false);
                blankDisk.readyToFire = false;
                // Of the interaction flags, day 0 turns on only the computer.
                gl.interactionAllowed_computer = true;
                gl.interactionAllowed_analyzer = false;
                gl.interactionAllowed_carrierLever = false;
                gl.interactionAllowed_casingRack = false;
                gl.interactionAllowed_ejectDisk = false;
                gl.interactionAllowed_injector = false;
                gl.interactionAllowed_instrument = false;
                gl.interactionAllowed_welder = false;
                footsteps.footstepsEnabled = false;
                for (int i = 0; i < day0_disableArray.Length; i++)
                {
                    day0_disableArray[i].SetActive(false);
                }
                trainManager.TrainMovement_Day0();
                mouse.playerCanLookAround = true;
                StartCoroutine(FadeAfterDelay(3f, "Opaque"));
                break;
            case 1:
                data.SelectLifeform(true, false);
                data.sound = data.sound_day1;
                data.sound_struggle = data.soundstruggle_day1;
                data.threatLevel = "1";
                blankDisk.readyToFire = false;
                equipment.SurfaceAnalyzer(false);
                equipment.Welder(false);
                footsteps.footstepsEnabled = false;
                blockout.Exterior(false);
                // death.OnDeath sets "died". After a death the day 3 dream plays instead, and the
                // flag is reset so the next load takes the normal branch.
                if (PlayerPrefs.GetInt("died") == 0)
                {
                    sleep.SetSleepPosition();
                    dream.Dream_Day0();
                }
                else
                {
                    sleep.SetSleepPosition();
                    dream.Dream_Day3();
                    PlayerPrefs.SetInt("died", 0);
                }
                // Day 1 is the only day that turns on every interaction flag.
                gl.interactionAllowed_computer = true;
                gl.interactionAllowed_analyzer = true;
                gl.interactionAllowed_carrierLever = true;
                gl.interactionAllowed_casingRack = true;
                gl.interactionAllowed_ejectDisk = true;
                gl.interactionAllowed_injector = true;
                gl.interactionAllowed_instrument = true;
                gl.interactionAllowed_welder = true;
                // The save holds only the day number. Days 0 and 4 do not call SaveGame, so the
                // key keeps its earlier value on those days.
                SaveGame();
                break;
            case 2:
                data.SelectLifeform(false, false);
                data.sound = data.sound_day2;
                data.sound_struggle = data.soundstruggle_day2;
                data.threatLevel = "3";
                // On day 2 the detonator object is destroyed here, whereas day 3 shows the same
                // object through SpawnDetonator.
                detonator.HideMarkedCasing();
                blankDiskObj.SetActive(true);
                blankDisk.readyToFire = true;
                equipment.SurfaceAnalyzer(false);
                equipment.Welder(false);
                // Days 2 to 4 set pickupAllowed to false, and days 0 and 1 leave it as it was.
                gl.pickupAllowed = false;
                gl.interactionAllowed_computer = false;
                gl.interactionAllowed_analyzer = false;
                gl.interactionAllowed_carrierLever = false;
                gl.interactionAllowed_casingRack = false;
                gl.interactionAllowed_ejectDisk = false;
                gl.interactionAllowed_injector = false;
                gl.interactionAllowed_instrument = false;
                gl.interactionAllowed_welder = false;
                blockout.Exterior(false);
                if (PlayerPrefs.GetInt("died") == 0)
                {
                    sleep.SetSleepPosition();
                    dream.Dream_Day1();
                }
                else
                {
                    sleep.SetSleepPosition();
                    dream.Dream_Day3();
                    PlayerPrefs.SetInt("died", 0);
                    // After a death on day 2 the surface analyzer is enabled, unlike the normal
                    // day 2 path.
                    equipment.SurfaceAnalyzer(true);
                }
                SaveGame();
                break;
            case 3:
                data.SelectLifeform(false, true);
                data.sound = data.sound_day3;
                data.sound_struggle = data.soundstruggle_day3;
                data.threatLevel = "5";
                // This writes the depth at data.activeIndex and runs after SelectLifeform, so it
                // uses the index as that call left it.
                data.depth[data.activeIndex] = "-5409m";
                detonator.SpawnDetonator();
                blankDisk.readyToFire = false;
                equipment.SurfaceAnalyzer(true);
                equipment.Welder(true);
                gl.pickupAllowed = false;
                gl.interactionAllowed_computer = false;
                gl.interactionAllowed_analyzer = false;
                gl.interactionAllowed_carrierLever = false;
                gl.interactionAllowed_casingRack = false;
                gl.interactionAllowed_ejectDisk = false;
                gl.interactionAllowed_injector = false;
                gl.interactionAllowed_instrument = false;
                gl.interactionAllowed_welder = false;
                blockout.Exterior(false);
                sleep.SetSleepPosition();
                dream.Dream_Day3();
                SaveGame();
                break;
            case 4:
                equipment.SurfaceAnalyzer(true);
                equipment.Welder(true);
                gl.pickupAllowed = false;
                gl.interactionAllowed_computer = true;
                gl.interactionAllowed_analyzer = false;
                gl.interactionAllowed_carrierLever = false;
                gl.interactionAllowed_casingRack = false;
                gl.interactionAllowed_ejectDisk = false;
                gl.interactionAllowed_injector = false;
                gl.interactionAllowed_instrument = false;
                gl.interactionAllowed_welder = false;
                blockout.Exterior(false);
                // Day 4 plays the dream before setting the sleep position, the opposite order from
                // the other days.
                dream.Dream_Day3();
                sleep.SetSleepPosition();
                // Turns off settings access through the dream host's opt reference for day 4.
                dream.opt.settingsAllowed = false;
                break;
        }
    }
    public void SaveGame()
    {
        PlayerPrefs.SetInt("save file", activeDay);
    }
    private IEnumerator FadeAfterDelay(float t, string type)
    {
        yield return new WaitForSeconds(t);
        // Only "Opaque" is handled; any other type waits and then does nothing.
        switch (type)
        {
            case "Opaque":
                tranScript.FadeToOpaque();
                break;
        }
    }
}
