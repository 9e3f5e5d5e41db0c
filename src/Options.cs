/*
 * Drives a keyboard options screen with four entries. Right and Left cycle the highlighted entry,
 * and F toggles edit mode. While editing, the first two entries change music and sound-effect
 * volume. The two fill images hold the volumes and are copied into the Music singleton every
 * frame. Confirming the fourth entry saves them through SaveNLoad and loads MainMenu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    private static Options instance;
    [SerializeField] public Image[] selectedImg, audioFill;
    [SerializeField] public Text[] audioText;
    private int selected;
    private bool editing;
    [SerializeField]private AudioSource[] OptionSound;

    public static Options Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<Options>();
            }
            return instance;
        }
    }

    void Start()
    {
        // Settings are loaded before the sliders are filled, so the bars and labels start from the
        // saved volumes.
        SaveNLoad.LoadSettings();

        audioFill[0].fillAmount = Music.instance.music.volume;
        audioText[0].text = ((int)(audioFill[0].fillAmount * 100)).ToString();

        audioFill[1].fillAmount = Music.instance.sfxVolume;
        audioText[1].text = ((int)(audioFill[1].fillAmount * 100)).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        Option();
    }

    void Option()
    {
        // Time.timeScale persists across scene loads, so this undoes the 0 that PauseMenu sets
        // while its menu is open.
        Time.timeScale = 1;

        TextImporter.Instance.currentLine = selected+5;
        TextImporter.Instance.endLine  = selected+5;
        TextImporter.Instance.repeat = false;
        TextImporter.Instance.showF = true;
        TextImporter.Instance.Enable();

        OptionSound[0].volume = Music.instance.sfxVolume;
        OptionSound[1].volume = Music.instance.sfxVolume;

        if(Music.instance.music != null)
        {
            Music.instance.music.volume = audioFill[0].fillAmount;
            Music.instance.sfxVolume = audioFill[1].fillAmount;
        }
        foreach(Image image in selectedImg) {

            // IndexOf gives each image's position in the array, so only the image at index
            // selected stays visible.
            if (Array.IndexOf(selectedImg, image) == selected)
            {
                image.enabled = true;
            }
            else
            {
                image.enabled = false;
            }
        }
        // Navigation is locked while editing so the same arrows can move a slider instead. Right
        // from 3 wraps to 0, and Left from 0 wraps to 3.
        if ((Input.GetKeyDown(KeyCode.RightArrow)) && !editing)
        {
            OptionSound[0].Play();
            if (selected < 3)
            {
                selected++;
            }
            else
            {
                selected = 0;
            }
        }else if ((Input.GetKeyDown(KeyCode.LeftArrow)) && !editing)
        {
            OptionSound[0].Play();
            if (selected > 0)
            {
                selected--;
            }
            else
            {
                selected = 3;
            }
        }

        // The first F greys the highlight and starts editing, and a second F restores white and
        // stops editing.
        if (Input.GetKeyDown(KeyCode.F) && !editing)
        {
            OptionSound[1].Play();
            editing = true;
            selectedImg[selected].color = Color.grey;
        }else if (Input.GetKeyDown(KeyCode.F) && editing)
        {
            editing = false;
            selectedImg[selected].color = Color.white;
        }

        if (editing && selected <= 1)
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                // GetKey is true every frame the key is held, so holding an arrow moves the volume
                // by 0.01 per frame. The label truncates, so a fill of 0.567 shows 56.
                audioFill[selected].fillAmount += 0.01f;
                audioText[selected].text = ((int)(audioFill[selected].fillAmount * 100)).ToString();
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                audioFill[selected].fillAmount -= 0.01f;
                audioText[selected].text = ((int)(audioFill[selected].fillAmount * 100)).ToString();
            }
        }
        if(editing && selected == 3)
        {
            // selected drops to 2 before loading, so this branch cannot run again on later frames
            // while editing is still true.
            selected = 2;

            Loading.Instance.destroyMusic = true;
            Loading.Instance.Load("MainMenu", 1.5f);


            SaveNLoad.SaveSettings();
        }
    }
}
