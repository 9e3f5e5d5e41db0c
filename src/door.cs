/*
 * Level exit door. On entry, missing the key or readed not equal to 3 shows the text lines
 * currentLine2..endLine2. Having both opens the door and shows the shared F prompt. While open and
 * grounded, F plays the open animation. Once NextLevel has set canGo, F also loads nextLevel.
 * Leaving hides the text and prompt and closes the door.
 */
using UnityEngine;

public class door : MonoBehaviour
{
    private Animator anim;
    private bool open;
    [SerializeField] private string nextLevel;
    [SerializeField] private int currentLine, endLine, currentLine2, endLine2;
    private bool canGo;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Open();
    }

    void Open()
    {
        if (open && PlayerControls.Instance.OnGround && Input.GetKeyDown(KeyCode.F))
        {
            anim.SetTrigger("open");
        }
        // Both checks read the same F press, so once canGo is set, one press starts the animation
        // and the loading together.
        if (canGo && open && PlayerControls.Instance.OnGround && Input.GetKeyDown(KeyCode.F))
        {
            

            Loading.Instance.destroyMusic = true;
            Loading.Instance.Load(nextLevel, 1.5f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            if(!canGo)
            {
                // readed must equal 3 exactly, so a value of 2.5 keeps the door shut.
                if(!PlayerControls.Instance.key || PlayerControls.Instance.readed != 3)
                {
                    TextImporter.Instance.currentLine = currentLine2;
                    TextImporter.Instance.endLine = endLine2;
                    // Repeat mode stops TextImporter from marking a stele read at the last line,
                    // and showF false hides the F button.
                    TextImporter.Instance.repeat = true;
                    TextImporter.Instance.showF = false;
                    TextImporter.Instance.Enable();
                }
                else if (PlayerControls.Instance.key && PlayerControls.Instance.readed == 3)
                {
                    open = true;
                    TextStarter.Instance.ShowFprime[0].SetActive(true);
                }
            }
            else
            {
                // Once canGo is set, the key and reading checks are skipped.
                open = true;
                TextStarter.Instance.ShowFprime[0].SetActive(true);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (open) { open = false; }
            TextImporter.Instance.Disable();
            TextStarter.Instance.ShowFprime[0].SetActive(false);
        }
    }

    private void NextLevel()
    {
        canGo = true;
    }
}
