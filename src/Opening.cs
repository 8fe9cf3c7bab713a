/*
 * Title screen: resets the saved score, blinks a prompt, loads the play scene on Space and quits
 * on Escape.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour {
	public GameObject spaceK;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Score", 0);
		StartCoroutine ("Space");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Space)) {
			Application.LoadLevel ("PlayScene");
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	IEnumerator Space()
	{
		// Cycles until the object is destroyed or disabled, showing the prompt for two seconds and
		// hiding it for one.
		while (true) {
			spaceK.SetActive (true);
			yield return new WaitForSeconds (2);
			spaceK.SetActive (false);
			yield return new WaitForSeconds (1);
		}
	}
}
