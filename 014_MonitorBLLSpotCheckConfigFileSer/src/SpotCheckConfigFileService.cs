using Monitor.BLL.Common;
using Monitor.BLL.Service.ConfigCenter;
using Monitor.Ioc;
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
			return model;
		}

		public  bool SaveSpotCheckConfig(ScreenAddress address, SpotCheckConfigModel model)
		{
			ISpotCheakConfigGet configGet = Monitor.Ioc.Ioc.Get<ISpotCheakConfigGet>(null);
			// Seconds are dropped, so 14:05:40 gives Hour 14, Minute 6, and 23:59:30 rolls over to
			// Hour 0, Minute 0; the first run is within roughly one to two minutes.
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
		/// The setter is internal, so callers outside this assembly cannot change the detection
		/// type.
		/// </summary>
		public DetectType DetectType { get;internal set; }
		public VoltageThresholdType VoltageThresholdType { get; set; }
		public bool IsUseCurrentGain { get; set; }
		/// <summary>
		/// Gains are bytes, limited to 0–255; null means no value given.
		/// </summary>
		public byte? BlueGain { get; set; }
		public byte? GreenGain { get; set; }
		public byte? RedGain { get; set; }
	}


	public static class DetectTypeExtension
	{
		public static string GetResource(this DetectType value)
		{
			// Only named members resolve: an undefined value such as (DetectType)2 formats as "2",
			// GetField returns null, and this line throws.
			ResourceAttribute[] attributes = (ResourceAttribute[])value.GetType().GetField(value.ToString())
				.GetCustomAttributes(typeof(ResourceAttribute), false);
			// Members without a Resource attribute fall back to their enum name.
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

		public override bool Equals(object obj)
		{
			var target = obj as ResourceAttribute;
			if (target == null)
				return false;

			// ResourceName must be non-null here and in GetHashCode, or both throw.
			return ResourceName.Equals(target.ResourceName);
		}

		public override int GetHashCode()
		{
			return ResourceName.GetHashCode();
		}
	}

	public enum VoltageThresholdType
	{
		None,
		Grade1,
		Grade2,
		Grade3,
		Grade4,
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
