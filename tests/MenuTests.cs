/*
 * Tests the menu scene through host commands and clicks on buttons named by their style, checking
 * the lines it printed and the screen lines of its last frame. PlayerPrefs are kept in a file, so
 * a choice made before a Load carries into the reloaded menu. That is how these tests check that
 * saved players, music and sound settings last. Global's static fields are read to see the mode
 * and players that a setup left behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Fill names each clip after its field, so the menu's looping clip prints as bg_music.
	/// </summary>
	const string playerMusic = "play bg_music (loop)";

	/// <summary>Each test starts on the menu, once its splash screen is over.</summary>
	public MenuTests() : base("Menu") { Run("wait 3"); }

	[Fact]
	public void StartRestoresTheSavedPlayersAndShowsTheSplashThenTheMenuWithMusicAndAnAd()
	{
		// Saved before the reload so that the menu's start reads them back; timeScale 0.5 shows
		// that the start sets it back to 1.
		PlayerPrefs.SetString("p1n", "Ann");
		PlayerPrefs.SetString("p2n", "Bob");
		PlayerPrefs.SetInt("p1c", 3);
		PlayerPrefs.SetInt("p2c", 7);
		Time.timeScale = 0.5f;
		Load("Menu");
		Assert.Equal(("Ann", "Bob", 3, 7), (Global.name1, Global.name2, Global.p1, Global.p2));
		Assert.Equal(1f, Time.timeScale);
		// Before the splash ends only the ad has been printed; the music begins after the
		// three-second wait.
		Assert.Equal(new[] { "ad: interstitial" }, Engine.lines);
		Assert.True(Shows("texture splash (0,0,1280,800)"));
		Run("wait 3");
		Assert.Equal(new[] { playerMusic }, Engine.lines);
		Assert.True(Shows("button btn_play (490,360,300,90)"));
	}

	[Fact]
	public void MusicButtonStopsAndStartsTheMusicAndTheChoiceLasts()
	{
		Click("music_on");
		Assert.Equal(new[] { "sound click_sound", "stop bg_music" }, Engine.lines);
		// The reload without music shows that the off choice was saved.
		Load("Menu");
		Run("wait 3");
		Assert.DoesNotContain(playerMusic, Engine.lines);
		Click("music_off");
		Assert.Contains(playerMusic, Engine.lines);
		Assert.True(GameObject.Find("Menu").audio.isPlaying);
	}

	[Fact]
	public void ClickSoundsPlayOnlyWhileSoundIsOnAndTheChoiceLasts()
	{
		// Switching sound off gives no click, nor does switching it back on at 778; only later
		// buttons show the effect.
		Click("sound_on");
		Assert.Empty(Engine.lines);
		Load("Menu");
		Run("wait 3");
		Click("btn_rate");
		Assert.DoesNotContain("sound click_sound", Engine.lines);
		Click("sound_off");
		Assert.Empty(Engine.lines);
		Click("btn_rate");
		Assert.Contains("sound click_sound", Engine.lines);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheirStorePages()
	{
		Click("btn_rate");
		Assert.Contains("open url https://play.google.com/store/apps/details?id=com.topten.play.pool.snooker.pro", Engine.lines);
		Click("btn_more_game");
		Assert.Contains("open url https://play.google.com/store/apps/developer?id=Topten+Games", Engine.lines);
	}

	[Fact]
	public void ExitPopupShowsAnAdAndItsNoRateAndYesButtons()
	{
		Click("exit_guistyle");
		Assert.Contains("ad: interstitial", Engine.lines);
		// One frame is run so the popup's frame draws without the menu buttons.
		Run("frame");
		Assert.False(Shows("button btn_play"));
		Click("rate");
		Assert.Contains("open url https://play.google.com/store/apps/details?id=com.example.cuegame", Engine.lines);
		Click("no");
		Run("frame");
		Assert.True(Shows("button btn_play"));
		Click("exit_guistyle");
		Click("ys");
		Assert.Equal(new[] { "quit" }, Engine.lines);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ExitPopupIsStretchedToTheRealScreen()
	{
		// 1920x1200 is 1.5 times the 1280x800 canvas, so the 150x80 yes button grows to 225x120.
		// The frame after the command applies the new size, since "screen" runs none itself.
		Run("screen 1920 1200");
		Run("frame");
		Click("exit_guistyle");
		Assert.True(Shows("button ys (601,721,225,120)"));
		Click("ys");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PracticeGoesThroughItsInfoScreenToPlayInMode0()
	{
		Click("btn_practice");
		Run("frame");
		Assert.True(Shows("texture pbg"));
		Click("next");
		Assert.Equal(0, Global.mode);
		Assert.Equal(new[] { "ad: interstitial", "load level Play" }, Engine.lines.Take(2));
		// Application.LoadLevel loads at the end of the clicking frame, so the scene is already
		// Play.
		Assert.Equal("Play", Engine.scene);
	}

	[Fact]
	public void VersusSetupTakesNamesAndCountriesThenPlaysInMode1()
	{
		Click("btn_play");
		// With only "Al" typed no Next button is drawn. "Alexandrina" is saved as "Alexandri", its
		// first nine characters.
		Run("type Al");
		Assert.False(Shows("button next"));
		Run("type exandrina");
		Click("next");
		Assert.Equal("Alexandri", PlayerPrefs.GetString("p1n", null));
		Run("frame");
		// "eng" gives player 1 flag4 and "bel" gives player 2 flag1, drawn left and right and
		// restored as 4 and 1 after the reload.
		Click("eng");
		Run("type Bob");
		Click("next");
		Run("frame");
		Click("bel");
		Run("frame");
		Assert.True(Shows("texture flag4 (180,254,420,292)"));
		Assert.True(Shows("texture flag1 (680,254,420,292)"));
		Assert.True(Shows("label \"VS\""));
		Assert.True(Shows("label \"Alexandri\" labelStyle (180,550,420,100)"));
		Assert.True(Shows("label \"Bob\" labelStyle (680,550,420,100)"));
		Click("next");
		Assert.Equal(new[] { "ad: interstitial", "load level Play", "play bg (loop)" }, Engine.lines);
		Assert.Equal(1, Global.mode);
		Load("Menu");
		Assert.Equal(("Alexandri", "Bob", 4, 1), (Global.name1, Global.name2, Global.p1, Global.p2));
	}

	[Fact]
	public void NotEndBringsTheMenuBackFromPracticeInfo()
	{
		Click("btn_practice");
		// not_end is called directly on the component, not through a button.
		GameObject.Find("Menu").GetComponent<main_menu>().not_end();
		Run("frame");
		Assert.False(Shows("texture pbg"));
		Assert.True(Shows("button btn_practice"));
	}
}
