// Stand-in for the game's PHP servers (scores, replay files, chat, tournament): one in-process
// request handler that answers each page by its file name from plain in-memory tables of rows,
// computing every answer from what it was sent and what it holds. The host installs Answer as
// WWW's request handler; a tournament's races and players are rows that its lobby lays out.
using System;
using System.Collections.Generic;
using System.Linq;

public class GameServers
{
	public readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();
	public readonly Dictionary<string, string> files = new Dictionary<string, string>();

	public List<Dictionary<string, string>> Table(string name)
	{
		List<Dictionary<string, string>> rows;
		if (!tables.TryGetValue(name, out rows)) tables[name] = rows = new List<Dictionary<string, string>>();
		return rows;
	}

	static string Get(Dictionary<string, string> row, string key)
	{
		string v;
		return row.TryGetValue(key, out v) ? v : string.Empty;
	}

	// Answers one request; null for a page it does not serve.
	public string Answer(string url, Dictionary<string, string> form)
	{
		Uri uri = new Uri(url);
		Func<string, string> f = k => Get(form, k);
		Func<List<Dictionary<string, string>>> group = () => Table(f("group") == "B" ? f("mytableb") : f("mytablea"));
		Dictionary<string, string> row;
		switch (uri.Segments.Last()) {
		case "get_best_score.php":
			row = Table(f("mytable")).OrderBy(r => int.Parse(r["score"])).FirstOrDefault();
			return row == null ? string.Empty : row["score"] + ":" + row["unique_id"] + ":" + row["nickname"];
		case "insert_score.php":
			// One row a player in each table, kept only while it is the player's best.
			row = Table(f("mytable")).FirstOrDefault(r => r["unique_id"] == f("unique_id"));
			if (row != null && int.Parse(row["score"]) <= int.Parse(f("score"))) return "0";
			if (row == null) Table(f("mytable")).Add(row = new Dictionary<string, string>());
			row["nickname"] = f("nickname");
			row["unique_id"] = f("unique_id");
			row["score"] = f("score");
			return "1";
		case "get_ranking.php":
			return string.Join("\n", Table(f("mytable")).OrderBy(r => int.Parse(r["score"])).Select((r, i) => (i + 1) + ". " + r["nickname"] + " : " + r["score"]));
		case "delete_by_nick.php":
			return Table(f("tablename")).RemoveAll(r => r["nickname"] == f("nickname")).ToString();
		case "ES2.php":
			string name = f("webfilename");
			if (form.ContainsKey("data")) { files[name] = f("data"); return "OK"; }
			return files.ContainsKey(name) ? files[name] : "ES2 error 05 file not found: " + name;
		case "insert_message.php":
			Table("message_blog").Add(new Dictionary<string, string> { { "message", f("message") } });
			return "OK";
		case "get_blog_message.php":
			// The latest messages first, each ending in a line break.
			return string.Concat(Table(f("mytable")).AsEnumerable().Reverse().Take(int.Parse(f("limit"))).Select(r => r["message"] + "\r\n"));
		case "update_result_elimination_race.php":
			row = group().FirstOrDefault(r => Get(r, "racecode") == f("racecode"));
			if (row == null) return "0";
			row["score_" + f("playerposition")] = f("score");
			return "1";
		case "chech_number_of_record_in_table_filtered_uniqid.php":
			// The races run by unique_id at position is_for_pos: their count, then "racecode:score_1:score_2" lines.
			string pos = f("is_for_pos");
			List<string> races = Table(f("mytable")).Where(r => Get(r, "unique_id_" + pos) == f("unique_id") && Get(r, "score_" + pos) != string.Empty)
				.Select(r => Get(r, "racecode") + ":" + Get(r, "score_1") + ":" + Get(r, "score_2")).ToList();
			return races.Count + "\n" + string.Join("\n", races);
		case "updateTorneoDATA_bookingTable.php":
			row = group().FirstOrDefault(r => Get(r, "unique_id") == f("unique_id"));
			if (row == null) group().Add(row = new Dictionary<string, string> { { "unique_id", f("unique_id") } });
			row["score"] = f("score");
			row["completed"] = f("completed");
			return "1";
		case "check_if_elimination_round_is_done.php":
			return Table(f("mytable")).Count(r => Get(r, "completed") == "1").ToString();
		case "get_main_torneo_active_code.php":
			row = Table(f("mytable")).FirstOrDefault();
			return row == null ? "0" : Get(row, "torneo_active_code");
		case "set_main_torneo_controller_state_code.php":
			if (Table(f("mytable")).Count == 0) Table(f("mytable")).Add(new Dictionary<string, string>());
			Table(f("mytable"))[0]["torneo_active_code"] = f("torneo_active_code");
			return "1";
		}
		return null;
	}
}
