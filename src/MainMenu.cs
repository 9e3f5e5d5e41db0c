/*
 * Runs a four-entry main menu each frame until Loading reports a load in progress. Arrow keys move
 * the selection, F confirms it, and the chosen action starts a scene load or quits. Each frame
 * also pushes the selection to TextImporter as its only visible line, syncs sound volumes to
 * Music.sfxVolume, and animates sliding side images and hero animators.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    float animdelay = 5;
    [SerializeField] public Image[] selectedImg;
    [SerializeField] public GameObject[] runningHero;
    [SerializeField] public Image[] left2Side;
    bool canReturn = false;
    [SerializeField] public Image leftMid;
    bool canReturnMid = false;
    [SerializeField] public Image[] Right2Side;
    bool canRightReturn = false;
    [SerializeField] public Image RightMid;
    bool canReturnRightMid = false;
    int selected = 0;
    [SerializeField] private AudioSource[] MenuSound;

    void Start()
    {
    }

    void Update()
    {
        if (!Loading.Instance.isLoading)
        {
            Menu();
        }
    }

    void Menu()
    {
        Time.timeScale = 1f;
        // Start and end line both equal the selection, so TextImporter shows just the line whose
        // index matches the highlighted entry.
        TextImporter.Instance.currentLine = selected;
        TextImporter.Instance.endLine = selected;
        TextImporter.Instance.repeat = false;
        TextImporter.Instance.showF = true;
        TextImporter.Instance.Enable();

        // MenuSound needs at least two entries: entry 0 plays on navigation and entry 1 on
        // confirm.
        MenuSound[0].volume = Music.instance.sfxVolume;
        MenuSound[1].volume = Music.instance.sfxVolume;

        foreach (Image sImg in selectedImg)
        {
            // Only the image at the selected index is shown; all others are hidden.
            if (System.Array.IndexOf(selectedImg, sImg) == selected)
            {
                sImg.enabled = true;
            }
            else
            {
                sImg.enabled = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MenuSound[0].Play();
            // The selection wraps: right from 3 goes to 0, and left from 0 goes to 3.
            if (selected < 3)
                selected++;
            else
                selected = 0;
        }

        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MenuSound[0].Play();
            if (selected > 0)
                selected--;
            else
                selected = 3;
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            MenuSound[1].Play();
            switch (selected)
            {
                case 0:
                    NewGame();
                    break;
                case 1:
                    Continue();
                    break;
                case 2:
                    Options();
                    break;
                case 3:
                    Quit();
                    break;
            }
        }

        // animdelay counts down from 5. On the frame it reaches zero, each hero animator gets
        // speed 1 or 2 at random, because Random.Range with ints excludes the upper bound, and
        // then the timer resets.
        animdelay -= Time.deltaTime;
        foreach (GameObject hero in runningHero)
        {
            if (animdelay <= 0)
            {
                var rndInt = Random.Range(0, 2);
                if (rndInt == 0)
                {
                    hero.GetComponent<Animator>().speed = 2;
                }
                else
                {
                    hero.GetComponent<Animator>().speed = 1;
                }
            }
        }
        if (animdelay <= 0)
            animdelay = 5;
        // Each left2Side image moves right 0.08 per frame until x is no longer below -13, then
        // moves left until it passes -18, then turns right again. canReturn is one flag for all of
        // them, so whichever image turns first sets the direction for the rest that frame.
        foreach (Image item in left2Side)
        {

            var x = item.transform.position.x;
            if (x < -13 && !canReturn)
            {
                item.transform.position = new Vector3(x += 0.08f, item.transform.position.y, item.transform.position.z);
            }
            else
            {
                canReturn = true;
                item.transform.position = new Vector3(x -= 0.08f, item.transform.position.y, item.transform.position.z);
                if (x < -18)
                {
                    canReturn = false;
                }
            }


        }
        var x1 = leftMid.transform.position.x;

        // leftMid does the same back-and-forth with its own flag, turning at -12.5 and -18 and
        // moving 0.05 per frame.
        if (x1 < -12.5f && !canReturnMid)
        {
            leftMid.transform.position = new Vector3(x1 += 0.05f, leftMid.transform.position.y, leftMid.transform.position.z);
        }
        else
        {
            canReturnMid = true;
            leftMid.transform.position = new Vector3(x1 -= 0.05f, leftMid.transform.position.y, leftMid.transform.position.z);
            if (x1 < -18)
            {
                canReturnMid = false;
            }
        }

        // Right2Side and RightMid mirror the left side: they move left until x drops to 13 or
        // 12.5, then right until it passes 18.
        foreach (Image itemR in Right2Side)
        {

            var x = itemR.transform.position.x;
            if (x > 13 && !canRightReturn)
            {
                itemR.transform.position = new Vector3(x -= 0.08f, itemR.transform.position.y, itemR.transform.position.z);
            }
            else
            {
                canRightReturn = true;
                itemR.transform.position = new Vector3(x += 0.08f, itemR.transform.position.y, itemR.transform.position.z);
                if (x > 18)
                {
                    canRightReturn = false;
                }
            }
        }

        var x2 = RightMid.transform.position.x;

        if (x2 > 12.5f && !canReturnRightMid)
        {
            RightMid.transform.position = new Vector3(x2 -= 0.05f, RightMid.transform.position.y, RightMid.transform.position.z);
        }
        else
        {
            canReturnRightMid = true;
            RightMid.transform.position = new Vector3(x2 += 0.05f, RightMid.transform.position.y, RightMid.transform.position.z);
            if (x2 > 18)
            {
                canReturnRightMid = false;
            }
        }


    }
    void NewGame()
    {
        // All three loads set destroyMusic, so Loading removes the current Music object once the
        // bar passes halfway.
        Loading.Instance.destroyMusic = true;
        Loading.Instance.Load("GameIntro", 2.5f);
    }

    void Continue()
    {
        Loading.Instance.destroyMusic = true;
        // Without a saved "level" key, Continue falls back to GameIntro, the same scene NewGame
        // loads.
        Loading.Instance.Load(PlayerPrefs.GetString("level", "GameIntro"), 2.5f);
    }
    void Options()
    {
        Loading.Instance.destroyMusic = true;
        Loading.Instance.Load("Options", 2.5f);
    }

    void Quit()
    {
        Application.Quit();
    }

}
