using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the host as a player would: a fresh process, a prefs file, commands on standard input.
/// </summary>
public static class HostRun
{
	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid().ToString("N") + ".json");
	}

	public static string Run(string prefs, params string[] commands)
	{
		var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --prefs \"" + prefs + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		using (Process p = Process.Start(psi))
		{
			var output = p.StandardOutput.ReadToEndAsync();
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			p.StandardInput.Close();
			p.WaitForExit(120000);
			return output.Result;
		}
	}

	/// <summary>The output from the first "from" up to the next "to" after it.</summary>
	public static string Between(string output, string from, string to)
	{
		int a = output.IndexOf(from);
		int b = output.IndexOf(to, a + 1);
		return output.Substring(a, (b < 0 ? output.Length : b) - a);
	}

	/// <summary>What the last "show" printed.</summary>
	public static string LastScreen(string output)
	{
		int i = output.LastIndexOf("> show");
		int end = output.IndexOf("\n> ", i + 1);
		return end < 0 ? output.Substring(i) : output.Substring(i, end - i);
	}
}

/// <summary>
/// Writes a prefs file as a player's earlier runs would have left it.
/// </summary>
public static class SavedPrefs
{
	public static readonly object gate = new object();

	public static string Write(System.Action fill)
	{
		string path = HostRun.NewPrefs();
		lock (gate)
		{
			UnityEngine.PlayerPrefs.Open(path);
			fill();
			UnityEngine.PlayerPrefs.Save();
		}
		return path;
	}

	public static string TutorialDone(System.Action more = null)
	{
		return Write(() =>
		{
			UnityEngine.PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
			UnityEngine.PlayerPrefs.SetInt("FirstEnter", 1);
			UnityEngine.PlayerPrefs.SetString("EnterTick", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			if (more != null) more();
		});
	}
}
