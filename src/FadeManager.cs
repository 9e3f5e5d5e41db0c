/*
 * Fades a full-screen image between clear and black over a given duration using unscaled time, so
 * fades still run when Time.timeScale is zero. Start begins a two-second fade from black to clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour

{
    public static FadeManager Instance { set; get; }

    public Image fadeImage;
    bool isTransition;
    bool isShowing;
    float duration;
    public float transition;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Fade(false, 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTransition)
            return;

        transition += (isShowing) ? Time.unscaledDeltaTime * (1 / duration) : -Time.unscaledDeltaTime * (1 / duration);
        fadeImage.color = Color.Lerp(new Color(0, 0, 0, 0), Color.black, transition);

        // Color.Lerp clamps its factor, so overshooting 0 or 1 on the last frame leaves the image
        // fully clear or fully black.
        if (transition > 1 || transition < 0)
            isTransition = false;
    }

    public void Fade(bool showing, float duration)
    {
        isShowing = showing;
        isTransition = true;
        this.duration = duration;
        transition = (isShowing) ? 0 : 1;
    }
}
