/*
 * Spawns combat text from the CombatText prefab under CbtCanvasTransform, colors it by kind and
 * sizes it by force. It then hands speed, direction and fadeTime to CombatText, which moves, fades
 * and destroys the text. Instance is found by scene search on first use and cached.
 */
using UnityEngine.UI;
using UnityEngine;

public class CombatTextManager : MonoBehaviour
{

    private static CombatTextManager instance;
    public static CombatTextManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<CombatTextManager>();
            return instance;
        }
    }

    public GameObject CombatText;
    public float speed;
    public Vector3 direction;
    public float fadeTime;
    public RectTransform CbtCanvasTransform;

    public void CreatText(Vector3 position, string text, int force, bool heal, bool player){
        GameObject sct = Instantiate (CombatText, position, Quaternion.identity);
        sct.transform.SetParent(CbtCanvasTransform);
        sct.GetComponent<Text>().text = text;

        // Heal is checked first, so healing text is green whatever the player flag says.
        if(heal)
        {
            sct.GetComponent<Text>().color = Color.green;
        }
        else if(player) 
        {
            sct.GetComponent<Text>().color = Color.white;
        }
        else
        {
            sct.GetComponent<Text>().color = Color.red;
        }

        // Higher force means bigger, slower text: force 0 is scale 1 at speed 0.5, and force 3 is
        // scale 2.5 at speed 0.05. Values outside 0 to 3 skip Initialize, so the text keeps its
        // prefab size and neither moves nor fades.
        if(force==0){
            sct.GetComponent<Outline>().effectColor = Color.black;  
            sct.GetComponent<RectTransform>().localScale = new Vector3(1,1,0);
            sct.GetComponent<CombatText>().Initialize(0.5f, direction, fadeTime);
        }else if(force == 1){
            sct.GetComponent<Outline>().effectColor = Color.black;  
            sct.GetComponent<RectTransform>().localScale = new Vector3(1.5f,1.5f,0);
            sct.GetComponent<CombatText>().Initialize(0.25f, direction, fadeTime);
        }else if(force == 2){
            sct.GetComponent<Outline>().effectColor = Color.black;  
            sct.GetComponent<RectTransform>().localScale = new Vector3(2,2,0);
            sct.GetComponent<CombatText>().Initialize(0.1f, direction, fadeTime);
        }else if(force == 3){
            sct.GetComponent<Outline>().effectColor = Color.black;  
            sct.GetComponent<RectTransform>().localScale = new Vector3(2.5f,2.5f,0);
            sct.GetComponent<CombatText>().Initialize(0.05f, direction, fadeTime);
        }
    }

}
