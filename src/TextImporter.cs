/*
 * Shows lines of a text asset in a dialogue box, one line per F press. Callers set currentLine,
 * endLine, repeat and showF, then call Enable. Update writes textLine[currentLine] every frame.
 * When the last line is on screen and repeat is false, it marks the stele whose instance ID
 * matches textStarterId as read. The F press after the last line closes the box and ends the
 * player's reading.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextImporter : MonoBehaviour {


	

	private static TextImporter instance;

	public GameObject textBox;

	public Text theText;



	public TextAsset textFile;

	public string[] textLine;



	public int startLine;

	public int currentLine;

    public int endLine;

    public bool canRead;

    public int textStarterId;

    public bool repeat;

    private TextStarter script;


    [SerializeField]private Image Fbutton;
    public bool showF = true;

    public static TextImporter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<TextImporter>();
            }
            return instance;
        }
    }
  

	// Use this for initialization

	void Start ()

	{

		Disable ();



        if (textFile != null)

        {
            // The text is split on '\n' only, so a file with CRLF line endings keeps a trailing
            // '\r' on each line.
            textLine = (textFile.text.Split('\n'));

        }

    }	



	// Update is called once per frame

	void Update () {
        if (!showF) {
            Fbutton.enabled = false;
        }
        else{
            Fbutton.enabled = true;
        }
        

        // This runs even while the box is hidden, so currentLine must always be a valid index into
        // textLine.
        theText.text = textLine [currentLine];

        // With no PauseMenu in the scene, this code neither advances lines nor marks steles.
        if(PauseMenu.Instance != null && !PauseMenu.Instance.gamePaused)
        {
            if (currentLine == endLine && !repeat)
            {
                
                GameObject[] allObjects = GameObject.FindGameObjectsWithTag("stele");
                foreach(GameObject go in allObjects)
                {
                    // This matches the ID that TextStarter stores when it opens the dialogue.
                    if(go.GetInstanceID() == textStarterId)
                    {
                        script = go.GetComponent<TextStarter>();
                        script.readed = 1;
                    }
                }
                
            }
            
            // canRead is false after Disable, so F does nothing until the next Enable.
            if (Input.GetKeyDown(KeyCode.F) && canRead)
            {
                if (currentLine < endLine)
                {
                    currentLine += 1;
                }
                else
                {
                    PlayerControls.Instance.isReading = false;
                    TextStarter.Instance.ShowFprime[0].SetActive(false);
                    Disable();
                }

            }
        }

        

    }



    public void Disable()

    {

        textBox.SetActive(false);
        canRead = false;
    }



    public void Enable()

    {

        textBox.SetActive(true);
        canRead = true;

    }

}
