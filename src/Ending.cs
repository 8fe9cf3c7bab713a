/*
 * Reads the saved score when the scene starts and reveals one more reward object for each score
 * threshold reached. Looping coroutines blink a prompt and swap stage sprites. Update checks keys
 * every frame: Space reloads the play scene and Escape quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ending : MonoBehaviour
{
    private int score;
    public Sprite stagea0;
    public Sprite stageb0;
    public Sprite stagea1;
    public Sprite stageb1;
    public GameObject scoreHome0;
    public GameObject scoreHome1;
    public GameObject scoreHome2;
    public GameObject scoreHome3;
    public GameObject scoreHome4;
    public GameObject scoreHome5;
    public SpriteRenderer stage0SpriteRenderer;
    public SpriteRenderer stage1SpriteRenderer;
    public GameObject spaceK;

    private void Start()
    {
        // Coroutines are started by name string, so these names must match the method names
        // exactly.
        StartCoroutine("Space");
        score = 0;
        // Replaces the zero just set. GetInt returns 0 if no Score key is saved, so then no object
        // is shown.
        score = PlayerPrefs.GetInt("Score");
        // The checks are cumulative: a score of 9 passes the 8, 5, 3 and 1 checks and shows four
        // objects.
        if (score >= 12)
        {
            scoreHome5.SetActive(true);
            StartCoroutine("HomeS5");
        }

        if (score >= 10)
        {
            scoreHome4.SetActive(true);
        }

        if (score >= 8)
        {
            scoreHome3.SetActive(true);
            StartCoroutine("HomeS3");
        }


        if (score >= 5)
        {
            scoreHome2.SetActive(true);
        }

        if (score >= 3)
        {
            scoreHome1.SetActive(true);
        }

        if (score >= 1)
        {
            scoreHome0.SetActive(true);
        }
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            Application.LoadLevel("PlayScene");
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    IEnumerator HomeS3()
    {
        while (true)
        {
            stage0SpriteRenderer.sprite = stagea0;
            // Each sprite shows for half a second, so a full swap cycle takes one second.
            yield return new WaitForSeconds(0.5f);
            stage0SpriteRenderer.sprite = stageb0;
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator HomeS5()
    {
        while (true)
        {
            stage1SpriteRenderer.sprite = stagea1;
            yield return new WaitForSeconds(0.5f);
            stage1SpriteRenderer.sprite = stageb1;
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator Space()
    {
        while (true)
        {
            spaceK.SetActive(true);
            // The prompt is visible for two seconds, then hidden for one.
            yield return new WaitForSeconds(2f);
            spaceK.SetActive(false);
            yield return new WaitForSeconds(1f);
        }
    }
}
