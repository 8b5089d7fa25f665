using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene through the example host, with its own saved prefs and the console captured.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "slot-prefs-" + Guid.NewGuid() + ".txt");
    readonly RuntimePlatform platform = Application.platform;
    readonly int[] chances = (int[])Globals.iconsProbabilityChance.Clone();
    readonly float[] iconWeights = (float[])Globals.iconsWeight.Clone();
    readonly float[] matchWeights = Globals.matchesTable.Select(m => m.matchWeight).ToArray();

    protected Play()
    {
        PlayerPrefs.Path = prefs;
        Console.SetOut(output);
        Globals.isPopupOpen = false;
        Application.quitting = false;
        Camera.onPostRender = null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Application.platform = platform;
        Globals.iconsProbabilityChance = chances;
        Globals.iconsWeight = iconWeights;
        for (int i = 0; i < matchWeights.Length; i++) Globals.matchesTable[i].matchWeight = matchWeights[i];
        File.Delete(prefs);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Run(command);
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// All that was printed since the test began.
    /// </summary>
    protected string Printed
    {
        get { return output.ToString(); }
    }

    protected static T Get<T>(string name)
    {
        return Engine.objects.First(g => g.name == name).GetComponent<T>();
    }

    /// <summary>
    /// Every reel then stops with this icon (0 for Icon01) in the middle row.
    /// </summary>
    protected static void ForceIcon(int index)
    {
        Globals.iconsProbabilityChance = Enumerable.Range(0, 10).Select(i => i < index ? 0 : 100).ToArray();
    }
}
