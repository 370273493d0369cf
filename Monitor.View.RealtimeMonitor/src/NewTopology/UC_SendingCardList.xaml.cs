/*
 * The list control's code-behind only loads its XAML. Its view model exposes a bindable collection
 * of sending-card controls, which starts empty and raises a change notification when replaced.
 */
using Monitor.View.Core;
using System.Collections.ObjectModel;
using System.Windows;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
	/// <summary>
	/// UC_SendingCardList.xaml 的交互逻辑
	/// </summary>
	public partial class UC_SendingCardList
	{
		public UC_SendingCardList()
		{
			InitializeComponent();
		}
	}

	public class UC_SendingCardListViewModel : ViewModelBase
	{
		public ObservableCollection<UC_SendingCard> SendingCard
		{
			get { return _SendingCard; }
			set { this.SetProperty(ref _SendingCard, value); }
		}


		private ObservableCollection<UC_SendingCard> _SendingCard = new ObservableCollection<UC_SendingCard>();
	}
}
