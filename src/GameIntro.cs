/*
 * Plays a scripted intro as a chain of steps, and Anim runs one of them each frame according to
 * animationStep. Text steps keep TextImporter enabled until the shared line counter passes a
 * threshold. Sprite steps raise or lower an alpha field by Time.deltaTime each frame and write it
 * to the matching SpriteRenderer. A step increments animationStep only once both its text and fade
 * conditions are met, and the last step fades out and asks Loading for the next scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameIntro : MonoBehaviour
{
    int animationStep;
    float animationTime;
    private bool canRead = true;
    float transit = 5;
    int currentLine;

    #region Déclaration of game elements here
    [SerializeField]
    GameObject AllBlock;
    SpriteRenderer allBSprite;
    float allBAlpha;

    [SerializeField]
    GameObject BGemme;
    SpriteRenderer BGSprite;
    float BGSAlpha;

    [SerializeField]
    GameObject RGemme;
    SpriteRenderer RGSprite;
    float RGSAlpha;

    [SerializeField]
    GameObject GGemme;
    SpriteRenderer GGSprite;
    float GGSAlpha;

    [SerializeField]
    GameObject OGemme;
    SpriteRenderer OGSprite;
    float OGSAlpha;

    [SerializeField]
    GameObject AllGuardians;
    SpriteRenderer allGSprite;
    float allGAlpha;

    [SerializeField]
    GameObject KiraDead;
    SpriteRenderer KiraDSprite;
    float KiraDAlpha;
    #endregion

    // Use this for initialization
    void Start()
    {

        #region Sprites initialization
        // All seven SpriteRenderers are cached here and each starts fully transparent, so every
        // alpha field begins at zero and later fades start from there.
        allBSprite = AllBlock.GetComponent<SpriteRenderer>();
        BGSprite = BGemme.GetComponent<SpriteRenderer>();
        RGSprite = RGemme.GetComponent<SpriteRenderer>();
        GGSprite = GGemme.GetComponent<SpriteRenderer>();
        OGSprite = OGemme.GetComponent<SpriteRenderer>();
        allGSprite = AllGuardians.GetComponent<SpriteRenderer>();
        KiraDSprite = KiraDead.GetComponent<SpriteRenderer>();

        allBSprite.color = new Color(255, 255, 255, 0);
        allBAlpha = allBSprite.color.a;
        BGSprite.color = new Color(255, 255, 255, 0);
        BGSAlpha = BGSprite.color.a;
        RGSprite.color = new Color(255, 255, 255, 0);
        RGSAlpha = RGSprite.color.a;
        GGSprite.color = new Color(255, 255, 255, 0);
        GGSAlpha = GGSprite.color.a;
        OGSprite.color = new Color(255, 255, 255, 0);
        OGSAlpha = OGSprite.color.a;
        allGSprite.color = new Color(255, 255, 255, 0);
        allGAlpha = OGSprite.color.a;
        KiraDSprite.color = new Color(255, 255, 255, 0);
        KiraDAlpha = OGSprite.color.a;
        #endregion
    }

    // Update is called once per frame
    void Update()
    {

        animationTime += Time.deltaTime;

        Anim();

    }

    void Anim()
    {
        // Each step method increments animationStep itself, and no step ever moves it back.
        switch (animationStep)
        {
            case 0:
                Step0();
                break;
            case 1:
                Step1();
                break;
            case 2:
                Step2();
                break;
            case 3:
                Step3();
                break;
            case 4:
                Step4();
                break;
            case 5:
                Step5();
                break;
            case 6:
                Step6();
                break;
            case 7:
                Step7();
                break;
            case 8:
                Step8();
                break;
            case 9:
                Step9();
                break;
            case 10:
                Step10();
                break;
            case 11:
                Step11();
                break;
            default:
                break;
        }

        // F advances both the TextImporter line and the local copy, but only while TextImporter
        // reports canRead and its line is below endLine. This check runs after the step, so the
        // step sees the new line on the next frame.
        if (Input.GetKeyDown(KeyCode.F) && TextImporter.Instance.canRead && TextImporter.Instance.currentLine < TextImporter.Instance.endLine)
        {
            TextImporter.Instance.currentLine++;
            currentLine++;
        }
    }

    void Step0()
    {
        // Runs on every frame of step 0, copying the local line into TextImporter and fixing its
        // range. Later steps rely on these settings staying in place.
        TextImporter.Instance.currentLine = currentLine;
        TextImporter.Instance.endLine = 16;
        TextImporter.Instance.repeat = false;
        TextImporter.Instance.showF = true;

        if (currentLine < 3)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            animationStep++;
        }
    }

    void Step1()
    {
        if (currentLine < 4)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            // Moving on also waits for BGSAlpha. All four alphas rise together at 1 per second, so
            // from zero they reach 1 after about a second.
            if (BGSAlpha >= 1)
            {
                animationStep++;
            }
        }
        if (BGSAlpha < 1)
        {
            BGSAlpha += Time.deltaTime;
        }
        if (RGSAlpha < 1)
        {
            RGSAlpha += Time.deltaTime;
        }
        if (GGSAlpha < 1)
        {
            GGSAlpha += Time.deltaTime;
        }
        if (OGSAlpha < 1)
        {
            OGSAlpha += Time.deltaTime;
        }

        BGSprite.color = new Color(255, 255, 255, BGSAlpha);
        RGSprite.color = new Color(255, 255, 255, RGSAlpha);
        GGSprite.color = new Color(255, 255, 255, GGSAlpha);
        OGSprite.color = new Color(255, 255, 255, OGSAlpha);
    }

    void Step2()
    {
        if (currentLine < 5)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            // This is an exact float comparison, so the step advances only on a frame where
            // BGemme's x is exactly -0.16. The four Animator components below are switched on
            // during every frame of this step.
            if (BGemme.transform.position.x == -0.16f)
            {
                animationStep++;
            }
        }
        BGemme.GetComponent<Animator>().enabled = true;
        RGemme.GetComponent<Animator>().enabled = true;
        GGemme.GetComponent<Animator>().enabled = true;
        OGemme.GetComponent<Animator>().enabled = true;
    }

    void Step3()
    {
        if (currentLine < 6)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            if (allBAlpha >= 1)
            {
                animationStep++;
            }
        }
        if (allBAlpha < 1)
        {
            allBAlpha += Time.deltaTime;
        }
        allBSprite.color = new Color(255, 255, 255, allBAlpha);
    }

    void Step4()
    {
        if (currentLine < 7)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            animationStep++;
        }
    }

    void Step5()
    {
        // This is checked before the decrements, so the step moves on the frame after allBAlpha
        // reaches zero or below. The other four alphas fall alongside it.
        if(allBAlpha <= 0)
        {
            animationStep++;
        }
        if (BGSAlpha > 0)
        {
            BGSAlpha -= Time.deltaTime;
        }
        if (RGSAlpha > 0)
        {
            RGSAlpha -= Time.deltaTime;
        }
        if (GGSAlpha > 0)
        {
            GGSAlpha -= Time.deltaTime;
        }
        if (OGSAlpha > 0)
        {
            OGSAlpha -= Time.deltaTime;
        }
        if (allBAlpha > 0)
        {
            allBAlpha -= Time.deltaTime;
        }

        

        BGSprite.color = new Color(255, 255, 255, BGSAlpha);
        RGSprite.color = new Color(255, 255, 255, RGSAlpha);
        GGSprite.color = new Color(255, 255, 255, GGSAlpha);
        OGSprite.color = new Color(255, 255, 255, OGSAlpha);
        allBSprite.color = new Color(255, 255, 255, allBAlpha);
    }

    void Step6()
    {
        // Step6 has no text; it only fades AllGuardians in and moves on once its alpha reaches 1.
        if (allGAlpha >= 1)
        {
            animationStep++;
        }

        if (allGAlpha < 1)
        {
            allGAlpha += Time.deltaTime;
        }

        allGSprite.color = new Color(255, 255, 255, allGAlpha);
    }

    void Step7()
    {
        if (currentLine < 9)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            animationStep++;
        }
    }

    void Step8()
    {
        // The test is strictly below zero: the decrement, at twice the normal rate, overshoots
        // past zero, and the step advances on the next frame.
        if(allGAlpha < 0)
        {
            animationStep++;
        }
        if (allGAlpha > 0)
        {
            allGAlpha -= Time.deltaTime * 2;
        }

        allGSprite.color = new Color(255, 255, 255, allGAlpha);
    }

    void Step9()
    {
        if (currentLine < 11)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            if (KiraDAlpha >= 1)
            {
                animationStep++;
            }
        }
        if (KiraDAlpha < 1)
        {
            KiraDAlpha += Time.deltaTime;
        }

        KiraDSprite.color = new Color(255, 255, 255, KiraDAlpha);
    }

    void Step10()
    {
        if (currentLine < 15)
        {
            TextImporter.Instance.Enable();
        }
        else
        {
            TextImporter.Instance.Disable();
            animationStep++;
        }
        KiraDead.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// The final step fades out, then calls Load once alpha reaches zero. Music is kept for the next
    /// scene.
    /// </summary>
    void Step11()
    {
        if(KiraDAlpha > 0)
        {
            KiraDAlpha -= Time.deltaTime;
        }
        else
        {
            Loading.Instance.destroyMusic = false;
            Loading.Instance.Load("Tutorial", 2.5f);
            // Moving past 11 stops Anim from calling this step again, so Load runs only once.
            animationStep++;
        }

        KiraDSprite.color = new Color(255, 255, 255, KiraDAlpha);
    }
}
