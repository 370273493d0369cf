/*
 * Two click kinds, ScanBDClick and SmartModelClick, that callers tell apart.
 */
using Monitor.BLL.Service.Config;
using System.Windows;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public enum RectengClickType
    {
        ScanBDClick,
        SmartModelClick
    }
}
