/*
 * Keeps a camera letterboxed to 16:9 and, while the game is unpaused, either follows the object
 * named "Player" inside the rectangle set by xMin, xMax, yMin and yMax, or shakes. ShakeCamera
 * sets the shared shake timer and power. Update spends that timer adding random offsets, and
 * LateUpdate resumes following only once the timer has gone below zero.
 */
using UnityEngine;

public class Caméra : MonoBehaviour

{

    private static Caméra instance;

    [SerializeField]
    public float xMax, yMax, xMin, yMin;
    private Transform target;
    private float shakeTimer, shakeAmount;

    public static Caméra Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Caméra>();
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("Player"))
        {
            target = GameObject.Find("Player").transform;
        }

        float targetaspect = 16.0f / 9.0f;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        // Below 1 the window is narrower than 16:9, so the bars go top and bottom. For a 4:3
        // window, 1.333 / 1.778 gives 0.75, so the rect is 0.75 high and starts at y 0.125.
        float scaleheight = windowaspect / targetaspect;
        Camera camera = GetComponent<Camera>();

        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;

            rect.height = scaleheight;

            rect.x = 0;

            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }

        else

        {

            float scalewidth = 1.0f / scaleheight;
            Rect rect = camera.rect;

            rect.width = scalewidth;

            rect.height = 1.0f;

            rect.x = (1.0f - scalewidth) / 2.0f;

            rect.y = 0;

            camera.rect = rect;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (PauseMenu.Instance != null)
            if (!PauseMenu.Instance.gamePaused)
            {
                // Following stops while the shake timer is zero or above, so the shake offsets are
                // not overwritten in the same frame, and without a "Player" found at Start.
                if (!(shakeTimer >= 0) && target)
                {
                    transform.position = new Vector3(Mathf.Clamp(target.position.x, xMin, xMax), Mathf.Clamp(target.position.y, yMin, yMax), transform.position.z);
                }
            }
    }

    void Update()
    {
        if (PauseMenu.Instance != null)
            if (!PauseMenu.Instance.gamePaused)
            {
                if (shakeTimer >= 0)
                {
                    // Dividing insideUnitCircle by 2 keeps each offset within half of shakeAmount.
                    // Offsets add onto the previous frame's position, so the camera drifts from
                    // wherever it already stood.
                    Vector2 shakePos = Random.insideUnitCircle / 2 * shakeAmount;
                    transform.position = new Vector3(transform.position.x + shakePos.x, (transform.position.y + shakePos.y), transform.position.z);
                    shakeTimer -= Time.deltaTime;
                }
            }
    }

    public void ShakeCamera(float shakePower, float shakeDuration)
    {
        shakeAmount = shakePower;
        shakeTimer = shakeDuration;
    }

}
