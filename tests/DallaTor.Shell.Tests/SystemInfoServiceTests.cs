using DallaTor.Shell.Services;
using Xunit;

namespace DallaTor.Shell.Tests;

public class SystemInfoServiceTests
{
    private readonly SystemInfoService _systemInfo = new();

    [Fact]
    public void StaticInfoDescribesThisMachine()
    {
        var info = _systemInfo.GetStaticInfo();

        Assert.Equal(Environment.MachineName, info.MachineName);
        Assert.Equal(Environment.ProcessorCount, info.ProcessorCount);
        Assert.True(info.TotalRamGB > 0);
    }

    [Fact]
    public void DisksHoldTheRootDrive()
    {
        // Needs exactly one disk named "/", so this test assumes a Unix-like host.
        var root = Assert.Single(_systemInfo.GetAllDisks(), d => d.Name == "/");

        Assert.True(root.FreeGB <= root.TotalGB);
    }

    [Fact]
    public void DynamicInfoReadsDisksAndMarksTheRestUnread()
    {
        // -1 marks a reading that could not be taken on this host.
        var info = _systemInfo.GetDynamicInfo();

        Assert.True(info.TotalDiskSpaceGB > 0);
        Assert.True(info.FreeDiskSpaceGB > 0);
        // Windows performance counters and nvidia-smi are not to be had here.
        Assert.Equal(-1, info.CpuUsagePercent);
        Assert.Equal(-1, info.UsedRamGB);
        Assert.Equal(-1, info.GpuUsagePercent);
        Assert.Equal(-1, info.GpuMemoryUsedMB);
        Assert.Equal(-1, info.GpuMemoryTotalMB);
        Assert.Equal(-1, info.GpuTemperature);
    }
}
