/*
 * Code-behind for the sending-card control. When the pointer enters an image, it shows a popup
 * listing the card's backup relations; leaving the image closes the popup. The relations come from
 * the bound view model's BackupDevice list, filtered to this sender.
 */
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.Control;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
	/// <summary>
	/// UC_SendingCard.xaml 的交互逻辑
	/// </summary>
	public partial class UC_SendingCard
	{
		public UC_SendingCard()
		{
			this.InitializeComponent();
		}

		private void Image_MouseEnter(object sender, MouseEventArgs e)
		{
			// The DataContext must be a UC_SendingCardViewModel, or the cast throws.
			var senderModel = (UC_SendingCardViewModel)this.DataContext;
			if (senderModel.ShowBackup)
			{
				// A new popup control is built on every entry. It is shown only if at least one
				// relation remains after filtering.
				PopupControl popControl = new PopupControl();
				PopupControlViewMode model = (PopupControlViewMode)popControl.DataContext;
				if (senderModel.BackupDevice != null)
				{
					var rudeList = GetCurSenderRudeList(senderModel.BackupDevice, senderModel.SenderIndex);
					if (rudeList?.Count > 0)
					{
						model.PopPorts = model.SetPopPorts(rudeList);
						popup.Child = popControl;
						this.popup.IsOpen = true;
					}
				}
			}
		}

		/// <summary>
		/// 获取当前发送卡的备份关系
		/// </summary>
		/// <param name="rudeList"></param>
		/// <param name="senderIndex"></param>
		/// <returns></returns>
		private List<SenderRudeInfo> GetCurSenderRudeList(List<SenderRudeInfo> rudeList, int senderIndex)
		{
			// Keeps relations whose master is this sender and drops self-pairings; for sender 1,
			// the entries (1,2), (1,1) and (2,1) leave only (1,2).
			return rudeList.FindAll(c => c.MasterSenderIndex == senderIndex && c.MasterSenderIndex != c.SlaveSenderIndex);
		}

		private void Image_MouseLeave(object sender, MouseEventArgs e)
		{
			this.popup.IsOpen = false;
		}
	}
}
