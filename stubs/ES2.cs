// Stand-in for Easy Save 2's web calls: ES2Web uploads and downloads arrays through WWW to the
// ES2.php page (answered by the game-servers stand-in), and ES2.LoadArray reads a saved download
// back. Arrays of Vector3, Quaternion, bool and enums, one value a line, in a format of its own.
// The parameters after '?' in ES2Web's path are Easy Save's settings (file name, user, password,
// tag): they go in the request's body, not in its address.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class ES2Web
{
	readonly string url;
	readonly WWWForm settings = new WWWForm();
	public bool isError;
	public string errorCode = string.Empty;
	public string error = string.Empty;
	public string text = string.Empty;

	public ES2Web(string path)
	{
		string[] parts = path.Split('?', 2);
		url = parts[0];
		if (parts.Length > 1)
			foreach (string[] pair in parts[1].Split('&').Select(p => p.Split('=', 2)))
				settings.AddField(pair[0], pair.Length > 1 ? pair[1] : string.Empty);
	}

	public IEnumerator Upload<T>(T[] data)
	{
		settings.AddField("data", ES2.Write(data));
		return Send(new WWW(url, settings));
	}

	public IEnumerator Download() { return Send(new WWW(url, settings)); }

	// The page answers "ES2 error NN message" when it fails, as a missing file ("05").
	IEnumerator Send(WWW www)
	{
		yield return www;
		text = www.text;
		if (!string.IsNullOrEmpty(www.error)) { isError = true; errorCode = "00"; error = www.error; }
		else if (text.StartsWith("ES2 error ")) { isError = true; errorCode = text.Substring(10, 2); error = text.Substring(13); }
	}

	public void SaveToFile(string path) { File.WriteAllText(Path.Combine(Application.persistentDataPath, path), text); }
}

public static class ES2
{
	// "file?tag=T": the file saved by ES2Web.SaveToFile.
	public static T[] LoadArray<T>(string identifier)
	{
		string path = Path.Combine(Application.persistentDataPath, identifier.Split('?')[0]);
		return File.ReadAllLines(path).Select(Parse<T>).ToArray();
	}

	internal static string Write<T>(T[] data) { return string.Join("\n", data.Select(v => Format(v))); }

	static string Format(object v)
	{
		if (v is Vector3) { Vector3 p = (Vector3)v; return Floats(p.x, p.y, p.z); }
		if (v is Quaternion) { Quaternion q = (Quaternion)v; return Floats(q.x, q.y, q.z, q.w); }
		if (v is Enum) return Convert.ToInt32(v).ToString();
		return v.ToString();
	}

	static string Floats(params float[] f) { return string.Join(" ", f.Select(x => x.ToString("R", CultureInfo.InvariantCulture))); }

	static T Parse<T>(string line)
	{
		float[] f = line.Split(' ').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ? x : 0).ToArray();
		if (typeof(T) == typeof(Vector3)) return (T)(object)new Vector3(f[0], f[1], f[2]);
		if (typeof(T) == typeof(Quaternion)) return (T)(object)new Quaternion(f[0], f[1], f[2], f[3]);
		if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), int.Parse(line));
		return (T)Convert.ChangeType(line, typeof(T), CultureInfo.InvariantCulture);
	}
}
