/*
 * Abstract base for topology views that keep normal, warning and error tallies for each monitored
 * property. Subclasses call UpdateNum as items are counted or removed. They then call
 * RefreshNumToUI or RefreshNumWithProp to copy one property's tallies into the bindable NomalNum,
 * WarningNum and ErrorNum. GetCurrentProp picks the property for RefreshNumToUI. The StatusChanged
 * command forwards to the subclass's CheckStatusChanged.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using Monitor.View.Core;
using System.Collections.Generic;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
	public abstract class TopologyViewModel : ViewModelBase
	{
		private int _nomalNum;
		private int _errorNum;
		private int _warningNum;
		private string _selectedRadioButtonText = null;
		/// <summary>
		/// One tally record per property. Entries are created by UpdateNum and never removed.
		/// </summary>
		private Dictionary<PropertyEnum, TopologyNum> PropertyTopologyNumDic = new Dictionary<PropertyEnum, TopologyNum>();

		public TopologyViewModel()
		{

		}

		protected abstract void CheckStatusChanged(object obj);

		protected abstract PropertyEnum GetCurrentProp();

		#region 属性

		public int NomalNum
		{
			get { return _nomalNum; }
			set
			{
				if (_nomalNum != value)
				{
					this.SetProperty(ref _nomalNum, value, "NomalNum");
				}
			}
		}

		public int ErrorNum
		{
			get { return _errorNum; }
			set
			{
				if (_errorNum != value)
				{
					this.SetProperty(ref _errorNum, value, "ErrorNum");
				}
			}
		}

		public int WarningNum
		{
			get { return _warningNum; }
			set
			{
				if (_warningNum != value)
				{
					this.SetProperty(ref _warningNum, value, "WarningNum");
				}
			}
		}

		public string SelectedRadioButtonText
		{
			get { return _selectedRadioButtonText; }
			set
			{
				if (_selectedRadioButtonText != value)
				{
					this.SetProperty(ref _selectedRadioButtonText, value, "SelectedRadioButtonText");
				}
			}
		}

		private System.Windows.Input.ICommand statusChanged;
		public System.Windows.Input.ICommand StatusChanged
		{
			get
			{
				if (statusChanged == null)
				{
					statusChanged = new Core.RelayCommand<object>(CheckStatusChanged, (arg) => true);
				}
				return statusChanged;
			}
		}

		#endregion

		/// <summary>
		/// With remove set, the matching counter is decremented instead of incremented. Levels
		/// other than Normal, Warning and Error change no counter.
		/// </summary>
		protected void UpdateNum(PropertyEnum prop, AlarmConfig.AlarmLevel level, bool remove = false)
		{
			if (PropertyTopologyNumDic.ContainsKey(prop))
			{
				// For example, Normal twice and then Normal with remove leaves NomalNum at 1.
				int num = remove ? -1 : 1;
				if (level == AlarmConfig.AlarmLevel.Normal)
				{
					PropertyTopologyNumDic[prop].NomalNum += num;
				}
				if (level == AlarmConfig.AlarmLevel.Error)
				{
					PropertyTopologyNumDic[prop].ErrorNum += num;
				}
				if (level == AlarmConfig.AlarmLevel.Warning)
				{
					PropertyTopologyNumDic[prop].WarningNum += num;
				}
			}
			else
			{
				// The first call for a property creates its entry and sets the matching counter to
				// 1, whatever remove says.
				PropertyTopologyNumDic.Add(prop, new TopologyNum());
				if (level == AlarmConfig.AlarmLevel.Normal)
				{
					PropertyTopologyNumDic[prop].NomalNum = 1;
				}
				if (level == AlarmConfig.AlarmLevel.Error)
				{
					PropertyTopologyNumDic[prop].ErrorNum = 1;
				}
				if (level == AlarmConfig.AlarmLevel.Warning)
				{
					PropertyTopologyNumDic[prop].WarningNum = 1;
				}
			}
		}

		protected void RefreshNumToUI()
		{
			PropertyEnum Prop = GetCurrentProp();
			// A property with no tallies yet shows all three counts as 0.
			if (PropertyTopologyNumDic.ContainsKey(Prop))
			{
				this.NomalNum = PropertyTopologyNumDic[Prop].NomalNum;
				WarningNum = PropertyTopologyNumDic[Prop].WarningNum;
				ErrorNum = PropertyTopologyNumDic[Prop].ErrorNum;
			}
			else
			{
				NomalNum = WarningNum = ErrorNum = 0;
			}
		}

		protected void RefreshNumWithProp(PropertyEnum prop)
		{
			// Same as RefreshNumToUI, but for an explicit property instead of GetCurrentProp.
			if (PropertyTopologyNumDic.ContainsKey(prop))
			{
				this.NomalNum = PropertyTopologyNumDic[prop].NomalNum;
				WarningNum = PropertyTopologyNumDic[prop].WarningNum;
				ErrorNum = PropertyTopologyNumDic[prop].ErrorNum;
			}
			else
			{
				NomalNum = WarningNum = ErrorNum = 0;
			}
		}
	}
}
