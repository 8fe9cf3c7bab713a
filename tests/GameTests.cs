/*
 * Runs the real scenes with the host's BuildScene, presses keys by filling Input.held directly,
 * and moves Engine's clock in fixed steps. It then checks the scene name, the saved score, sprite
 * names, marker visibility and the stick's position. Engine, Input and PlayerPrefs are static and
 * shared, so each test sets the score it needs and then loads a scene.
 */
using UnityEngine;
using Xunit;

// Each scene is built by the start's own code and stepped in virtual time, 100 frames a second.
public class GameTests
{
	const float Tick = 0.01f;

	/// <summary>
	/// One frame is run so that Start has already run before the test reads the behaviour's fields.
	/// </summary>
	static T Load<T>(string scene) where T : MonoBehaviour
	{
		Engine.buildScene = Program.BuildScene;
		Engine.Load(scene);
		Engine.Frame(Tick);
		return (T)Engine.behaviour;
	}

	/// <summary>
	/// Steps until the clock reaches the end time, so Run(1) at Tick 0.01 runs about 100 frames.
	/// </summary>
	static void Run(double seconds)
	{
		for (double end = Engine.time + seconds; Engine.time < end;) {
			Engine.Frame(Tick);
		}
	}

	/// <summary>
	/// The key is released and 0.15 seconds more pass, so the next Hold begins as a fresh press.
	/// </summary>
	static void Hold(KeyCode key, double seconds)
	{
		Input.held.Add(key);
		Run(seconds);
		Input.held.Clear();
		Run(0.15);
	}

	[Fact]
	public void TitleResetsScoreBlinksAndStartsOrQuits()
	{
		PlayerPrefs.SetInt("Score", 5);
		Opening opening = Load<Opening>("Opening");
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		Run(2.05);
		Assert.False(opening.spaceK.activeSelf);
		Run(1);
		Assert.True(opening.spaceK.activeSelf);
		// One frame with Space held is enough to load the play scene.
		Hold(KeyCode.Space, Tick);
		Assert.Equal("PlayScene", Engine.scene);

		Load<Opening>("Opening");
		Hold(KeyCode.Escape, Tick);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void KeysCycleArmsAndBodyOneStepATenthOfASecond()
	{
		Player player = Load<Player>("PlayScene");
		Hold(KeyCode.Z, 0.05);
		Hold(KeyCode.C, 0.05);
		Hold(KeyCode.X, 0.05);
		Assert.Equal("left1", player.leftSpriteRenderer.sprite.name);
		Assert.Equal("right1", player.rightSpriteRenderer.sprite.name);
		Assert.Equal("body1", player.bodySpriteRenderer.sprite.name);
		Hold(KeyCode.Z, 0.15);
		Assert.Equal("left0", player.leftSpriteRenderer.sprite.name);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HoldingTheTargetAtTheRoundsEndScores(bool match)
	{
		Player player = Load<Player>("PlayScene");
		// The test takes the round as ending 10 seconds after loading.
		double end = Engine.time + 10;
		Assert.Equal("bodyA" + player.bodyAns, player.bodyAnsSpriteRenderer.sprite.name);
		// With match false, Z is pressed one extra time, so the left arm misses its target.
		for (int i = match ? player.leftAns : player.leftAns + 1; i > 0; i--) {
			Hold(KeyCode.Z, Tick);
		}
		for (int i = player.rightAns; i > 0; i--) {
			Hold(KeyCode.C, Tick);
		}
		for (int i = player.bodyAns; i > 0; i--) {
			Hold(KeyCode.X, Tick);
		}
		Run(end + 0.5 - Engine.time);
		Assert.Equal(match, player.crackerSpriteRenderer.sprite != null);
		Assert.Equal(match, player.stickTransform.position.y > -7);
		Run(1.25);
		Assert.False(player.scoreHome0.activeSelf);
		Run(0.1);
		Assert.Equal(match, player.scoreHome0.activeSelf);
		// The stick is back at -100, where BuildScene first placed it.
		Assert.Equal(-100, player.stickTransform.position.y);
	}

	[Fact]
	public void After80SecondsTheScoreIsSavedAndTheEndingLoads()
	{
		// Starting at -1 shows that the end of play wrote a score of zero or more.
		PlayerPrefs.SetInt("Score", -1);
		Load<Player>("PlayScene");
		Run(79.9);
		Assert.Equal("PlayScene", Engine.scene);
		Run(0.2);
		Assert.Equal("EndingScene", Engine.scene);
		Assert.True(PlayerPrefs.GetInt("Score") >= 0);
	}

	[Theory]
	[InlineData(7, 3)]
	[InlineData(5, 3)]
	[InlineData(0, 0)]
	public void EndScreenShowsTheMarkersTheScoreEarnedAndPlaysAgain(int score, int markers)
	{
		PlayerPrefs.SetInt("Score", score);
		Ending ending = Load<Ending>("EndingScene");
		GameObject[] homes = { ending.scoreHome0, ending.scoreHome1, ending.scoreHome2, ending.scoreHome3, ending.scoreHome4, ending.scoreHome5 };
		for (int i = 0; i < homes.Length; i++) {
			Assert.Equal(i < markers, homes[i].activeSelf);
		}
		Hold(KeyCode.Space, Tick);
		Assert.Equal("PlayScene", Engine.scene);
	}
}
