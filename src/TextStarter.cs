/*
 * Lets the player open a stretch of dialogue by pressing F inside this object's trigger. It points
 * TextImporter at line..endline, stores its own instance ID there and flags the player as reading.
 * TextImporter later sets readed to 1, which hides ShowFprime[1] and, for a skill dealer, grants
 * waterSpellMax 2. Instance is whichever TextStarter is found first, and other scripts use its
 * ShowFprime[0] as a shared F prompt.
 */
using UnityEngine;

public class TextStarter : MonoBehaviour
{
    private static TextStarter instance;
    [SerializeField] int line;
    [SerializeField] int endline;
    public int readed;
    [SerializeField] bool skillDealer;
    private bool skillDealded, isInZone;
    [SerializeField] bool usingFprime;
    [SerializeField] public GameObject[] ShowFprime;
    [SerializeField] private bool showF = true;

    public static TextStarter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<TextStarter>();
            }
            return instance;
        }
    }

    void Start()
    {
        if (usingFprime)
        {
            ShowFprime[0].SetActive(false);
        }
    }

    void Update()
    {
        // readed stays 1 afterwards, so skillDealded limits the waterSpellMax grant to a single
        // time.
        if (skillDealer && readed == 1 && !skillDealded)
        {
            skillDealded = true;
            PlayerControls.Instance.waterSpellMax = 2;
        }

        if (usingFprime)
        {
            if (readed == 1)
            {
                ShowFprime[1].SetActive(false);
            }
            else
            {
                ShowFprime[1].SetActive(true);
            }
        }

        if (isInZone)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                Input.ResetInputAxes();
                ShowFprime[0].SetActive(false);
                isInZone = false;
                PlayerControls.Instance.isReading = true;
                TextImporter.Instance.currentLine = line;
                TextImporter.Instance.endLine = endline;
                TextImporter.Instance.repeat = false;
                TextImporter.Instance.showF = showF;
                TextImporter.Instance.Enable();
                // TextImporter compares this ID against objects tagged stele to decide which one
                // to mark read.
                TextImporter.Instance.textStarterId = gameObject.GetInstanceID();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // An already-read starter still sets isInZone, so F can reopen its text, just without
            // the prompt.
            if (readed != 1)
            {
                ShowFprime[0].SetActive(true);
            }
            else
            {
                ShowFprime[0].SetActive(false);
            }

            isInZone = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            isInZone = false;
            ShowFprime[0].SetActive(false);
        }
    }
}
