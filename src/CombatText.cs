/*
 * Moves a spawned combat text along a direction and fades its alpha to zero before destroying it.
 * Initialize must be called to set the motion and start the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class CombatText : MonoBehaviour 
{

    private float speed;
    private Vector3 direction;
    private float fadeTime;

	void Update () 
    {
        float worldSpeed = speed * Time.deltaTime;
        transform.Translate(direction * worldSpeed);
	}

    public void Initialize(float speed, Vector3 direction, float fadeTime)
    {
        this.speed = speed;
        this.direction = direction;
        this.fadeTime = fadeTime;
        StartCoroutine(Faded());
    }

    IEnumerator Faded()
    {
        float startAlpha = GetComponent<Text>().color.a;

        // With fadeTime 2 the rate is 0.5 per second, so the text fades over about two seconds.
        float rate = 1.0f / fadeTime;
        float progress = 0.0f;

        while (progress < 1.0)
        {
            Color tmpColor = GetComponent<Text>().color;
            GetComponent<Text>().color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, Mathf.Lerp(startAlpha, 0, progress));
            progress += rate * Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }

}
