/*
 * Shows a loading screen and loads a scene in the background, holding activation until a progress
 * bar has filled over a chosen delay. Load sets isLoading, which MainMenu checks before handling
 * input, and starts the LoadLevel coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{

    private static Loading instance;
    public static Loading Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Loading>();
            return instance;
        }
    }

    private AsyncOperation async;
    public GameObject loadingBg;
    public Image progressBar;
    public bool isLoading;
    public bool destroyMusic;
    private bool destroyed;
    private bool done;


    void Start()
    {
        isLoading = false;
    }

    void Update()
    {
    }

    public void Load(string sceneName, float delai)
    {
        isLoading = true;
        loadingBg.SetActive(true);
        StartCoroutine(LoadLevel(sceneName, delai));
    }

    IEnumerator LoadLevel(string scene, float delai)
    {
        yield return new WaitForSecondsRealtime(1f);

        // The done flag stops a second Load call from starting another operation; later calls
        // reuse the first one.
        if (!done)
        {
            async = SceneManager.LoadSceneAsync(scene);
            done = true;
        }

        // Wait until the asynchronous scene fully loads
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            // With activation held back, progress stops at 0.9 once loading finishes, and only
            // then does the bar fill. fillAmount is clamped to 0 to 1, so the == 1 test is
            // reached. With delai 2.5, the bar fills in about 2.5 seconds after the one-second
            // wait.
            if (async.progress == 0.9f)
            {
                progressBar.fillAmount += Time.unscaledDeltaTime/delai;
                if (!destroyed && destroyMusic && progressBar.fillAmount > 0.5f)
                {
                    Destroy(Music.instance.gameObject);
                    destroyed = true;
                }

                if (progressBar.fillAmount == 1)
                {
                    async.allowSceneActivation = true;
                }

            }

            yield return null;
        }
    }
}
