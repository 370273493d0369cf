/*
 * Code-behind for the point detection page; it only builds the controls declared in its XAML and
 * holds no logic of its own.
 */
using static Monitor.BLL.Common.MonitorReadTypeConfig;
using Monitor.View.Configure.UC_Config.Models;
using Monitor.View.Core;
using Monitor.View.Dialog;
using System.Windows.Controls;

namespace Monitor.View.Configure.UC_Config
{
    /// <summary>
    /// UC_PointDetectPage.xaml 的交互逻辑
    /// </summary>
    public partial class UC_PointDetectPage : UserControl
    {
        public UC_PointDetectPage()
        {
            InitializeComponent();
        }
    }
}
