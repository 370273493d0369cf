/*
 * Code-behind for the screen tab control; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.Manager.BasicsControls
{
	/// <summary>
	/// UC_ScreenTab.xaml 的交互逻辑
	/// </summary>
	public partial class UC_ScreenTab : UserControl
	{
		public UC_ScreenTab()
		{
			InitializeComponent();
		}
	}
}
