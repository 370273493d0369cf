/*
 * Reads and writes one screen's spot-check settings, kept in the point-detect configuration file
 * under a key built from port, screen index and chip type. GetSpotCheckConfig starts from fixed
 * defaults and overlays the stored entry when one exists. SaveSpotCheckConfig merges the model
 * into the file, saves it, and then registers a daily spot-check run. The enums and attribute at
 * the end supply threshold grades, detect types and their resource names.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.HWAccesser;
using Monitor.Ioc;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.SpotCheckConfigFileService
{
	public interface ISpotCheckConfigFileService
	{
		SpotCheckConfigModel GetSpotCheckConfig(ScreenAddress address);
		bool SaveSpotCheckConfig(ScreenAddress address, SpotCheckConfigModel model);
	}

	public class SpotCheckConfigFileService : ISpotCheckConfigFileService
	{
		public  SpotCheckConfigModel GetSpotCheckConfig(ScreenAddress address)
		{
			SpotCheckConfigModel model = new SpotCheckConfigModel();
			model.DetectType = DetectType.OpenCircuit;
			model.VoltageThresholdType =  VoltageThresholdType.Grade2;
			model.IsUseCurrentGain = true;
			model.RedGain = 10;
			model.BlueGain = 20;
			model.GreenGain = 30;
			// The screen's entry in the point-detect configuration file, when there is one, replaces
			// the defaults above (the settings page asks with no screen before one is chosen).
			ProgramConfig file;
			PointDetectConfig config;
			// The conditions short-circuit in order, so a null address never loads the file; a
			// failed load, a missing dictionary or a missing key leaves every default in place.
			// DetectType is never read from the file and stays OpenCircuit.
			if (address != null && ProgramConfig.LoadConfigFile(FileName, out file) && file.PointDetectConfigDict != null
				&& file.PointDetectConfigDict.TryGetValue(GetKey(address), out config))
			{
				model.VoltageThresholdType = (VoltageThresholdType)config.DetectThreshold;
				model.IsUseCurrentGain = config.IsUseGain;
				model.RedGain = (byte)config.DetectRedGainStep;
				model.GreenGain = (byte)config.DetectGreenGainStep;
				model.BlueGain = (byte)config.DetectBlueGainStep;
			}
			return model;
		}

		/// <summary>
		/// The file the spot check reads its settings from (SpotCheckAccesser.GetSpotCheckConfig).
		/// </summary>
		private static string FileName
		{
			get { return new SpotCheckAccesser().PointDetectConfigFileName; }
		}

		/// <summary>
		/// Entries are kept per port, screen and chip, as the spot check looks them up.
		/// </summary>
		private static string GetKey(ScreenAddress address)
		{
			ChipType chipType = default(ChipType);
			// The key includes the chip type, so the same port and screen with a different chip
			// type maps to a separate entry.
			Monitor.Ioc.Ioc.Get<IScreenFixInfoGet>().GetScreenChipType(address, out chipType);
			return PointDetectConfig.GetKey(address.Com, address.ScreenIndex, chipType);
		}

		public  bool SaveSpotCheckConfig(ScreenAddress address, SpotCheckConfigModel model)
		{
			ProgramConfig file;
			if (!ProgramConfig.LoadConfigFile(FileName, out file))
				file = new ProgramConfig();
			if (file.PointDetectConfigDict == null)
				file.PointDetectConfigDict = new SerializableDictionary<string, PointDetectConfig>();
			string key = GetKey(address);
			PointDetectConfig detect;
			if (!file.PointDetectConfigDict.TryGetValue(key, out detect))
				detect = new PointDetectConfig() { DetectType = DetectPointType.OnRBlackB };
			detect.DetectThreshold = (byte)model.VoltageThresholdType;
			detect.IsUseGain = model.IsUseCurrentGain;
			// A null gain is stored as 0, so it reads back as gain 0 rather than null.
			detect.DetectRedGainStep = model.RedGain ?? 0;
			detect.DetectGreenGainStep = model.GreenGain ?? 0;
			detect.DetectBlueGainStep = model.BlueGain ?? 0;
			file.PointDetectConfigDict[key] = detect;
			// The schedule is registered only after the file is written; a failed save returns
			// false with no schedule change.
			if (!ProgramConfig.SaveConfigFile(FileName, file))
				return false;

			ISpotCheakConfigGet configGet = Monitor.Ioc.Ioc.Get<ISpotCheakConfigGet>(null);
			// Seconds are dropped, so a save at 14:59:30 gives Hour 15, Minute 0, a daily run due
			// about 30 seconds later; a save at 23:59:10 wraps to 0:00.
			DateTime next = DateTime.Now.AddMinutes(1);
			CycleConfig cycle = new CycleConfig
			{
				Hour = next.TimeOfDay.Hours,
				Minute = next.TimeOfDay.Minutes,
				Cycle = PeriodType.Day
			};
			SpotCheckConfig config = new SpotCheckConfig(address, new List<CycleConfig> { cycle });
			return configGet.SaveSportCheakConfig(config);
		}
	}

	public class SpotCheckConfigModel
	{
		/// <summary>
		/// Only code in this assembly can set it; GetSpotCheckConfig fixes it to OpenCircuit.
		/// </summary>
		public DetectType DetectType { get;internal set; }
		public VoltageThresholdType VoltageThresholdType { get; set; }
		public bool IsUseCurrentGain { get; set; }
		public byte? BlueGain { get; set; }
		public byte? GreenGain { get; set; }
		public byte? RedGain { get; set; }
	}


	public static class DetectTypeExtension
	{
		/// <summary>
		/// For example, EarlyDeath yields "DetectType_EarlyDeath"; a member without the attribute
		/// yields its own name.
		/// </summary>
		public static string GetResource(this DetectType value)
		{
			ResourceAttribute[] attributes = (ResourceAttribute[])value.GetType().GetField(value.ToString())
				.GetCustomAttributes(typeof(ResourceAttribute), false);
			if (attributes.Length == 0)
				return value.ToString();
			else
				return attributes[0].ResourceName;
		}
	}

	public class ResourceAttribute : Attribute
	{

		public ResourceAttribute(string resourceName)
		{
			ResourceName = resourceName;
		}

		public string ResourceName { get; set; }

		/// <summary>
		/// Two attributes are equal when their resource names match, and the hash follows the same
		/// name, keeping Equals and GetHashCode consistent.
		/// </summary>
		public override bool Equals(object obj)
		{
			var target = obj as ResourceAttribute;
			if (target == null)
				return false;

			return ResourceName.Equals(target.ResourceName);
		}

		public override int GetHashCode()
		{
			return ResourceName.GetHashCode();
		}
	}

	/// <summary>
	/// The By* names are aliases of Grade1 to Grade4 and share the values 1 to 4. The casts in the
	/// service go through byte, so stored 2 reads as Grade2.
	/// </summary>
	public enum VoltageThresholdType
	{
		None,
		Grade1,
		Grade2,
		Grade3,
		Grade4,
		// 点检设置页面的写法：按像素、固定值、自动增益、微调，依次为一到四级
		ByPixel = Grade1,
		ByFixedValue = Grade2,
		ByAutoGain = Grade3,
		ByTrim = Grade4,
	}


	public enum DetectType
	{
		[Resource("DetectType_OpenCircuit")]
		OpenCircuit = 0,
		[Resource("DetectType_ShortCircuit")]
		ShortCircuit = 1,
		[Resource("DetectType_EarlyDeath")]
		EarlyDeath = 3,
	}
}
