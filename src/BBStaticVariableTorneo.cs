using UnityEngine;

/// <summary>
/// The current tournament race, handed from the tournament lobby scene to the race scene through
/// static fields like BBStaticVariable; by default there is no tournament race.
/// </summary>
public class BBStaticVariableTorneo
{
	public static bool isATorneoRace;
	/// <summary>
	/// "A", "B", "Q" or "F": the group of the elimination race being played.
	/// </summary>
	public static string currentPlayingEliminationRaceGROUP=string.Empty;
	public static string currentPlayingEliminationRaceCode=string.Empty;
	public static bool isTournamentOver;
}
