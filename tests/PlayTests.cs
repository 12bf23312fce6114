/*
 * Tests the Play scene's scripts: the music, the camera's SmoothLookAt, the sprite sheet and the
 * cue ball's judging of contacts, settling and turns. The tests drive these with host commands.
 * "set" writes Controller's static flags, "shoot" strikes and "hit" reports a contact, all without
 * running a frame, while "wait" and "frame" run frames. Loading a scene does not reset Controller,
 * so the tests set or clear its fields before they judge.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
	public PlayTests() : base("Play") { }

	/// <summary>A new cue ball with that ball on, touching the given ball first.</summary>
	static void FirstContact(string on, string name)
	{
		Load("Play");
		// Red starts true in Controller, so it is cleared before the ball on is set.
		Run("set red false");
		Run("set " + on + " true");
		Run("hit " + name);
	}

	/// <summary>Frames until the shot has settled.</summary>
	static void Settle()
	{
		// "wait 0.5" covers the 25 frames before stop can turn true; frames then run while it
		// stays true.
		Run("wait 0.5");
		while (ball.stop)
			Run("frame");
	}

	[Fact]
	public void MusicPlaysUnlessMusicIsOff()
	{
		Assert.Contains("play bg (loop)", Engine.lines);
		// A saved music value of 1 means the music is off.
		PlayerPrefs.SetInt("music", 1);
		Load("Play");
		Assert.DoesNotContain("play bg (loop)", Engine.lines);
	}

	[Fact]
	public void CameraTurnsTowardItsTargetSmoothlyOrAtOnce()
	{
		Quaternion facing = GameObject.Find("Main Camera").transform.rotation;
		// The camera at (0, 10, -10) turns toward the cue ball at the origin, a 45° downward
		// pitch. Its full turn is x = sin 22.5° ≈ 0.383 and w = cos 22.5° ≈ 0.924; after one frame
		// it has only begun.
		Assert.InRange(facing.x, 0.04f, 0.05f);
		Run("wait 2");
		facing = GameObject.Find("Main Camera").transform.rotation;
		Assert.Equal((0.383f, 0.924f), (Round(facing.x), Round(facing.w)));
		GameObject other = new GameObject("other");
		// From (-10, 0, 0) the origin lies along +x, a 90° turn about y, so y = w ≈ 0.707; with
		// smooth off it is reached in one frame.
		other.transform.position = new Vector3(-10f, 0f, 0f);
		other.AddComponent<SmoothLookAt>().smooth = false;
		Rigidbody body = other.AddComponent<Rigidbody>();
		Run("frame");
		facing = other.transform.rotation;
		Assert.Equal((0f, 0.707f, 0f, 0.707f), (Round(facing.x), Round(facing.y), Round(facing.z), Round(facing.w)));
		Assert.True(body.freezeRotation);
	}

	/// <summary>
	/// Three decimals match the expected literals, such as 0.707.
	/// </summary>
	static float Round(float value) { return (float)System.Math.Round(value, 3); }

	[Fact]
	public void SpriteShowsTheSheetsFrameForTheTime()
	{
		Run("wait 0.3");
		Material material = GameObject.Find("sprite").GetComponent<Renderer>().material;
		// The frame is worked out from Time.time, because engine time keeps running across tests.
		// The sheet has 27 frames shown at 10 per second, so its offset is frame/27 and its scale
		// 1/27.
		int frame = (int)(Time.time * 10f) % 27;
		Assert.Equal(frame / 27f, material.GetTextureOffset("_MainTex").x, 5);
		Assert.Equal(0f, material.GetTextureOffset("_MainTex").y);
		Assert.Equal(1f / 27f, material.GetTextureScale("_MainTex").x, 5);
	}

	[Fact]
	public void StrikePushesTheCueBallAndPutsTheStickAwayThenArmsTheSettle()
	{
		// No frame runs after the shot, so 1.2 is the velocity before any drag; the stick is
		// inactive, so Find gives null.
		Run("shoot 1 0 30 3");
		Assert.Equal(new[] { "sound b2s" }, Engine.lines);
		Assert.Equal(1.2f, GameObject.Find("ball").rigidbody.velocity.x, 4);
		Assert.Null(GameObject.Find("Cue Stick"));
		Assert.False(ball.stop);
		// Stop turns true after exactly 25 frames: still false after 24 (0.48 s) and true after
		// one more.
		Run("wait 0.48");
		Assert.False(ball.stop);
		Run("wait 0.02");
		Assert.True(ball.stop);
	}

	[Fact]
	public void ContactsSoundOnlyWhileSoundIsOn()
	{
		Run("hit red7");
		Assert.Equal("sound b2b", Engine.lines[0]);
		Run("hit border");
		Assert.Equal(new[] { "sound side" }, Engine.lines);
		// A saved sound value of 1 silences the strike and every contact sound.
		PlayerPrefs.SetInt("sound", 1);
		Run("shoot 1 0 30 3");
		Run("hit border");
		Run("hit red7");
		Assert.DoesNotContain(Engine.lines, line => line.StartsWith("sound"));
	}

	[Theory]
	[InlineData("red", "red3", "pink(Clone)", 6)]
	[InlineData("any", "green(Clone)", "red5", 4)]
	[InlineData("yel", "yellow(Clone)", "green(Clone)", 4)]
	[InlineData("gre", "green(Clone)", "blue(Clone)", 5)]
	[InlineData("bro", "brown(Clone)", "pink(Clone)", 6)]
	[InlineData("blu", "blue(Clone)", "black(Clone)", 7)]
	[InlineData("pin", "pink(Clone)", "black(Clone)", 7)]
	[InlineData("bla", "black(Clone)", "pink(Clone)", 0)]
	public void FirstContactIsLegalOnTheBallOnAndAFoulWithItsPenaltyOnAHigherOne(string on, string legal, string wrong, int penalty)
	{
		FirstContact(on, legal);
		Assert.False(ball.foul);
		Assert.Equal(0, Controller.minus);
		// For example, with red on a first contact on pink is a foul with penalty 6, while with
		// black on pink gives 0 and no foul. A later legal contact leaves the foul as it was.
		FirstContact(on, wrong);
		Assert.Equal(penalty > 0, ball.foul);
		Assert.Equal(penalty, Controller.minus);
		Run("hit " + legal);
		Assert.Equal(penalty > 0, ball.foul);
	}

	[Theory]
	[InlineData(6, "brown(Clone)", 6)]
	[InlineData(6, "black(Clone)", 7)]
	public void PenaltyIsTheHigherOfTheOldOneAndTheBallsButBlackAlwaysWrites7(int before, string name, int after)
	{
		// The old 6 stays above brown's lower value, but black writes 7.
		Controller.minus = before;
		Run("hit " + name);
		Assert.Equal(after, Controller.minus);
	}

	[Fact]
	public void AnyColourRecordsTheColourTouched()
	{
		string[] colours = { "yellow", "green", "brown", "blue", "pink", "black" };
		for (int i = 0; i < colours.Length; i++)
		{
			// The touched flags are cleared each round, because reloading Play leaves Controller
			// as it is.
			Controller.tyel = Controller.tgre = Controller.tbro = Controller.tblu = Controller.tpin = Controller.tbla = false;
			FirstContact("any", colours[i] + "(Clone)");
			bool[] touched = { Controller.tyel, Controller.tgre, Controller.tbro, Controller.tblu, Controller.tpin, Controller.tbla };
			Assert.Equal(colours.Select(c => c == colours[i]), touched);
		}
	}

	[Fact]
	public void NothingIsJudgedWhileMsetIsSet()
	{
		// With mset set, a contact makes no sound and no foul; cleared, touching blue while red is
		// on is a foul.
		Controller.mset = true;
		Run("hit blue(Clone)");
		Assert.Empty(Engine.lines);
		Controller.mset = false;
		Run("hit blue(Clone)");
		Assert.True(ball.foul);
	}

	[Theory]
	[InlineData("red", 4)]
	[InlineData("blu", 5)]
	[InlineData("pin", 6)]
	[InlineData("bla", 7)]
	public void ShotThatTouchesNothingIsAFoulWithTheBallOnsPenalty(string on, int penalty)
	{
		// A shot that touches nothing costs the ball on's value, at least 4: red gives 4, blue 5,
		// pink 6, black 7.
		Run("set red false");
		Run("set " + on + " true");
		Run("shoot 1 0 30 3");
		Settle();
		Assert.True(ball.foul);
		Assert.Equal(penalty, Controller.minus);
	}

	[Fact]
	public void SettleWaitsForEveryBallThenStopsThemAll()
	{
		Run("shoot 1 0 30 3");
		Run("hit red2");
		Rigidbody red = GameObject.Find("red2").rigidbody;
		// Red2 at speed 10 keeps 10 × 0.98^100 ≈ 1.3 after 2 s, so it is still moving when stop
		// turns true. The settle waits for it and then zeroes every velocity.
		red.velocity = new Vector3(0f, 0f, 10f);
		Run("wait 2");
		Assert.True(GameObject.Find("ball").rigidbody.velocity.magnitude < 0.2f);
		Assert.True(ball.stop);
		Settle();
		Assert.Equal(0f, red.velocity.magnitude);
		Assert.Equal(0f, GameObject.Find("ball").rigidbody.velocity.magnitude);
		Assert.False(ball.foul);
	}

	[Fact]
	public void NextTurnsTrue2SecondsAfterTheSettle()
	{
		Load("Play");
		Assert.False(ball.next);
		Run("shoot 1 0 30 3");
		Settle();
		// 1.98 s is 99 frames, so one more frame makes exactly 2 s.
		Run("wait 1.98");
		Assert.False(ball.next);
		Run("frame");
		Assert.True(ball.next);
	}

	[Fact]
	public void OnlyTheRunsFirstCueBallStartsWithNextAndEveryStartClearsStopAndFoul()
	{
		Assert.True(ball.next);
		Assert.True(Global.mnum);
		// A reload clears stop and foul, and next is false again; only the first cue ball of the
		// run began with next true.
		ball.stop = ball.foul = true;
		Load("Play");
		Assert.Equal((false, false, false), (ball.next, ball.stop, ball.foul));
	}
}
