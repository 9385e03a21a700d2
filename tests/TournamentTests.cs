/*
 * Runs tournament races with the tournament statics set by hand, then checks the rows the game
 * writes to the fake server's torneo tables. Play marks the race as a tournament, stores the
 * player's id as me along with their position in the race, then rides desert 2D course 3 in 12
 * seconds. The saved position, 1 or 2, decides whether the time lands in score_1 or score_2 of the
 * race row. The tests then check the player's group total, whether the group is completed and the
 * controller's active code.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TournamentTests : GameTest
{
	/// <summary>
	/// Builds a row from alternating key and value arguments. An odd count throws on the missing
	/// value.
	/// </summary>
	static Dictionary<string, string> Row(params string[] pairs)
	{
		Dictionary<string, string> row = new Dictionary<string, string>();
		for (int i = 0; i < pairs.Length; i += 2) row[pairs[i]] = pairs[i + 1];
		return row;
	}

	void Play(string group, string code, string position)
	{
		BBStaticVariableTorneo.isATorneoRace = true;
		BBStaticVariableTorneo.currentPlayingEliminationRaceGROUP = group;
		BBStaticVariableTorneo.currentPlayingEliminationRaceCode = code;
		PlayerPrefs.SetString("MY_UNIQUE_IDENTIFIER", "me");
		// The position saved under the race code picks the side, 1 or 2, that the player's score
		// is written to.
		PlayerPrefs.SetString("MyEliminationRacesCode_" + code + "_POS", position);
		ToCourse("BUTTON_LEVEL_1_DESERT_2D", 3);
		Assert.True(Shown("LabelISTournamentRACE"));
		Ride(3, 12);
	}

	[Fact]
	public void RaceResultTotalsTheGroupRacesAndChecksTheRound()
	{
		List<Dictionary<string, string>> races = server.Table("torneo_a_races");
		// The player is in three group A races. A1 and A3 already hold 30 and 25, and A2 is the
		// race ridden.
		races.Add(Row("racecode", "A1", "unique_id_1", "me", "score_1", "30"));
		races.Add(Row("racecode", "A2", "unique_id_1", "me", "unique_id_2", "rival"));
		races.Add(Row("racecode", "A3", "unique_id_2", "me", "score_2", "25"));
		// Four quarter players marked completed are seeded before the round check.
		for (int i = 0; i < 4; i++) server.Table("torneo_quarter_players").Add(Row("unique_id", "q" + i, "completed", "1"));
		Play("A", "A2", "1");
		int score = int.Parse(races[1]["score_1"]);
		Assert.EndsWith("\n" + score, GameObject.Find("LabelMESSAGE_HIDE").GetComponent<UILabel>().text);
		Dictionary<string, string> me = server.Table("torneo_a_players")[0];
		// The total sums the player's scores over the group: 30 + 13 + 25 = 68 for a 13-second
		// run. completed is 1 because every race has a score.
		Assert.Equal((30 + score + 25).ToString(), me["score"]);
		Assert.Equal("1", me["completed"]);
		Assert.Equal("6", server.Table("torneo_main_controller")[0]["torneo_active_code"]);
		Do("wait 3");
		Assert.True(Shown("ButtonGoToMenu"));
	}

	[Fact]
	public void UnfinishedGroupIsBookedNotCompleted()
	{
		// Only B1 gets a score, so the total equals that score, the group stays uncompleted and no
		// controller row is written.
		server.Table("torneo_b_races").Add(Row("racecode", "B1", "unique_id_2", "me"));
		server.Table("torneo_b_races").Add(Row("racecode", "B2", "unique_id_1", "me"));
		server.Table("torneo_b_races").Add(Row("racecode", "B3", "unique_id_1", "me"));
		for (int i = 0; i < 4; i++) server.Table("torneo_quarter_players").Add(Row("unique_id", "q" + i, "completed", "1"));
		Play("B", "B1", "2");
		Dictionary<string, string> me = server.Table("torneo_b_players")[0];
		Assert.Equal(server.Table("torneo_b_races")[0]["score_2"], me["score"]);
		Assert.Equal("0", me["completed"]);
		Assert.Empty(server.Table("torneo_main_controller"));
	}

	[Fact]
	public void FinalRaceEndsTheTournament()
	{
		// One final player is already done with 40. The player's run completes the final, ends the
		// tournament and sets the active code to 7.
		server.Table("torneo_final_races").Add(Row("racecode", "F1", "unique_id_1", "rival", "unique_id_2", "me", "score_1", "40"));
		server.Table("torneo_final_players").Add(Row("unique_id", "rival", "score", "40", "completed", "1"));
		Play("F", "F1", "2");
		Assert.Equal("1", server.Table("torneo_final_players")[1]["completed"]);
		Assert.True(BBStaticVariableTorneo.isTournamentOver);
		Assert.Equal(1, PlayerPrefs.GetInt("isTournamentOver"));
		Assert.Equal("7", server.Table("torneo_main_controller")[0]["torneo_active_code"]);
	}
}
