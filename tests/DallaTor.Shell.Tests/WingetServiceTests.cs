using DallaTor.Shell.Services;
using Xunit;

// The winget tests change PATH for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DallaTor.Shell.Tests;

public class WingetServiceTests
{
    /// <summary>
    /// Stub executables put first on PATH, five folders above the test output folder.
    /// </summary>
    private static readonly string StubsFolder = Path.GetFullPath(
        Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));

    [Fact]
    public async Task InstallsHandLinesNamingEachPackageInTurn()
    {
        var lines = new List<string>();
        await WithPath(StubsFolder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"), async () =>
        {
            var winget = new WingetService();
            await winget.InstallPackageAsync("Discord.Discord", lines.Add);
            // Marker splitting the two installs' output; no real output line may equal "--".
            lines.Add("--");
            await winget.InstallPackageAsync("Valve.Steam", lines.Add);
        });

        var split = lines.IndexOf("--");
        Assert.NotEmpty(lines.Take(split));
        // Every reported line must name the package being installed.
        Assert.All(lines.Take(split), line => Assert.Contains("Discord.Discord", line));
        Assert.Contains("Successfully installed Valve.Steam", lines.Skip(split + 1));
        Assert.All(lines.Skip(split + 1), line => Assert.Contains("Valve.Steam", line));
    }

    [Fact]
    public async Task MissingWingetIsReportedNotThrown()
    {
        var lines = new List<string>();
        // An empty folder as the whole PATH leaves no winget to start.
        var emptyFolder = Directory.CreateTempSubdirectory().FullName;

        await WithPath(emptyFolder, () => new WingetService().InstallPackageAsync("Discord.Discord", lines.Add));

        Assert.Contains(lines, line => line.StartsWith("winget could not be started"));
    }

    private static async Task WithPath(string path, Func<Task> action)
    {
        var saved = Environment.GetEnvironmentVariable("PATH");
        // Process-wide change; restored in finally even when the action throws.
        Environment.SetEnvironmentVariable("PATH", path);
        try
        {
            await action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", saved);
        }
    }
}
