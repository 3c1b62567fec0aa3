/*
 * Shows live machine information on a dashboard. The constructor reads static details, the disk
 * list and CPU temperature once from SystemInfoService, and fills the activity and recommendation
 * lists with fixed entries. It then takes one dynamic reading and starts a 1.5-second
 * DispatcherTimer that repeats it. Each reading copies usage, disk and GPU values into observable
 * properties, which raise change notifications for bound views. Polling continues until StopTimer
 * is called, so the owner must call it when the dashboard goes away.
 */
using System;
using System.Collections.ObjectModel;
using DallaTor.Shell.Services;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DallaTor.Shell.ViewModels
{
    public partial class DashboardViewModel : ObservableObject
    {
        private readonly SystemInfoService _systemInfo;
        private readonly System.Windows.Threading.DispatcherTimer _timer;
        /// <summary>
        /// This is a plain field rather than a generated property, so UpdateDynamicInfo raises the
        /// IsGpuAvailable notification by hand after changing it.
        /// </summary>
        private bool _gpuAvailable;

        [ObservableProperty] private string _osVersion = string.Empty;
        [ObservableProperty] private string _machineName = string.Empty;
        [ObservableProperty] private string _dotNetVersion = string.Empty;
        [ObservableProperty] private int _processorCount;
        [ObservableProperty] private float _totalRamGB;
        [ObservableProperty] private int _cpuUsagePercent;
        [ObservableProperty] private float _usedRamGB;
        [ObservableProperty] private float _freeDiskSpaceGB;
        [ObservableProperty] private float _totalDiskSpaceGB;

        public bool IsGpuAvailable => _gpuAvailable;
        /// <summary>
        /// -1 marks a GPU value that has not been read, and UpdateDynamicInfo tests these values
        /// against that marker to decide availability.
        /// </summary>
        [ObservableProperty] private int _gpuUsagePercent = -1;
        [ObservableProperty] private float _gpuMemoryUsedMB = -1;
        [ObservableProperty] private float _gpuMemoryTotalMB = -1;
        [ObservableProperty] private int _gpuTemperature = -1;

        /// <summary>
        /// Read only once, when the view model is built, so a later change to
        /// App.CurrentUserDisplayName does not show here. The fixed label is used when that value
        /// is null.
        /// </summary>
        [ObservableProperty] private string _displayName = App.CurrentUserDisplayName ?? "Пользователь";
        [ObservableProperty] private string _accountStatus = "Система работает стабильно";
        [ObservableProperty] private string _lastLogin = "Сегодня 21:14";
        [ObservableProperty] private string _tier = "Free";
        [ObservableProperty] private int _devices = 1;

        public ObservableCollection<ActivityItem> RecentActivity { get; } = new();
        public ObservableCollection<string> Recommendations { get; } = new();
        [ObservableProperty] private ObservableCollection<DiskInfo> _disks = new();
        [ObservableProperty] private int _cpuTemperature = -1;

        public DashboardViewModel(SystemInfoService systemInfo)
        {
            _systemInfo = systemInfo;
            var staticInfo = _systemInfo.GetStaticInfo();
            OsVersion = staticInfo.OsVersion;
            MachineName = staticInfo.MachineName;
            DotNetVersion = staticInfo.DotNetVersion;
            ProcessorCount = staticInfo.ProcessorCount;
            TotalRamGB = staticInfo.TotalRamGB;
            // Disks and CPU temperature are read only here and are not refreshed by the timer.
            Disks = new ObservableCollection<DiskInfo>(_systemInfo.GetAllDisks());
            CpuTemperature = _systemInfo.GetCpuTemperature();
            LoadSampleActivity();
            LoadRecommendations();
            // Runs before the timer starts, so bound values are filled on first display rather
            // than after the first 1.5-second tick.
            UpdateDynamicInfo();
            _timer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1.5)
            };
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it. The
            // setters and their notifications therefore run there too.
            _timer.Tick += (_, _) => UpdateDynamicInfo();
            _timer.Start();
        }

        private void LoadSampleActivity()
        {
            RecentActivity.Clear();
            RecentActivity.Add(new ActivityItem { Icon = "🔑", Text = "Выполнен вход", Time = "2 минуты назад" });
            RecentActivity.Add(new ActivityItem { Icon = "💾", Text = "Установлен Discord", Time = "10 минут назад" });
            RecentActivity.Add(new ActivityItem { Icon = "💾", Text = "Установлен Steam", Time = "12 минут назад" });
            RecentActivity.Add(new ActivityItem { Icon = "📁", Text = "Создан профиль Gaming", Time = "Вчера" });
            RecentActivity.Add(new ActivityItem { Icon = "⚙️", Text = "Сохранены настройки", Time = "Вчера" });
        }

        private void LoadRecommendations()
        {
            Recommendations.Clear();
            Recommendations.Add("Не настроен автовход");
            Recommendations.Add("Не создан пользовательский профиль");
            Recommendations.Add("Не выполнена первая установка программ");
        }

        private void UpdateDynamicInfo()
        {
            var dyn = _systemInfo.GetDynamicInfo();
            CpuUsagePercent = dyn.CpuUsagePercent;
            UsedRamGB = dyn.UsedRamGB;
            FreeDiskSpaceGB = dyn.FreeDiskSpaceGB;
            TotalDiskSpaceGB = dyn.TotalDiskSpaceGB;
            GpuUsagePercent = dyn.GpuUsagePercent;
            GpuMemoryUsedMB = dyn.GpuMemoryUsedMB;
            GpuMemoryTotalMB = dyn.GpuMemoryTotalMB;
            GpuTemperature = dyn.GpuTemperature;
            // For example, usage -1 with memory used 512 gives true, while both at -1 gives false.
            // Temperature and total memory play no part in the test.
            _gpuAvailable = GpuUsagePercent >= 0 || GpuMemoryUsedMB >= 0;
            OnPropertyChanged(nameof(IsGpuAvailable));
        }

        /// <summary>
        /// Without this call, the timer keeps invoking UpdateDynamicInfo on this instance every 1.5
        /// seconds.
        /// </summary>
        public void StopTimer() => _timer.Stop();
    }

    public class ActivityItem
    {
        public string Icon { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string Time { get; set; } = string.Empty;
    }
}
