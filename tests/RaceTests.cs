/*
 * Plays courses with scripted input, then checks timing, penalties, race validity, score posting,
 * replay upload and replay playback, in both the 3D and 2D variants. Most tests call ToCourse,
 * then Ride or Begin plus Finish, then read labels, PlayerPrefs and the fake server's tables and
 * files. Timing depends on game-time waits: the start button is expected within the 6-second wait
 * used throughout, and Finish waits 3 seconds after the finish trigger before anything is read.
 * Score tables are named level_<level>_<course>, with _2d added for the 2D variant.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Reads the whole-second race time from its label. int.Parse throws if the label is not an
	/// integer.
	/// </summary>
	static int Seconds() { return int.Parse(Text("LabelSecondsCounter")); }
	/// <summary>
	/// Returns the heading in degrees from the forward vector: 0 when facing +z and 90 when facing
	/// +x.
	/// </summary>
	static double Heading(Transform t) { return System.Math.Atan2(t.forward.x, t.forward.z) * 180 / System.Math.PI; }

	[Fact]
	public void CourseButtonLoadsTheLevelWithThatCourse()
	{
		ToCourse("BUTTON_LEVEL_1_VILLAGE", 5);
		Assert.Equal("village", Application.loadedLevelName);
		Assert.True(Shown("percorso_5"));
		Assert.False(Shown("percorso_4"));
		// Only the chosen course's controls carry the race trigger tag, one for each control that
		// Scenes.ControlsOf counts.
		Assert.Equal(Scenes.ControlsOf(5), GameObject.FindGameObjectsWithTag("raceControlTrigger").Length);
		Assert.True(Shown("obstacles_5(Clone)"));
		Assert.Equal("Obstacle Courses\nVillage\nJumping Course\n5", Text("LabelLEVEL_INFO"));
		// Village is level 2, so course 5 scores into level_2_5.
		Assert.Equal("level_2_5", GameObject.Find("GameController").GetComponent<BBGameController>().currentTableForScore);
	}

	[Fact]
	public void ValidRaceScoresPostsAndUploadsTheBestReplay()
	{
		List<string> addresses = new List<string>();
		// Records every requested address and still answers each request through the fake server.
		Host.requestHandler = (url, form) => { addresses.Add(url); return server.Answer(url, form); };
		ToCourse("BUTTON_LEVEL_1_DESERT", 3);
		Do("wait 6");
		Assert.True(Shown("ButtonSTART_RACE"));
		// There is no stored best on the server, so there is no world-best replay button.
		Assert.False(Shown("ButtonPLAY_BEST_PLAYER"));
		Do("click ButtonSTART_RACE");
		Assert.True(GameObject.Find("Gate").GetComponent<Animation>().IsPlaying("OpenGate"));
		Do("enter StartTrigger");
		Assert.True(GameObject.Find("GateRitorno").GetComponent<Animation>().IsPlaying("OpenGateRitorno"));
		Finish(3, 12);
		int score = Seconds();
		// A 12-second wait plus the jumps pushes the counter past 10, which posting requires.
		Assert.True(score > 10);
		// With no penalty, the score shown equals the counter.
		Assert.Equal("Good RACE\nScore : Seconds + (penalty x 4)\n" + score, Text("LabelMESSAGE_HIDE"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_done_1_3"));
		Assert.Equal(score.ToString(), server.Table("level_1_3")[0]["score"]);
		Assert.Equal("Alice", server.Table("level_1_3")[0]["nickname"]);
		// The replay is uploaded as four files named <uid>_<table>_<part>.txt.
		foreach (string part in new[] { "POS", "QUA", "ANI", "JUM" })
			Assert.True(server.files.ContainsKey(Uid + "_level_1_3_" + part + ".txt"));
		Assert.True(Shown("ButtonGoToMenu"));
		Assert.True(Shown("ButtonREPLAY_RACE"));
		// Every upload request must go to the one replay address.
		Assert.All(addresses.FindAll(a => a.Contains("ES2.php")), a => Assert.Equal("https://www.replayserver.example/showjumping2d/ES2.php", a));
	}

	[Fact]
	public void FailedReplayUploadStillShowsTheMenuButton()
	{
		// Bob's 99 is slower than this run, so the new run is posted and the table ends with two
		// rows.
		server.Table("level_1_3").Add(new Dictionary<string, string> { { "nickname", "Bob" }, { "unique_id", "bob-id" }, { "score", "99" } });
		// Replay requests get a null answer so the upload fails, while every other request is
		// answered normally.
		Host.requestHandler = (url, form) => url.Contains("ES2.php") ? null : server.Answer(url, form);
		ToCourse("BUTTON_LEVEL_1_DESERT", 3);
		Ride(3, 12);
		Assert.Equal(2, server.Table("level_1_3").Count);
		Assert.True(Shown("ButtonGoToMenu"));
	}

	[Fact]
	public void Race2DStartsTheHorseAndReportsToPlayGames()
	{
		// Signing in first lets the finish unlock the achievement and submit the score.
		PlayGameServices.authenticate();
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 2);
		Do("wait 6");
		// In 2D the horse is held until the start button is clicked. The click sets canMove and
		// puts the horse straight into gallop.
		Assert.False(Horse().canMove);
		Do("click ButtonSTART_RACE");
		Assert.True(Horse().canMove);
		Assert.Equal(BBRecordingSystem.HorseState.gallop, Horse().horseState);
		Do("enter StartTrigger");
		Finish(2, 11);
		Assert.Equal(1, PlayerPrefs.GetInt("level_done_1_2_2d"));
		Assert.Contains("YOUR_ACHIEVEMENT_ID_2", PlayGameServices.unlockedAchievements);
		// The leaderboard receives the same seconds value the counter shows.
		Assert.Equal(Seconds(), PlayGameServices.submittedScores["YOUR_LEADERBOARD_ID_2"]);
		Assert.Single(server.Table("level_1_2_2d"));
		// Finishing stops the horse again.
		Assert.False(Horse().canMove);
	}

	[Fact]
	public void ControlOutOfOrderAndMissedControlsMakeTheRaceInvalid()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		// Jumping control_2 before control_1 makes the race invalid at once.
		Do("wait 6", "click ButtonSTART_RACE", "enter StartTrigger", "key Space", "enter control_2");
		Assert.Equal("INVALID RACE", Text("LabelMESSAGE_HIDE"));
		// The message clears once a little over 6 seconds have passed.
		Do("wait 6.1");
		Assert.Equal(string.Empty, Text("LabelMESSAGE_HIDE"));
		// Riding the rest of the course does not undo this: the finish adds Some Obstacle Missed,
		// and nothing is marked done or posted.
		Do("key Space", "enter control_1", "wait 12", "enter FinishTrigger", "wait 3");
		Assert.Equal("INVALID RACE\nSome Obstacle Missed", Text("LabelMESSAGE_HIDE"));
		Assert.True(Shown("ButtonOK_GOTOMAIN_MENU"));
		Assert.False(PlayerPrefs.HasKey("level_done_1_3_2d"));
		Assert.Empty(server.Table("level_1_3_2d"));
	}

	[Fact]
	public void ControlPassedWithoutJumpingCostsFourSeconds()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		// control_1 is entered without pressing Space, which costs one penalty. The counter is
		// read after control_2.
		Do("wait 6", "click ButtonSTART_RACE", "enter StartTrigger", "enter control_1", "wait 1.5", "key Space", "enter control_2");
		Assert.Equal("1", Text("LabelPenaltyCounter"));
		Do("wait 1.5", "key Space", "enter control_3", "wait 10", "enter FinishTrigger");
		Assert.Equal("1", Text("LabelPenaltyCounter"));
		// Each penalty adds 4 seconds: with one penalty and a counter of 14, the shown score is
		// 18.
		Assert.EndsWith("\n" + (Seconds() + 4), Text("LabelMESSAGE_HIDE"));
	}

	[Fact]
	public void ScoreIsPostedOnlyWithARealNicknameAndOverTen()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		// The nickname changes after the menu has loaded, so the race still runs but the Anonymous
		// name keeps the score off the server.
		PlayerPrefs.SetString("PlayerNickName", "Anonymous7");
		Ride(3, 12);
		Assert.StartsWith("Good RACE", Text("LabelMESSAGE_HIDE"));
		Assert.True(Shown("ButtonGoToMenu"));
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		// A 3-second ride leaves the counter at 10 or below, so the course is marked done but no
		// row and no replay file are posted.
		Ride(3, 3);
		Assert.True(Seconds() <= 10);
		Assert.Equal(1, PlayerPrefs.GetInt("level_done_1_3_2d"));
		Assert.Empty(server.Table("level_1_3_2d"));
		Assert.Empty(server.files);
	}

	[Fact]
	public void SlowerRaceIsNotStoredAndStopsTheWait()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		Ride(3, 12);
		// The first run sets the stored best. The 15-second run is slower, so the stored row stays
		// unchanged and the wait label is gone.
		string best = server.Table("level_1_3_2d")[0]["score"];
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		Ride(3, 15);
		Assert.Single(server.Table("level_1_3_2d"));
		Assert.Equal(best, server.Table("level_1_3_2d")[0]["score"]);
		Assert.False(Shown("LabelPLEASE_WAIT"));
	}

	[Fact]
	public void PauseStopsTheTimerAndMenuButtonAndEscapeLeave()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		// Pausing at 2.5 seconds freezes the counter at 2 while 3 more seconds pass. After
		// unpausing, 1 more second brings it to 3.
		Do("wait 6", "click ButtonSTART_RACE", "enter StartTrigger", "wait 2.5", "click ButtonPAUSE");
		Assert.True(Shown("LabelGamePaused"));
		Do("wait 3");
		Assert.Equal(2, Seconds());
		Do("click ButtonPAUSE", "wait 1");
		Assert.False(Shown("LabelGamePaused"));
		Assert.Equal(3, Seconds());
		Do("click ButtonMAIN_MENU", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Escape inside a level also returns to MainMenu.
		Do("click BUTTON_LEVEL_1_DESERT", "click 1", "wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving from a paused race must not leave the next level frozen: after course 3 loads
		// and 10 seconds pass, the start button is showing.
		Do("click BUTTON_LEVEL_1_DESERT", "click 2", "wait 6", "click ButtonSTART_RACE", "enter StartTrigger", "click ButtonPAUSE", "click ButtonMAIN_MENU", "wait 0.1");
		Do("click BUTTON_LEVEL_1_DESERT", "click 3", "wait 10");
		Assert.True(Shown("ButtonSTART_RACE"));
	}

	[Fact]
	public void ReplayPlaysThePlayersOwnRace()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT", 3);
		Ride(3, 12);
		// The replay puts the horse back at the start trigger with canMove off and drives it from
		// the recording.
		Do("click ButtonREPLAY_RACE");
		Assert.Equal(GameObject.Find("StartTrigger").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.False(Horse().canMove);
		// After 20 seconds the replayed horse is at control_3's position.
		Do("wait 20");
		Assert.Equal(GameObject.Find("control_3").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Do("enter FinishTrigger");
		Assert.True(Shown("ButtonOK_GOTOMAIN_MENU"));
		Assert.False(Shown("ButtonREPLAY_RACE"));
		// Watching the replay posts no new row.
		Assert.Single(server.Table("level_1_3"));
	}

	[Fact]
	public void WorldBestReplayIsDownloadedAndPlayed()
	{
		// Bob rides first under his own id, so his run becomes the stored best and his replay
		// files are uploaded.
		PlayerPrefs.SetString("MY_UNIQUE_IDENTIFIER", "bob-id");
		ToCourse("BUTTON_LEVEL_1_DESERT", 3, "Bob");
		Ride(3, 12);
		// Clearing the done flag shows that watching the best replay does not mark the course as
		// finished.
		PlayerPrefs.SetInt("level_done_1_3", 0);
		PlayerPrefs.SetString("MY_UNIQUE_IDENTIFIER", "alice-id");
		ToCourse("BUTTON_LEVEL_1_DESERT", 3);
		// Eight seconds leave time for the best replay to download before both buttons show.
		Do("wait 8");
		Assert.True(Shown("ButtonPLAY_BEST_PLAYER"));
		Assert.True(Shown("ButtonSTART_RACE"));
		Do("click ButtonPLAY_BEST_PLAYER");
		Assert.Equal(GameObject.Find("StartTrigger").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Do("wait 20");
		Assert.Equal(GameObject.Find("control_3").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Do("enter FinishTrigger");
		Assert.Equal("World Best\nBob : " + server.Table("level_1_3")[0]["score"], Text("LabelWorldBest"));
		Assert.Equal(0, PlayerPrefs.GetInt("level_done_1_3"));
	}

	[Fact]
	public void WorldBestWithoutReplayOnTheServerIsDeleted()
	{
		// This best row has no replay files on the server. While the check runs, the wait label
		// hides the start button. The level then deletes the row and offers only the start button.
		server.Table("level_1_3").Add(new Dictionary<string, string> { { "nickname", "Bob" }, { "unique_id", "bob-id" }, { "score", "20" } });
		ToCourse("BUTTON_LEVEL_1_DESERT", 3);
		Do("wait 4");
		Assert.True(Shown("LabelPLEASE_WAIT"));
		Assert.False(Shown("ButtonSTART_RACE"));
		Do("wait 2");
		Assert.Empty(server.Table("level_1_3"));
		Assert.True(Shown("ButtonSTART_RACE"));
		Assert.False(Shown("ButtonPLAY_BEST_PLAYER"));
		Assert.False(Shown("LabelPLEASE_WAIT"));
	}

	[Fact]
	public void CustomCourseIsBuiltFromTheSavedItems()
	{
		// The number in each key picks a createSlot position, and the value names the obstacle
		// object placed there.
		PlayerPrefs.SetString("createItem_2", "ostacolo_5(Clone)");
		PlayerPrefs.SetString("createItem_7", "ostacolo_1(Clone)");
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		Do("load MainMenu", "click BUTTON_PLAY_YOUR_COURSE", "wait 0.1");
		Assert.Equal("desert_2d", Application.loadedLevelName);
		Assert.Equal("Obstacle Courses\nYour Custom Race", Text("LabelLEVEL_INFO"));
		Assert.Equal(GameObject.Find("createSlot_2").transform.position, GameObject.Find("ostacolo_5(Clone)").transform.position);
		Assert.Equal(GameObject.Find("createSlot_7").transform.position, GameObject.Find("ostacolo_1(Clone)").transform.position);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("raceControlTrigger").Length);
		// ostacolo_5(Clone) is entered without pressing Space, so the custom race counts one
		// penalty but stays valid.
		Do("click ButtonSTART_RACE", "enter StartTrigger", "enter ostacolo_5(Clone)", "key Space", "enter ostacolo_1(Clone)", "enter FinishTrigger");
		Assert.Equal("1", Text("LabelPenaltyCounter"));
		Assert.StartsWith("Good RACE", Text("LabelMESSAGE_HIDE"));
	}

	[Fact]
	public void HorseGaitsAndSteeringFollowTheSavedSettings()
	{
		// These saved turn settings, 0.3 and 50, govern the tilt steering below.
		PlayerPrefs.SetString("turnAtValue", "0.3");
		PlayerPrefs.SetString("turnSpeedValue", "50");
		ToCourse("BUTTON_LEVEL_1_DESERT", 1);
		Transform horse = GameObject.FindGameObjectWithTag("Player").transform;
		Animation animation = horse.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("Idle03"));
		// Each UpArrow steps the gait up. One step gives Tarsus and sound state 1, and five steps
		// reach gallop and sound state 2.
		Do("key UpArrow");
		Assert.True(animation.IsPlaying("Tarsus"));
		Assert.Equal(1, horse.GetComponent<BBsoundController>().horseState);
		Do("key UpArrow", "key UpArrow", "key UpArrow", "key UpArrow");
		Assert.Equal(BBRecordingSystem.HorseState.gallop, Horse().horseState);
		Assert.True(animation.IsPlaying("Gallop"));
		Assert.Equal(2, horse.GetComponent<BBsoundController>().horseState);

		float z = horse.position.z;
		// A tilt of 0.2 is below the turn-at value of 0.3, so the horse keeps going straight along
		// z, about 12 units in one second.
		Do("tilt 0.2", "wait 1");
		Assert.Equal(100, horse.position.x, 0.01);
		Assert.Equal(z + 12, horse.position.z, 0.5);
		// A tilt of 0.5 is past the threshold, and 1.78 seconds of it turns the horse to a heading
		// of 90, along +x.
		Do("tilt 0.5", "wait 1.78", "tilt 0");
		Assert.Equal(90, Heading(horse), 0.5);

		// Space starts a jump with sound state 3, and the jump is over within one second.
		Do("key Space");
		Assert.True(Horse().isJumping);
		Assert.Equal(3, horse.GetComponent<BBsoundController>().horseState);
		Do("wait 1");
		Assert.False(Horse().isJumping);

		// With the gyroscope off, tilt no longer steers. While chatting, DownArrow is ignored, so
		// the gait stays at gallop.
		BBStaticVariable.useGyroscope = false;
		Do("tilt -0.9", "wait 1");
		Assert.Equal(90, Heading(horse), 0.5);
		BBStaticVariable.isChating = true;
		Do("key DownArrow");
		Assert.Equal(BBRecordingSystem.HorseState.gallop, Horse().horseState);
	}

	[Fact]
	public void PersonalFlagComesFromTheSavedCountryCode()
	{
		// A country code with no matching flag is expected to give the texture named NULL.
		PlayerPrefs.SetString("countryCode", "XX");
		ToCourse("BUTTON_LEVEL_1_DESERT", 1);
		Do("wait 2");
		Assert.Equal("NULL", GameObject.Find("PersonalFlag").GetComponent<MeshRenderer>().material.mainTexture.name);
	}

	[Fact]
	public void JKeySavesNumberedScreenshots()
	{
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 1);
		// Each J press writes a new screenshot to Host.dataFolder. Files are numbered from 0 and
		// include the resolution and the scene name.
		Do("key J", "key J");
		Assert.True(File.Exists(Path.Combine(Host.dataFolder, "_Screenshot_1280_720__desert_2d_0.png")));
		Assert.True(File.Exists(Path.Combine(Host.dataFolder, "_Screenshot_1280_720__desert_2d_1.png")));
	}
}
