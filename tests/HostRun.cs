/*
 * Runs the built host as a separate dotnet process for one scripted session. Each call gets a
 * fresh data folder unless the caller passes one to share saved state across runs, and Play
 * returns everything the host printed.
 */
using System.Diagnostics;

namespace Tests;

/// <summary>Starts the game's host as a player would, types the commands and returns what it printed.</summary>
public static class HostRun
{
    public static string NewDataFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <param name="firebase">The JSON file Remote Config and the Database answer from (FIREBASE_DATA).</param>
    public static string Play(string commands, string data = null, string options = "", string firebase = null)
    {
        data ??= NewDataFolder();
        var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" --data \"{data}\" {options}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        if (firebase != null) info.Environment["FIREBASE_DATA"] = firebase;
        using var process = Process.Start(info);
        // Both streams are read asynchronously before any input is written, so a host that prints
        // a lot cannot block on a full pipe.
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        // quit ends the session, and closing input means no further commands follow.
        process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(120_000))
        {
            // After two minutes the host and its child processes are killed, and the output
            // gathered so far goes into the exception.
            process.Kill(true);
            throw new TimeoutException("the host did not end: " + output.Result);
        }
        // Standard error is appended after standard output, not interleaved with it.
        return output.Result + error.Result;
    }
}
