/*
 * View model for one tab page. It holds the page's GUID, title, selected flag and edit flag, plus
 * the commands a host assigns after construction. The constructor creates the page's content
 * control and takes its view model from that control's DataContext, so ContentViewModel is
 * available from the start.
 */
using Monitor.View.Core;
using Monitor.View.TotalStateControls;
using Monitor.View.Utilities;
using System.Windows.Input;

namespace Monitor.Manager.BasicsControls
{
	/// <summary>
	/// TabItem
	/// </summary>
	public class TabItem : ViewModelBase
	{
		private bool _selectBtn;
		private string _titleName;
		private bool _isEdited;

		/// <summary>
		/// 页的GUID
		/// </summary>
		public string GuidStr { get; set; }

		/// <summary>
		/// 页选中状态
		/// </summary>
		public bool SelcetBtn
		{
			get { return _selectBtn; }
			set { SetProperty(ref _selectBtn, value); }
		}

		/// <summary>
		/// 页名称
		/// </summary>
		public string TitleName
		{
			get { return _titleName; }
			set
			{
				SetProperty(ref _titleName, value);
			}
		}

		/// <summary>
		/// TABITEM内容
		/// </summary>
		public UC_TabItemContent Content { get; set; }

		public UC_TabItemContentViewModel ContentViewModel { get; set; }

		/// <summary>
		/// 点击事件
		/// </summary>
		public ICommand SelectCommand { get; set; }

		/// <summary>
		/// 刷新事件
		/// </summary>
		public ICommand RefreshCommand { get; set; }

		/// <summary>
		/// 删除事件
		/// </summary>
		public ICommand DeleteCommand { get; set; }

		/// <summary>
		/// 修改事件
		/// </summary>
		public ICommand RenameCommand { get; set; }

		public ICommand SaveNameCommand { get; set; }

		/// <summary>
		/// True while the title is being edited; the host's rename handler sets it and a valid save
		/// clears it.
		/// </summary>
		public bool IsEdited
		{
			get { return _isEdited; }
			set { SetProperty(ref _isEdited, value); }
		}

		public TabItem()
		{
			Content = new UC_TabItemContent();
			// The cast requires the content control's DataContext to be a
			// UC_TabItemContentViewModel; any other non-null type throws InvalidCastException
			// here.
			ContentViewModel = (UC_TabItemContentViewModel)Content.DataContext;
		}

		/// <summary>
		/// Fails with a localized message when StringHelper.StrLength reports the title as longer
		/// than 16; otherwise succeeds with an empty message.
		/// </summary>
		public bool IsValid(out string errorMsg)
		{
			if (StringHelper.StrLength(TitleName) > 16)
			{
				errorMsg = GetResource("LengthOfNameMustLess16");
				return false;
			}
			else
			{
				errorMsg = "";
				return true;
			}
		}
	}
}
