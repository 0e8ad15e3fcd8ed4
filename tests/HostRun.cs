using System.Diagnostics;
using System.Text;

/// <summary>Starts the host as a person would, types the commands and returns what it printed.</summary>
static class HostRun
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "tamago-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string commands, string data = null, string lang = "ja", int seed = 1)
	{
		return RunProgram("host.dll", $"--lang {lang} --data \"{data ?? NewDataFolder()}\" --seed {seed}", commands);
	}

	public static string RunProgram(string dll, string args, string commands)
	{
		var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, dll)}\" {args}")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			StandardOutputEncoding = Encoding.UTF8,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		using Process p = Process.Start(info);
		p.StandardInput.Write(commands.Replace("\r", ""));
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		Assert.True(p.WaitForExit(120000), dll + " did not end");
		return output;
	}

	/// <summary>Starts a round from the title: the start button, then the tap that closes the manual.</summary>
	public const string StartRound = "click StartButton\nwait 1.2\n" + CloseManual;
	public const string CloseManual = "tap 320 400\nwait 1\n";

	/// <summary>Taps enough, fast enough, to crack the shell four times.</summary>
	public static readonly string OverTap = string.Concat(Enumerable.Repeat("tap 320 400\n", 16));

	/// <summary>Guards the next n attacks, tapping as each swing starts.</summary>
	public static string Guard(int n) { return string.Concat(Enumerable.Repeat("wait swing\ntap 320 400\n", n)); }
}
