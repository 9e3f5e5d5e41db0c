/*
 * Runs the in-game pause menu and a stats readout. Each frame, Pause freezes time while the game
 * is paused, the player is reading or Loading is busy. While paused, Up/Down cycle five entries
 * and F runs Continue, Restart, Options, Menu or Quit. StatsValue then writes the player's values
 * into the Stats texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PauseMenu : MonoBehaviour
{
    private static PauseMenu instance;
    public bool gamePaused = false;
    public GameObject PausePanel;
    [SerializeField] public Image[] selectedImg;
    private int selected;
    private AudioSource PauseMenuSound;
    [SerializeField]private Text[] Stats;
    /// <summary>
    /// When false, Space no longer toggles the pause, but a menu that is already open stays open.
    /// </summary>
    [SerializeField] public bool canPause = true;

    public static PauseMenu Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<PauseMenu>();
            }
            return instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The navigation click is an AudioSource on the panel itself, so PausePanel must carry
        // one.
        PauseMenuSound = PausePanel.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Pause();
        StatsValue();
    }

    void Pause()
    {
        if (PlayerControls.Instance.gameObject != null)
        {
            // Reading text or loading also freezes time, but only a real pause shows the panel.
            if (gamePaused || PlayerControls.Instance.isReading || Loading.Instance.isLoading)
            {
                if (gamePaused) { PausePanel.SetActive(true); }
                Time.timeScale = 0f;
            }
            else
            {
                PausePanel.SetActive(false);
                Time.timeScale = 1f;
            }

        }

        // The flag changes after the timeScale block, so the panel shows or hides one frame after
        // Space is pressed.
        if (Input.GetKeyDown(KeyCode.Space) && !Loading.Instance.isLoading && canPause)
        {
            gamePaused = !gamePaused;
        }

        if (gamePaused)
        {
            foreach(Image image in selectedImg) {
                if(Array.IndexOf(selectedImg, image) == selected)
                {
                    image.enabled = true;
                }
                else
                {
                    image.enabled = false;
                }
            }
            // Entries wrap: Down from 4 goes to 0, and Up from 0 goes to 4.
            if (Input.GetKeyDown(KeyCode.DownArrow) && !Loading.Instance.isLoading)
            {
                PauseMenuSound.Play();
                if (selected < 4)
                {
                    selected++;
                }
                else
                {
                    selected = 0;
                }
            }else if(Input.GetKeyDown(KeyCode.UpArrow) && !Loading.Instance.isLoading)
            {
                PauseMenuSound.Play();
                if (selected > 0)
                {
                    selected--;
                }
                else
                {
                    selected = 4;
                }
            }
            if(gamePaused && (Input.GetKeyDown(KeyCode.F)) && !Loading.Instance.isLoading)
            {
                switch (selected)
                {
                    case 0:
                        Continue();
                        break;
                    case 1:
                        Restart();
                        break;
                    case 2:
                        Option();
                        break;
                    case 3:
                        Menu();
                        break;
                    case 4:
                        Quit();
                        break;

                }
            }
        }
    }
    void StatsValue()
    {
        // Math.Round rounds halves to even by default, so a health of 2.5 shows 2.
        Stats[0].text = "" + Math.Round(PlayerControls.Instance.pv);
        Stats[1].text = "" +Math.Round(PlayerControls.Instance.mana);
        Stats[2].text = "" + PlayerControls.Instance.degat;
        if (PlayerControls.Instance.key)
        {
            // Progress is readed*30 percent, plus 10 while the key is held. With the key and
            // readed 3 it is exactly 100 and shows Completed. With the key and readed 1.5 it shows
            // 55 %.
            if (PlayerControls.Instance.readed*30+10 == 100)
            {
                Stats[3].text = "Completed";
            }
            else
            {
                Stats[3].text = ""+(PlayerControls.Instance.readed * 30 + 10) + " %";
            }

            
        }
        else
        {
            Stats[3].text = "" + PlayerControls.Instance.readed * 30 + " %";
        }

        // Only water lists a bonus; fire, air, earth and any other value all show the neutral
        // text.
        switch (PlayerControls.Instance.ElementPassive)
        {
            case ElementType.eau:
                    Stats[4].text = "Eau : Regen x2";
                break;
            case ElementType.feu:
                    Stats[4].text = "Neutre : Pas de bonus";
                break;
            case ElementType.air:
                    Stats[4].text = "Neutre : Pas de bonus";
                break;
            case ElementType.terre:
                    Stats[4].text = "Neutre : Pas de bonus";
                break;
            default:
                    Stats[4].text = "Neutre : Pas de bonus";
                    break;

        }
    }
    private void Continue()
    {
        // Only the flag flips here; the next Pause call hides the panel and sets time back to 1.
        gamePaused = !gamePaused;

    }
    private void Restart()
    {
        // Restart is the only choice that sets destroyMusic to false before reloading the active
        // scene by name.
        Loading.Instance.destroyMusic = false;
        Loading.Instance.Load(SceneManager.GetActiveScene().name, 1.5f);

    }
    private void Option()
    {


        Loading.Instance.destroyMusic = true;
        Loading.Instance.Load("Options", 2.5f);
    }
    private void Menu()
    {


        Loading.Instance.destroyMusic = true;
        Loading.Instance.Load("MainMenu", 2.5f);
    }
    private void Quit()
    {
        // Application.Quit has no effect when running inside the Unity Editor.
        Application.Quit();
    }
}
