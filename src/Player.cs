/*
 * Runs a pose-matching round game on one Unity object. Holding Z, X or C steps the left, body or
 * right part through three poses. AnswerCheck picks random target poses, waits out the round, then
 * compares them with the current pose indices. A match raises the score, plays the stick and
 * cracker effects and reveals at most one score milestone per round. Ending stops the game after
 * 80 seconds whatever the round state. The pose indices are written by the input coroutines and
 * read by AnswerCheck, so only the pose held when a round's wait ends counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {

	public Sprite left0;
	public Sprite right0;
	public Sprite body0;
	public Sprite left1;
	public Sprite right1;
	public Sprite body1;
	public Sprite left2;
	public Sprite right2;
	public Sprite body2;

	/// <summary>
	/// Current pose index of each part, always 0 to 2. It is compared directly against leftAns,
	/// rightAns and bodyAns, so sprite order 0, 1, 2 must match the answer sprites.
	/// </summary>
	private int leftS;
	private int rightS;
	private int bodyS;
	public SpriteRenderer leftSpriteRenderer;
	public SpriteRenderer rightSpriteRenderer;
	public SpriteRenderer bodySpriteRenderer;
	/// <summary>
	/// Each flag is false while its cycle coroutine waits. Because GetKey is true on every held
	/// frame, this limits a part to one step per waitS seconds instead of one per frame.
	/// </summary>
	private bool leftAni;
	private bool rightAni;
	private bool bodyAni;
	private float waitS;

	private Vector3 leftVector0;
	private Vector3 rightVector0;
	private Vector3 bodyVector0;
	private Vector3 leftVector1;
	private Vector3 rightVector1;
	private Vector3 bodyVector1;
	private Vector3 leftVector2;
	private Vector3 rightVector2;
	private Vector3 bodyVector2;

	public int leftAns;
	public int rightAns;
	public int bodyAns;

	private int score;
	private int roundCount;

	public Sprite leftA0;
	public Sprite rightA0;
	public Sprite bodyA0;
	public Sprite leftA1;
	public Sprite rightA1;
	public Sprite bodyA1;
	public Sprite leftA2;
	public Sprite rightA2;
	public Sprite bodyA2;

	public Sprite stagea0;
	public Sprite stageb0;
	public Sprite stagea1;
	public Sprite stageb1;
	public Sprite cracker0;
	public Sprite cracker1;
	public Sprite cracker2;
	public Sprite cracker3;

	/// <summary>
	/// One flag per milestone, cleared by its HomeS coroutine so each milestone starts only once.
	/// </summary>
	private bool hs0;
	private bool hs1;
	private bool hs2;
	private bool hs3;
	private bool hs4;
	private bool hs5;

	public SpriteRenderer leftAnsSpriteRenderer;
	public SpriteRenderer rightAnsSpriteRenderer;
	public SpriteRenderer bodyAnsSpriteRenderer;
	public SpriteRenderer stage0SpriteRenderer;
	public SpriteRenderer stage1SpriteRenderer;
	public SpriteRenderer crackerSpriteRenderer;
	public GameObject scoreHome0;
	public GameObject scoreHome1;
	public GameObject scoreHome2;
	public GameObject scoreHome3;
	public GameObject scoreHome4;
	public GameObject scoreHome5;

	public Transform stickTransform;

	/// <summary>
	/// Set fresh by every Stick run and shared across calls, so an overlapping run rewrites the
	/// step sizes of the one already moving.
	/// </summary>
	private float basicRandom;
	private float middleRandom;
	private float lastRandom;
	private float b_mRandom;
	private float b_lRandom;

	void Start ()
	{
		leftSpriteRenderer.sprite = left0;
		bodySpriteRenderer.sprite = body0;
		rightSpriteRenderer.sprite = right0;

		leftS = 0;
		rightS = 0;
		bodyS = 0;

		leftAni = true;
		rightAni = true;
		bodyAni = true;

		waitS = 0.1f;

		score = 0;

		hs0 = true;
		hs1 = true;
		hs2 = true;
		hs3 = true;
		hs4 = true;
		hs5 = true;

		// Coroutines here are started by string name, so renaming a method without changing its
		// string breaks the call.
		StartCoroutine ("AnswerCheck");
		StartCoroutine ("Ending");

	}

	void Update ()
	{
		// Holding Z for about 0.35 s steps at roughly 0, 0.1, 0.2 and 0.3 s, so from pose 0 it
		// passes 1, 2, 0 and ends at 1.
		if (Input.GetKey (KeyCode.Z) && leftAni) {
			StartCoroutine ("LeftAni");
		}

		if (Input.GetKey (KeyCode.C) && rightAni) {
			StartCoroutine ("RightAni");
		}

		if (Input.GetKey (KeyCode.X) && bodyAni) {
			StartCoroutine ("BodyAni");
		}
	}

	IEnumerator LeftAni ()
	{
		leftAni = false;
		// Wraps 2 to 0, so repeated presses cycle 0, 1, 2, 0.
		leftS += 1;
		if (leftS >= 3) {
			leftS = 0;
		}
		if (leftS == 0) {
			leftSpriteRenderer.sprite = left0;
		} else if (leftS == 1) {
			leftSpriteRenderer.sprite = left1;
		} else {
			leftSpriteRenderer.sprite = left2;
		}

		yield return new WaitForSeconds (waitS);
		leftAni = true;
	}

	IEnumerator RightAni ()
	{
		rightAni = false;
		rightS += 1;
		if (rightS >= 3) {
			rightS = 0;
		}
		if (rightS == 0) {
			rightSpriteRenderer.sprite = right0;
		} else if (rightS == 1) {
			rightSpriteRenderer.sprite = right1;
		} else {
			rightSpriteRenderer.sprite = right2;
		}

		yield return new WaitForSeconds (waitS);
		rightAni = true;
	}

	IEnumerator BodyAni ()
	{
		bodyAni = false;
		bodyS += 1;
		if (bodyS >= 3) {
			bodyS = 0;
		}
		if (bodyS == 0) {
			bodySpriteRenderer.sprite = body0;
		} else if (bodyS == 1) {
			bodySpriteRenderer.sprite = body1;
		} else {
			bodySpriteRenderer.sprite = body2;
		}

		yield return new WaitForSeconds (waitS);
		bodyAni = true;
	}

	IEnumerator AnswerCheck()
	{
		while (true) {
			// The integer Range excludes its upper bound, giving 0 to 2, the same range as the
			// pose indices.
			leftAns = Random.Range (0, 3);
			rightAns = Random.Range (0, 3);
			bodyAns = Random.Range (0, 3);
			if (leftAns == 0) {
				leftAnsSpriteRenderer.sprite = leftA0;
			} else if (leftAns == 1) {
				leftAnsSpriteRenderer.sprite = leftA1;
			} else if (leftAns == 2) {
				leftAnsSpriteRenderer.sprite = leftA2;
			}
			if (rightAns == 0) {
				rightAnsSpriteRenderer.sprite = rightA0;
			} else if (rightAns == 1) {
				rightAnsSpriteRenderer.sprite = rightA1;
			} else if (rightAns == 2) {
				rightAnsSpriteRenderer.sprite = rightA2;
			}
			if (bodyAns == 0) {
				bodyAnsSpriteRenderer.sprite = bodyA0;
			} else if (bodyAns == 1) {
				bodyAnsSpriteRenderer.sprite = bodyA1;
			} else if (bodyAns == 2) {
				bodyAnsSpriteRenderer.sprite = bodyA2;
			}

			// Display time shrinks as rounds pass: 10s for the first round, 8s for rounds 2-5, 5s
			// for rounds 6-10, then 4s. roundCount counts completed rounds and starts at the int
			// default of 0.
			if (roundCount >= 10) {
				yield return new WaitForSeconds (4.0f);
			} else if (roundCount >= 5) {
				yield return new WaitForSeconds (5.0f);
			} else if (roundCount >= 1) {
				yield return new WaitForSeconds (8.0f);
			} else {
				yield return new WaitForSeconds (10.0f);
			}

			roundCount += 1;
				
			// Only the poses held when the wait ends are compared, so matching earlier and then
			// moving away scores nothing.
			if (leftAns == leftS && rightAns == rightS && bodyAns == bodyS) {
				score++;
				StartCoroutine ("Stick");
				StartCoroutine ("Cracker");
				// Thresholds are checked from highest down, so at most one milestone starts per
				// round. Score rises by one at a time, so each threshold is reached in order:
				// score 3 starts HomeS1, while score 2 starts nothing because hs0 is already
				// cleared.
				if (score >= 12 && hs5) {
					StartCoroutine ("HomeS5");
				} else if (score >= 10 && hs4) {
					StartCoroutine ("HomeS4");
				} else if (score >= 8 && hs3) {
					StartCoroutine ("HomeS3");
				} else if (score >= 5 && hs2) {
					StartCoroutine ("HomeS2");
				} else if (score >= 3 && hs1) {
					StartCoroutine ("HomeS1");
				} else if (score >= 1 && hs0) {
					StartCoroutine ("HomeS0");
				}
			}

			yield return new WaitForSeconds (0.1f);
		}
	}

	IEnumerator HomeS0 ()
	{
		hs0 = false;
		// The milestone object is shown 1.8 s after the scoring round ends.
		yield return new WaitForSeconds (1.8f);
		scoreHome0.SetActive (true);
		yield return 0;
	}

	IEnumerator HomeS1 ()
	{
		hs1 = false;
		yield return new WaitForSeconds (1.8f);
		scoreHome1.SetActive (true);
		yield return 0;
	}

	IEnumerator HomeS2 ()
	{
		hs2 = false;
		yield return new WaitForSeconds (1.8f);
		scoreHome2.SetActive (true);
		yield return 0;
	}

	IEnumerator HomeS3 ()
	{
		hs3 = false;
		yield return new WaitForSeconds (1.8f);
		scoreHome3.SetActive (true);
		// Alternates the stage sprite every 0.5 s for as long as the coroutine lives, since the
		// loop has no exit.
		while (true) {
			stage0SpriteRenderer.sprite = stagea0;
			yield return new WaitForSeconds (0.5f);
			stage0SpriteRenderer.sprite = stageb0;
			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator HomeS4 ()
	{
		hs4 = false;
		yield return new WaitForSeconds (1.8f);
		scoreHome4.SetActive (true);
		yield return 0;
	}

	IEnumerator HomeS5 ()
	{
		hs5 = false;
		yield return new WaitForSeconds (1.8f);
		scoreHome5.SetActive (true);
		while (true) {
			stage1SpriteRenderer.sprite = stagea1;
			yield return new WaitForSeconds (0.5f);
			stage1SpriteRenderer.sprite = stageb1;
			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator Cracker()
	{
		// Plays frames 1 to 3 for 0.2 s each, then returns to cracker0 as the rest frame.
		crackerSpriteRenderer.sprite = cracker1;
		yield return new WaitForSeconds (0.2f);
		crackerSpriteRenderer.sprite = cracker2;
		yield return new WaitForSeconds (0.2f);
		crackerSpriteRenderer.sprite = cracker3;
		yield return new WaitForSeconds (0.2f);
		crackerSpriteRenderer.sprite = cracker0;
	}

	IEnumerator Ending()
	{
		// The 80 s timer starts in Start. The score is stored under "Score" before the scene load,
		// so the next scene can read it.
		yield return new WaitForSeconds (80f);
		PlayerPrefs.SetInt ("Score", score);
		Application.LoadLevel ("EndingScene");

	}

	IEnumerator Stick()
	{
		basicRandom = Random.Range (-12f, 12f);
		middleRandom = Random.Range (-6f,6f);
		lastRandom = Random.Range (-2.5f, 2.5f);
		// Each of 50 steps subtracts this amount, so x travels from basicRandom to middleRandom.
		// For example, with basic 10 and middle 4 the step is 0.12 and x goes from 10 to 4.
		b_mRandom = (basicRandom - middleRandom)/50;
		b_lRandom = (middleRandom - lastRandom)/50;

		stickTransform.position = new Vector3 (basicRandom, -7f,1f);
		for (int i = 0; i < 50; i++) {
			// Rising 0.16 per step over 50 steps lifts y from -7 to 1.
			stickTransform.position = new Vector3 (stickTransform.position.x - b_mRandom, stickTransform.position.y+0.16f,1f);
			yield return new WaitForSeconds (0.01f);
			// Steps 40 to 49 wait twice as long, slowing the stick near the top of its rise.
			if (i >= 40) {
				yield return new WaitForSeconds (0.01f);
			}
		}
		for (int i = 0; i < 50; i++) {
			// The descent moves x on to lastRandom and drops y by 4 to -3. Its first eleven steps,
			// i from 0 to 10, get the extra wait.
			stickTransform.position = new Vector3 (stickTransform.position.x - b_lRandom, stickTransform.position.y-0.08f,1f);
			yield return new WaitForSeconds (0.007f);
			if (i <= 10) {
				yield return new WaitForSeconds (0.01f);
			}
		}
		yield return new WaitForSeconds (0.1f);
		// Parks the stick far outside the play area until the next Stick run moves it back.
		stickTransform.position = new Vector3 (-100f, -100f,1f);
	}

}
