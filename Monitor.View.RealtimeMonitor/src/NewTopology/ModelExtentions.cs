/*
 * Turns raw topology records into the view models the topology view binds to. ToRetangleViewModel
 * builds the base rectangle from a TopologyRect. The To*ViewModel methods then clone that
 * rectangle into a transfer, module, receiving-card or box subtype through CopyFrom. When a
 * TopologyRcvCard with the same Com, sender, port and connect indexes is found, they overlay its
 * readings onto the clone. The Fill* methods can also refresh an existing model in place, and they
 * return that same model so calls can be chained.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.View.RealtimeMonitor.NewTopology.Box;
using Monitor.View.RealtimeMonitor.NewTopology.ReceivingCard;
using Monitor.View.RealtimeMonitor.NewTopology.Transfer;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static Monitor.BLL.Common.AlarmConfig;
using Monitor.View.RealtimeMonitor.NewTopology.Module;
using Monitor.View.Models;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
	public static class ModelExtentions
	{
		// retangle
		public static RetangleViewModel ToRetangleViewModel(this TopologyRect item)
		{
			double maxWidth = 128;
			return new RetangleViewModel
			{
				ConnectIndex = item.ConnectIndex,
				PortIndex = item.PortIndex,
				Com = item.Com,
				SenderIndex = item.SenderIndex,
				LeftPos = item.X,
				TopPos = item.Y,
				Width = item.Width,
				Height = item.Height,
				InitLeft = item.X * 100 / maxWidth,
				Left = item.X * 100 / maxWidth,
				InitTop = item.Y * 100 / maxWidth,
				Top = item.Y * 100 / maxWidth,
				DefaultWidth = item.Width * 100 / maxWidth,
				TopoWidth = item.Width * 100 / maxWidth,
				DefaultHeight = item.Height * 100 / maxWidth,
				TopoHeight = item.Height * 100 / maxWidth,
			};
		}

		public static UC_SendingCardViewModel ToViewModel(this TopologySdrCard item, int index)
		{
			// The main-card fields are always filled. Each alarm level picks an image from the
			// static table of its kind (voltage, DVI or network), and the self-redundancy image
			// reuses the network table.
			UC_SendingCardViewModel model = new UC_SendingCardViewModel();
			model.MainConn = item.Com;
			model.MainVoltageImage = UC_SendingCardViewModel.VoltageResources[item.MainVoltageAlarmLevel];
			model.MainDVIImage = UC_SendingCardViewModel.DVIResources[item.MainDVIAlarmLevel];
			model.MainNetImage = UC_SendingCardViewModel.NetResources[item.MainNetAlarm];
			model.SelfBackupRedundantImage = UC_SendingCardViewModel.NetResources[item.SelfRedundantNetAlarmLevel];
			model.IsSelfBackup = item.IsSelfRude;
			model.ShowBackup = item.HasBackup;
			// SenderIndex comes from the caller's index argument, not from item.
			model.SenderIndex = index;
			// The backup connection, device list and images are set only when the card has a
			// backup; otherwise they keep the model's defaults.
			if (item.HasBackup)
			{
				model.BackupConn = item.BackUpCom;
				model.BackupDevice = item.SenderRudeInfos;
				model.BackupVoltageImage = UC_SendingCardViewModel.VoltageResources[item.BackupVoltageAlarmLevel];
				model.BackupDVIImage = UC_SendingCardViewModel.DVIResources[item.BackupDVIAlarmLevel];
				model.BackupNetImage = UC_SendingCardViewModel.NetResources[item.BackupNetAlarmLevel];
			}
			return model;
		}

		public static UC_TransferRectanleViewModel ToTranViewModel(this RetangleViewModel item, List<TopologyRcvCard> rcvCardRaw)
		{
			UC_TransferRectanleViewModel model = item.CopyFrom<UC_TransferRectanleViewModel>();

			// A null list or no match leaves the model with only the copied rectangle data. When
			// several records match all four keys, the first one wins.
			TopologyRcvCard info = rcvCardRaw?.FirstOrDefault(r => r.Com == item.Com && r.ConnectIndex == item.ConnectIndex
			&& r.PortIndex == item.PortIndex && r.SenderIndex == item.SenderIndex);
			if (info != null)
			{
				model.ErrorRate = info.ErrorCode;
				model.ErrorRateAlarm = info.ErrorCodeAlarm;
			}
			return model;
		}

		// module
		public static UC_ModuleRetangleViewModel ToModuleViewModel(this RetangleViewModel item, List<TopologyRcvCard> rcvCardRaw)
		{
			UC_ModuleRetangleViewModel model = item.CopyFrom<UC_ModuleRetangleViewModel>();
			// Matching against the copy gives the same result as matching against item, because
			// CopyFrom carries over Com and the three indexes.
			TopologyRcvCard info = rcvCardRaw?.FirstOrDefault(r => IsEqualViewModel(r, model));
			if (info != null)
			{
				info.FillModuleViewModel(model);
			}
			return model;
		}

		/// <summary>
		/// 点弹出框刷新的时候调用
		/// </summary>
		/// <param name="cardInfo"></param>
		/// <returns></returns>
		public static UC_RcvRetangleViewModel FillRcvViewModel(this TopologyRcvCard cardInfo, UC_RcvRetangleViewModel model)
		{
			// Only the receiving card's voltage, temperature and work status are written, each
			// with its alarm level; other model fields keep their values.
			model.RecvVoltage = cardInfo.RcvVoltage;
			model.RcvContext = cardInfo.RcvWorkStatus; //需要显示转换
			model.RecvTemperature = cardInfo.RcvTempurature;
			model.RecvTempAlarmLevel = cardInfo.RcvTempAlarm;
			model.RecvWorkStatus = cardInfo.RcvWorkStatus;
			model.RecvWorkStatusAlarmLevel = cardInfo.RcvWorkStatusAlarm;
			model.RecvVoltageAlarmLevel = cardInfo.RcvVoltageAlarm;
			return model;
		}
		/// <summary>
		/// The three power and fan alarm levels assigned below are taken from cardInfo, so those
		/// fields follow what the card reports.
		/// </summary>
		public static UC_BoxRetangleViewModel FillBoxViewModel(this TopologyRcvCard cardInfo, UC_BoxRetangleViewModel model)
		{
			// Each box reading is paired with its alarm level. The model is changed in place, so
			// ToBoxViewModel can ignore the return value.
			model.BoxPower = cardInfo.BoxPower;
			model.BoxPowerAlarm = cardInfo.BoxPowerAlarm;
			model.BoxBackupPower = cardInfo.BoxBackupPower;
			model.BoxBackPowerAlarm = cardInfo.BoxBackupPowerAlarm;
			model.Smog = cardInfo.Smoke;
			model.SmogAlarm = cardInfo.SmokeAlarm;
			model.BoxDoorStatus = cardInfo.BoxDoor;
			model.BoxDoorAlarm = cardInfo.BoxDoorAlarm;
			model.BoxHumidity = cardInfo.BoxHumidity;
			model.BoxHumidityAlarm = cardInfo.BoxHumidityAlarm;
			model.FanSpeed = cardInfo.FansSpeed;
			model.FanSpeedAlarm = cardInfo.FansAlarm;
			model.MonitorWorkStatus = cardInfo.MonitorWorkStatus;
			model.MonitorAlarm = cardInfo.MonitorAlarm;
			model.BoxPowerContext = cardInfo.BoxPowerContext;
			model.BoxBackPowerContext = cardInfo.BoxBackupPowerContext;
			model.FansAlarm = cardInfo.FansAlarm;
			model.FansContext = cardInfo.FansSpeedContext;
			return model;
		}

		public static UC_ModuleRetangleViewModel FillModuleViewModel(this TopologyRcvCard cardInfo, UC_ModuleRetangleViewModel model)
		{
			// Writes the flat-cable and lamp-bead readings with their alarm levels, then the
			// card's smart-module data.
			model.FlatCableAlarmLevel = cardInfo.ModWindingAlarm;
			model.FlatCable = cardInfo.ModWinding;
			model.LamptStatusAlarm = cardInfo.LamptStatusAlarm;
			model.LampBead = cardInfo.LampBead;

			model.SmartModelsRaw = cardInfo.SmartModels;

			return model;
		}

		public static UC_TransferRectanleViewModel FillTranViewModel(this TopologyRcvCard cardInfo, UC_TransferRectanleViewModel model)
		{
			// A null model is returned as null. cardInfo is dereferenced without a check, so
			// callers must pass a card.
			if (model != null)
			{
				model.ErrorRate = cardInfo.ErrorCode;
				model.ErrorRateAlarm = cardInfo.ErrorCodeAlarm;
			}
			return model;
		}

		public static bool IsEqualViewModel(this TopologyRcvCard cardInfo, RetangleViewModel item)
		{
			// This is the identity key used by every lookup here: Com compared as an ordinal,
			// case-sensitive string, plus the sender, port and connect indexes.
			// RetangleViewModel.Equal performs the same test.
			return cardInfo.Com == item.Com && cardInfo.ConnectIndex == item.ConnectIndex
			   && cardInfo.PortIndex == item.PortIndex && cardInfo.SenderIndex == item.SenderIndex;
		}

		public static UC_RcvRetangleViewModel ToRcvViewModel(this RetangleViewModel item, List<TopologyRcvCard> rcvCardRaw)
		{
			UC_RcvRetangleViewModel model = item.CopyFrom<UC_RcvRetangleViewModel>();
			// The lookup uses item's keys; with a null list or no match, the copy is returned
			// unfilled.
			TopologyRcvCard info = rcvCardRaw?.FirstOrDefault(r => IsEqualViewModel(r, item));
			if (info != null)
			{
				info.FillRcvViewModel(model);
			}
			return model;
		}
		// box
		public static UC_BoxRetangleViewModel ToBoxViewModel(this RetangleViewModel item, List<TopologyRcvCard> rcvCardRaw)
		{
			UC_BoxRetangleViewModel model = item.CopyFrom<UC_BoxRetangleViewModel>();
			// Same lookup as for receiving cards; only the box fields are overlaid.
			TopologyRcvCard info = rcvCardRaw?.FirstOrDefault(r => IsEqualViewModel(r, item));
			if (info != null)
			{
				info.FillBoxViewModel(model);
			}
			return model;
		}
	}
}
