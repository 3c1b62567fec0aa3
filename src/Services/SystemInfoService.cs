using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;

namespace DallaTor.Shell.Services;

public class SystemInfoService
{
    private const float BytesPerGB = 1024f * 1024f * 1024f;

    /// <summary>
    /// Kept between calls: a counter's first reading is 0, later ones cover the time since the one
    /// before. Null where the counters can't be opened (not on Windows), and their figures are -1.
    /// </summary>
    private readonly PerformanceCounter? _cpuCounter;
    private readonly PerformanceCounter? _ramCounter;

    public SystemInfoService()
    {
        try
        {
            _cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            _ramCounter = new PerformanceCounter("Memory", "Available MBytes");
        }
        catch (Exception)
        {
            _cpuCounter = null;
            _ramCounter = null;
        }
    }

    public (string OsVersion, string MachineName, string DotNetVersion, int ProcessorCount, float TotalRamGB) GetStaticInfo()
        => (RuntimeInformation.OSDescription, Environment.MachineName, RuntimeInformation.FrameworkDescription,
            Environment.ProcessorCount, TotalRamGB());

    public List<DiskInfo> GetAllDisks()
        => DriveInfo.GetDrives()
            .Where(d => d.IsReady && d.DriveType == DriveType.Fixed)
            .Select(d => new DiskInfo
            {
                Name = d.Name,
                TotalGB = d.TotalSize / BytesPerGB,
                FreeGB = d.AvailableFreeSpace / BytesPerGB
            })
            .ToList();

    /// <summary>
    /// Degrees Celsius from WMI's ACPI thermal zone, which reports tenths of a kelvin; -1 where it
    /// can't be read.
    /// </summary>
    public int GetCpuTemperature()
    {
        try
        {
            using var searcher = new ManagementObjectSearcher(@"root\WMI",
                "SELECT CurrentTemperature FROM MSAcpi_ThermalZoneTemperature");
            foreach (var zone in searcher.Get())
                return (int)Math.Round(Convert.ToDouble(zone["CurrentTemperature"]) / 10 - 273.15);
        }
        catch (Exception)
        {
        }
        return -1;
    }

    /// <summary>
    /// Every figure that can't be read is -1. Never throws, since the dashboard's timer calls it
    /// every 1.5 s.
    /// </summary>
    public (int CpuUsagePercent, float UsedRamGB, float FreeDiskSpaceGB, float TotalDiskSpaceGB,
        int GpuUsagePercent, float GpuMemoryUsedMB, float GpuMemoryTotalMB, int GpuTemperature) GetDynamicInfo()
    {
        int cpu = -1;
        float usedRam = -1;
        try
        {
            if (_cpuCounter != null && _ramCounter != null)
            {
                cpu = (int)Math.Round(_cpuCounter.NextValue());
                usedRam = TotalRamGB() - _ramCounter.NextValue() / 1024f;
            }
        }
        catch (Exception)
        {
        }

        float free = -1, total = -1;
        try
        {
            var disks = GetAllDisks();
            free = disks.Sum(d => d.FreeGB);
            total = disks.Sum(d => d.TotalGB);
        }
        catch (Exception)
        {
        }

        var gpu = ReadGpu();
        return (cpu, usedRam, free, total, (int)gpu[0], gpu[1], gpu[2], (int)gpu[3]);
    }

    private static float TotalRamGB() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / BytesPerGB;

    /// <summary>
    /// Usage %, memory used MB, memory total MB and temperature from nvidia-smi, each -1 where it
    /// doesn't run or gives no number.
    /// </summary>
    private static float[] ReadGpu()
    {
        var figures = new float[] { -1, -1, -1, -1 };
        try
        {
            using var process = Process.Start(new ProcessStartInfo("nvidia-smi",
                "--query-gpu=utilization.gpu,memory.used,memory.total,temperature.gpu --format=csv,noheader,nounits")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            })!;
            var firstLine = process.StandardOutput.ReadLine() ?? string.Empty;
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
                return figures;

            var parts = firstLine.Split(',');
            for (var i = 0; i < figures.Length && i < parts.Length; i++)
                if (float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    figures[i] = value;
        }
        catch (Exception)
        {
        }
        return figures;
    }
}

public class DiskInfo
{
    public string Name { get; set; } = string.Empty;
    public float TotalGB { get; set; }
    public float FreeGB { get; set; }
}
