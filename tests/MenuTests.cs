/*
 * Drives the main menu through the shared GameTest helpers, then checks what it leaves in saved
 * preferences, the static settings and the fake server. Each test seeds PlayerPrefs or server
 * tables first and only then loads MainMenu, because the asserts expect the menu to act on those
 * values at load. The asserts find scene objects by name, so renaming a widget breaks them. Tests
 * that need the base menu store a plain nickname before loading, since without one the nickname
 * prompt covers it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuStartRestoresSavedSettingsAndAsksForANickname()
	{
		// Settings are saved as strings and the gyroscope flag as an int, and the menu is expected
		// to turn each back into QualitySettings and the BBStaticVariable fields on load.
		PlayerPrefs.SetString("qualityValue", "4");
		PlayerPrefs.SetString("turnAtValue", "0.3");
		PlayerPrefs.SetString("turnSpeedValue", "50");
		PlayerPrefs.SetInt("useGyroscope", 0);
		Do("load MainMenu");
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(0.3f, BBStaticVariable.turnAtValue);
		Assert.Equal(50, BBStaticVariable.turnSpeedValue);
		Assert.False(BBStaticVariable.useGyroscope);
		// Prefs start empty, so the menu is expected to store the device identifier as the
		// player's id.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Uid);
		// No nickname was saved, so the prompt shows and the base menu stays hidden.
		Assert.True(Shown("checkForNickname"));
		Assert.False(Shown("BaseMenuWindow"));
	}

	[Fact]
	public void MenuStartKeepsDefaultsAndTheStoredIdAndRefusesAnonymous()
	{
		// Quality 0 and gyroscope off are set only in live state, not saved, so the load is
		// expected to replace them with the defaults: quality 2, turn-at 0.1, turn speed 30,
		// gyroscope on.
		QualitySettings.SetQualityLevel(0);
		BBStaticVariable.useGyroscope = false;
		// An id that is already stored must survive the load rather than being replaced by the
		// device identifier.
		PlayerPrefs.SetString("MY_UNIQUE_IDENTIFIER", "first-id");
		// A nickname like Anonymous42 counts as no nickname, so the prompt still shows.
		PlayerPrefs.SetString("PlayerNickName", "Anonymous42");
		Do("load MainMenu");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(0.1f, BBStaticVariable.turnAtValue);
		Assert.Equal(30, BBStaticVariable.turnSpeedValue);
		Assert.True(BBStaticVariable.useGyroscope);
		Assert.Equal("first-id", Uid);
		Assert.True(Shown("checkForNickname"));

		// The prompt only goes away on a later load, once a real nickname is saved.
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		Do("load MainMenu");
		Assert.False(Shown("checkForNickname"));
		Assert.True(Shown("BaseMenuWindow"));
	}

	[Fact]
	public void SettingsWidgetsTakeOnlyTheListedValues()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		// Each value sent here is one the lists offer, so all three are taken.
		Do("load MainMenu", "send QualityList setQuality 3", "send TurnAtList setTurnAtValue 0.2", "send TurnSpeedList setTurnSpeedValue 40");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(0.2f, BBStaticVariable.turnAtValue);
		Assert.Equal(40, BBStaticVariable.turnSpeedValue);
		// 0.10 and 45 are not listed values, so both are ignored and 0.2 and 40 stay. 0.10 is
		// refused even though as a number it equals the default 0.1.
		Do("send TurnAtList setTurnAtValue 0.10", "send TurnSpeedList setTurnSpeedValue 45");
		Assert.Equal(0.2f, BBStaticVariable.turnAtValue);
		Assert.Equal(40, BBStaticVariable.turnSpeedValue);
		// Each click flips the flag, starting from the default of on.
		Do("click ToggleGyroscope");
		Assert.False(BBStaticVariable.useGyroscope);
		Do("click ToggleGyroscope");
		Assert.True(BBStaticVariable.useGyroscope);
	}

	[Fact]
	public void LevelButtonOpensItsCoursesAndTurnsFinishedOnesGreen()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		// Completion keys are level_done_<level>_<course>, with _2d added for the 2D variant. The
		// first key marks desert 2D course 3 and the second marks village course 5.
		PlayerPrefs.SetInt("level_done_1_3_2d", 1);
		PlayerPrefs.SetInt("level_done_2_5", 1);
		Do("load MainMenu", "click BUTTON_LEVEL_1_DESERT_2D");
		Assert.True(Shown("chooseLevelWindow_2D"));
		Assert.False(Shown("BaseMenuWindow"));
		Assert.Equal("desert_2d", BBStaticVariable.levelToLoad);
		Assert.True(BBStaticVariable.currentLevelCourseIS_2D);
		// Course buttons are named by their course number. Finished courses are tinted green and
		// the rest white.
		Assert.Equal(Color.green, GameObject.Find("3").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, GameObject.Find("5").GetComponent<UISprite>().color);

		// Village has no 2D flag, so only the plain village key applies: course 5 turns green and
		// course 3 stays white.
		Do("load MainMenu", "click BUTTON_LEVEL_1_VILLAGE");
		Assert.Equal(2, BBStaticVariable.currentLevelNAME_Code);
		Assert.False(BBStaticVariable.currentLevelCourseIS_2D);
		Assert.Equal(Color.green, GameObject.Find("5").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, GameObject.Find("3").GetComponent<UISprite>().color);
		// The scene's back button shows the base menu again; desert and village share the buttons.
		GameObject.Find("MenuController").GetComponent<BBmenuController>().BaseMenuWindow.SetActive(true);
		// Plain desert reads level_done_1_5, which is unset, so the shared button 5 goes back to
		// white.
		Do("click BUTTON_LEVEL_1_DESERT");
		Assert.Equal(Color.white, GameObject.Find("5").GetComponent<UISprite>().color);
	}

	[Fact]
	public void AvatarChoiceIsSavedAndRidden()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		// Two horse colour clicks leave code 2 and one jockey colour click leaves code 1.
		Do("load MainMenu", "click BUTTON_CUSTOMIZE_AVATAR", "click ArabianHORSERazzaSelected",
			"click ArabianHORSEChangeColor", "click ArabianHORSEChangeColor", "click ArabianJOKEYChangeColor", "click ChangeColorSET_DONE");
		Assert.Equal("ARAB", PlayerPrefs.GetString("HORSE_RAZZA_SELECTED"));
		Assert.Equal(2, PlayerPrefs.GetInt("HORSE_COLOR_CODE"));
		Assert.Equal(1, PlayerPrefs.GetInt("JOKEY_COLOR_CODE"));
		Assert.False(Shown("CustomizeWindow"));
		Assert.True(Shown("BaseMenuWindow"));

		// The saved breed and colours are expected to be applied when a level loads: the player
		// object, horse texture arabian_2 and jockey texture jokey_1.
		Do("click BUTTON_LEVEL_1_DESERT", "click 1", "wait 0.1");
		Assert.Equal("playerArabian", GameObject.FindGameObjectWithTag("Player").name);
		Assert.Equal("arabian_2", GameObject.Find("HorseMesh").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
		Assert.Equal("jokey_1", GameObject.Find("JockeyMesh").GetComponent<SkinnedMeshRenderer>().material.mainTexture.name);
	}

	[Fact]
	public void ChatPollsShowsTheLastFiveAndSendsWithTheNickname()
	{
		// Table returns the live list the fake server reads and writes. Rows added here are what
		// the menu polls, and rows the menu inserts appear here.
		List<Dictionary<string, string>> messages = server.Table("message_blog");
		for (int i = 1; i <= 6; i++) messages.Add(new Dictionary<string, string> { { "message", "m" + i } });
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		Do("load MainMenu", "wait 0.1");
		// The single-message label shows the newest row, m6.
		Assert.Equal("m6", Text("LabelSingleMessage"));
		Assert.Equal(Color.red, GameObject.Find("SpriteSingleMessageView").GetComponent<UISprite>().color);

		Do("click BUTTON_CHAT");
		Assert.True(BBStaticVariable.isChating);
		// The chat window lists the five newest rows, newest first, each ending in CRLF, so m1 is
		// left out.
		Assert.Equal("m6\r\nm5\r\nm4\r\nm3\r\nm2\r\n", Text("LabelBlogMessages_5"));
		Do("click BUTTON_CHAT");
		Assert.False(Shown("LabelBlogMessages_5"));
		Assert.False(BBStaticVariable.isChating);

		// Sending puts the nickname and " : " in front of the text. The message is stored as index
		// 6, after the six seeded rows, and the chat window closes.
		Do("click BUTTON_CHAT", "send ChatInput gotBlogInsert hello all");
		Assert.Equal("Alice : hello all", messages[6]["message"]);
		Assert.False(Shown("LabelBlogMessages_5"));
		Assert.False(BBStaticVariable.isChating);
		// The single-message label only picks up the new row on a later poll, which 15 seconds of
		// game time is expected to reach.
		Do("wait 15");
		Assert.Equal("Alice : hello all", Text("LabelSingleMessage"));
	}

	[Fact]
	public void PlayGamesPanelWorksOnlyOnceSignedIn()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		// Before sign-in, the achievements button brings up the login button and logs no
		// achievements call.
		Do("load MainMenu", "click BUTTON_GPlayService", "click BUTTON_GPlayServiceAchievement");
		Assert.True(Shown("BUTTON_GPlayLogin"));
		Assert.False(Logged("PlayGameServices achievements"));

		// After login, the same buttons reach PlayGameServices, as the entries in Host.log show.
		Do("click BUTTON_GPlayLogin", "click BUTTON_GPlayServiceAchievement", "click BUTTON_GPlayServiceLeaderBoard", "click BUTTON_GPlayServiceSHARE");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(Logged("PlayGameServices achievements"));
		Assert.True(Logged("PlayGameServices share: "));
		Do("click BUTTON_GPlayClose");
		Assert.False(Shown("GPlayWindow"));
		Assert.True(Shown("BaseMenuWindow"));
		// Reopening the panel after sign-in must skip the login button, and no step may log an
		// ERROR.
		Do("click BUTTON_GPlayService", "click BUTTON_GPlayClose", "click BUTTON_GPlayService");
		Assert.False(Shown("BUTTON_GPlayLogin"));
		Assert.False(Logged("ERROR"));
	}

	[Fact]
	public void RankingWindowShowsTheCourseRankingAndCourseButtonsStillRace()
	{
		// Ranking rows are listed by ascending score, so Bob's 20 comes before Alice's 30.
		server.Table("level_1_4").Add(new Dictionary<string, string> { { "nickname", "Alice" }, { "unique_id", "a" }, { "score", "30" } });
		server.Table("level_1_4").Add(new Dictionary<string, string> { { "nickname", "Bob" }, { "unique_id", "b" }, { "score", "20" } });
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		// In ranking mode a course button shows that course's table and the game stays on
		// MainMenu.
		Do("load MainMenu", "click BUTTON_RANKING", "click 4", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("Ranking\nJumping Course 4\n1. Bob : 20\n2. Alice : 30", Text("BBPanelViewRanking"));

		// After MainMenu is reloaded and a level is chosen, course 4 loads desert as usual.
		Do("load MainMenu", "click BUTTON_LEVEL_1_DESERT", "click 4", "wait 0.1");
		Assert.Equal("desert", Application.loadedLevelName);
	}

	[Fact]
	public void LinksOpenTheOtherGamesStorePages()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		Do("load MainMenu", "click BUTTON_ShowJumping_1", "click BUTTON_ShowJumping_2");
		// Only the start of the store address is matched. The two buttons must open different
		// pages.
		string[] opened = Host.log.Where(m => m.StartsWith("OpenURL https://play.google.com/store/apps/details?id=")).ToArray();
		Assert.Equal(2, opened.Distinct().Count());
	}
}
