/*
 * Fills an image as two steles are read. Each stele's TextStarter reports readed 1 once, and each
 * report raises the fill target by 0.5. Fill then eases toward that target. Crossing 0.4 snaps the
 * fill to 0.5 and crossing 0.9 snaps it to 1, and each snap adds 0.5 to PlayerControls.readed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stele : MonoBehaviour
{
    Image steleImage;
    [SerializeField] Image steleImageFond;
    [SerializeField] GameObject steleGere1;
    [SerializeField] GameObject steleGere2;
    TextStarter SteleScript1;
    TextStarter SteleScript2;
    private bool stele1Readed, stele2Readed, readed;
    float targetFill;
    bool step1, step2;
    void Start()
    {
        steleImage = gameObject.GetComponent<Image>();
        SteleScript1 = steleGere1.GetComponent<TextStarter>();
        SteleScript2 = steleGere2.GetComponent<TextStarter>();
        steleImage.fillAmount = 0;
        steleImageFond.color = new Color(steleImageFond.color.r, steleImageFond.color.g, steleImageFond.color.b, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        Fill();
        if (SteleScript1.readed == 1 && !stele1Readed)
        {
            // The target is the current fill plus 0.5. Reading one stele at fill 0 aims for 0.5;
            // reading the other after the snap to 0.5 aims for 1.
            targetFill = steleImage.fillAmount+ 0.5f;
            stele1Readed = true;
        }
        if (SteleScript2.readed == 1 && !stele2Readed)
        {
            targetFill = steleImage.fillAmount + 0.5f;
            stele2Readed = true;
        }
    }
    void Fill()
    {
        
        if(steleImage.fillAmount> 0.4f && !step1)
        {
            step1 = true;
            steleImage.fillAmount = 0.5f;
            PlayerControls.Instance.readed += 0.5f;
        }
        if(steleImage.fillAmount>0.9f && !step2)
        {
            step2 = true;
            steleImage.fillAmount = 1f;
            if (!readed) { readed = true; }
            PlayerControls.Instance.readed += 0.5f;
        }

        if (steleImage.fillAmount < targetFill)
        {
            // Each frame the Lerp closes a 5*deltaTime share of the remaining gap, so the fill
            // never quite reaches the target. The 0.4 and 0.9 snaps finish the job.
            steleImage.fillAmount=Mathf.Lerp(steleImage.fillAmount, targetFill, 5 * Time.deltaTime);

        }

    }
}
