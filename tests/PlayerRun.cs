using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class PlayerRun
{
    // Runs the built player (Player.dll beside this test assembly) on the scene with the commands, then quit;
    // returns everything it printed.
    public static string Play(string scene, params string[] commands)
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "Player.dll");
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        using (Process p = Process.Start(info))
        {
            var output = p.StandardOutput.ReadToEndAsync();
            var error = p.StandardError.ReadToEndAsync();
            foreach (string c in commands.Append("quit"))
                p.StandardInput.WriteLine(c);
            p.StandardInput.Close();
            if (!p.WaitForExit(60000))
            {
                p.Kill();
                throw new TimeoutException("player on " + scene + " ran over 60 s");
            }
            return output.Result + error.Result;
        }
    }

    // The lines of the output whose text after "[T] " starts with the given words.
    public static string[] Lines(string output, string start)
    {
        return output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0 && l.Substring(l.IndexOf(']') + 2).StartsWith(start)).ToArray();
    }

    public static float Time(string line)
    {
        return float.Parse(line.Substring(1, line.IndexOf(']') - 1), System.Globalization.CultureInfo.InvariantCulture);
    }
}
