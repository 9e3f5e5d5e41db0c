/*
 * Shows lines line..endline through TextImporter. F advances a line while the box is readable and
 * hides the F button at the last line. Escape loads MainMenu.
 */
using UnityEngine;

public class Thanks : MonoBehaviour
{
    [SerializeField] int line;
    [SerializeField] int endline;
    void Start()
    {
        // Enable is left to Update, which calls it every frame while currentLine is at or below
        // endline.
        TextImporter.Instance.currentLine = line;
        TextImporter.Instance.endLine = endline;
        TextImporter.Instance.repeat = false;
        TextImporter.Instance.showF = true;
    }

    // Update is called once per frame
    void Update()
    {
        

        if (Input.GetKeyDown(KeyCode.F) && TextImporter.Instance.canRead)
        {
            if (TextImporter.Instance.currentLine < TextImporter.Instance.endLine)
            {
                TextImporter.Instance.currentLine += 1;
            }
            else
            {
                TextImporter.Instance.showF = false;
            }

        }

        if (Input.GetKeyDown(KeyCode.Escape))
            {



            Loading.Instance.destroyMusic = true;
            Loading.Instance.Load("MainMenu", 2.5f);
        }


        // The F branch stops at endLine, so the box is disabled only if currentLine is moved past
        // endline elsewhere.
        if(TextImporter.Instance.currentLine <= endline)
        {
            TextImporter.Instance.Enable();
            
        }else
        {
            TextImporter.Instance.Disable();
        }
        
    }
}
