/*
 * Converts in-memory monitoring, alarm, brightness, strategy, period, spot-check and mail
 * configuration objects to and from their database row types, in both directions, through one
 * AutoMapper configuration. Members with matching names are copied by AutoMapper's naming
 * convention. Collections, dictionaries and nested objects are flattened into string columns on
 * the way to a row and rebuilt from those strings on the way back. Current hands out one shared
 * instance that is created on first read, and Map<T> passes any registered source object to the
 * mapper it holds.
 */
using System;
using System.Collections.Generic;

using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.DB.Shared.Models;
using Monitor.HWAccesser.Common;

using AutoMapper;
using Newtonsoft.Json;
using DTO = Monitor.Persistance.Shared;
using Monitor.Persistance.Shared;

namespace Monitor.Persistance.Core
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly. Its only state is
    /// the mapper, so every mapping result depends only on the maps registered in GetConfig.
    /// </summary>
    class AutoMapperContext
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so every Map call on one instance
        /// uses the same set of registered maps.
        /// </summary>
        private IMapper mapper;
        /// <summary>
        /// Each construction builds a fresh MapperConfiguration holding every map below. Current
        /// exists so that this work is shared rather than repeated by each caller.
        /// </summary>
        public AutoMapperContext()
        {
            // The configuration is built before the Mapper is created. Any exception thrown while
            // a map is registered surfaces here, on the first read of Current or on any direct
            // construction.
            mapper = new Mapper(GetConfig());
        }

        /// <summary>
        /// Stays null until Current is first read, and after that holds the instance every later
        /// read returns.
        /// </summary>
        private static AutoMapperContext current;
        /// <summary>
        /// Gives callers one shared mapper without their passing it around. The same configuration
        /// therefore applies wherever entities are saved or loaded through this property.
        /// </summary>
        public static AutoMapperContext Current
        {
            get
            {
                // A null field means this is the first read, so an instance is created and stored.
                // Any later read skips this branch.
                if (current == null)
                {
                    current = new AutoMapperContext();
                }
                // From the second read on, this returns the object stored by the first read.
                return current;
            }
        }

        /// <summary>
        /// The map is chosen from the runtime type of source together with the requested T. For
        /// example, passing an AlarmConfig with T set to T_AlarmConfig uses the alarm map, which
        /// copies Time into UpdateDate. If no map is registered for that pair of types, AutoMapper
        /// throws a mapping exception instead of returning a partly filled object.
        /// </summary>
        public T Map<T>(object source)
        {
            // This overload creates a new T on each call rather than filling an existing object.
            // Members of T that no map or convention sets keep whatever the T constructor, or
            // ConstructUsing for KeyValueDTO, gives them.
            return mapper.Map<T>(source);
        }

        /// <summary>
        /// Every pair is registered twice, once in each direction, so saving and loading pass
        /// through two mirrored maps. A member converted one way must be converted back the
        /// matching way: SmartBrightFeatures goes out through Serialize and comes back through
        /// Deserialize into a new SmartBrightFeatures. Adding such a member means changing both
        /// maps together, or it is lost on the round trip. Screen addresses are flattened into six
        /// columns and rebuilt with ToAddress. Sender addresses are split into SenderCom and
        /// SenderIndex and rebuilt with new SenderAddress(com, index). The scan board address is
        /// serialized whole into AddressStr.
        /// </summary>
        private static IConfigurationProvider GetConfig()
        {
            // ReadType is stored as the enum name from ToString and read back with Enum.Parse, so
            // a stored name that SystemMonitorType no longer defines makes mapping throw
            // ArgumentException. PeriodType is stored as its int value and cast back without
            // checking that the number is a defined MonitorPeriodType. A null RelationSharp is
            // written as an empty string. The EmailConfig lists and send time go through
            // Newtonsoft JSON text instead of the Serialize extensions. KeyValueDTO is built
            // through its constructor, which takes the key, and its other members are then filled
            // by convention.
            return new MapperConfiguration(cfg =>
            {
                //类型的逆向转换

                //系统监测类型配置
                //ScreenMonitorReaderConfig→T_ScreenMonitorConfig
                cfg.CreateMap<ScreenMonitorReaderConfig, T_ScreenMonitorConfig>()
                    .ForMember(dest => dest.ReadTypes, opt => opt.MapFrom(source => source.GetSystemMonitorTypeStr()));
                //T_ScreenMonitorConfig→ScreenMonitorReaderConfig
                cfg.CreateMap<T_ScreenMonitorConfig, ScreenMonitorReaderConfig>()
                    .ForMember(dest => dest.ReadTypes, opt => opt.MapFrom(source => source.GetSystemMonitorTypes()));

                //SystemScreenInfo→T_ScreenInfo
                cfg.CreateMap<SystemScreenInfo, T_ScreenInfo>()
                    .ForMember(dest => dest.SN, opt => opt.MapFrom(source => source.Address.SN))
                    .ForMember(dest => dest.Name, opt => opt.MapFrom(source => source.Address.Name))
                    .ForMember(dest => dest.Guid, opt => opt.MapFrom(source => source.Address.ScreenGuid))
                    .ForMember(dest => dest.Com, opt => opt.MapFrom(source => source.Address.Com))
                    .ForMember(dest => dest.FirstSenderSN, opt => opt.MapFrom(source => source.Address.FirstSenderSN))
                    .ForMember(dest => dest.ScreenIndex, opt => opt.MapFrom(source => source.Address.ScreenIndex));
                //T_ScreenInfo→SystemScreenInfo
                cfg.CreateMap<T_ScreenInfo, SystemScreenInfo>()
                    .ForMember(dest => dest.Address, opt => opt.MapFrom(source => source.ToAddress()));

                //T_ScreenTopology→SystemScreenTopology
                cfg.CreateMap<T_ScreenTopology, SystemScreenTopology>();
                //SystemScreenTopology→T_ScreenTopology
                cfg.CreateMap<SystemScreenTopology, T_ScreenTopology>();



                //AlarmConfig→T_AlarmConfig
                cfg.CreateMap<AlarmConfig, T_AlarmConfig>()
                    .ForMember(dest => dest.UpdateDate, opt => opt.MapFrom(source => source.Time));
                //T_AlarmConfig→AlarmConfig
                cfg.CreateMap<T_AlarmConfig, AlarmConfig>()
                   .ForMember(dest => dest.Time, opt => opt.MapFrom(source => source.UpdateDate));

                //AlarmParameter→T_AlarmParameter
                cfg.CreateMap<AlarmConfig.AlarmParameter, T_AlarmParameter>()
                    .ForMember(dest => dest.ReadType, opt => opt.MapFrom(source => source.ReadType.ToString()))
                    .ForMember(dest => dest.ThresholdTableSerilize, opt => opt.MapFrom(source => source.ThresholdTable.Serialize()));
                //T_AlarmParameter→AlarmParameter
                cfg.CreateMap<T_AlarmParameter, AlarmConfig.AlarmParameter>()
                    .ForMember(dest => dest.ReadType, opt => opt.MapFrom(source => Enum.Parse(typeof(SystemMonitorType), source.ReadType)))
                    .ForMember(dest => dest.ThresholdTable, opt => opt.MapFrom(source => new Dictionary<AlarmConfig.AlarmLevel, AlarmConfig.RuleThresholdParameter>().FromStr(source.ThresholdTableSerilize)));//将存储在数据库中的序列化字段反序列化

                //MonitorReadTypeConfig.ParameterConfig→T_ParameterConfig
                cfg.CreateMap<MonitorReadTypeConfig.ParameterConfig, T_ParameterConfig>()
                    .ForMember(dest => dest.ReadType, opt => opt.MapFrom(source => source.ReadType.ToString()))
                    .ForMember(dest => dest.ReservedConfigValueStr, opt => opt.MapFrom(source => source.ReservedConfigValue.ToStr()))
                    .ForMember(dest => dest.AdvanceExtendedConfigsSerializeStr, opt => opt.MapFrom(source => source.AdvanceExtendedConfigs.Serialize()));
                //T_ParameterConfig→MonitorReadTypeConfig.ParameterConfig
                cfg.CreateMap<T_ParameterConfig, MonitorReadTypeConfig.ParameterConfig>()
                    .ForMember(dest => dest.ReadType, opt => opt.MapFrom(source => Enum.Parse(typeof(SystemMonitorType), source.ReadType)))
                    .ForMember(dest => dest.ReservedConfigValue, opt => opt.MapFrom(source => new List<int>().FromStr(source.ReservedConfigValueStr)))
                    .ForMember(dest => dest.AdvanceExtendedConfigs, opt => opt.MapFrom(source => new List<MonitorReadTypeConfig.ParameterAdvanceExtended>().Deserialize(source.AdvanceExtendedConfigsSerializeStr)));

                //SmartBrightConfig→T_SmartBrightConfig
                cfg.CreateMap<SmartBrightConfig, T_SmartBrightConfig>()
                    .ForMember(dest => dest.SmartBrightFeaturesStr, opt => opt.MapFrom(source => source.SmartBrightFeatures.Serialize()))
                    .ForMember(dest => dest.AutoBrightFeaturesStr, opt => opt.MapFrom(source => source.AutoBrightFeatures.Serialize()))
                    .ForMember(dest => dest.OneSmartBrightConfigsStr, opt => opt.MapFrom(source => source.OneSmartBrightConfigs.Serialize()));
                //T_SmartBrightConfig→SmartBrightConfig
                cfg.CreateMap<T_SmartBrightConfig, SmartBrightConfig>()
                    .ForMember(dest => dest.SmartBrightFeatures, opt => opt.MapFrom(source => new SmartBrightFeatures().Deserialize(source.SmartBrightFeaturesStr)))
                    .ForMember(dest => dest.AutoBrightFeatures, opt => opt.MapFrom(source => new AutoBrightFeatures().Deserialize(source.AutoBrightFeaturesStr)))
                    .ForMember(dest => dest.OneSmartBrightConfigs, opt => opt.MapFrom(source => new List<OneSmartBrightConfig>().Deserialize(source.OneSmartBrightConfigsStr)));

                //Strategy → T_Strategy
                cfg.CreateMap<Strategy, T_Strategy>()
                    .ForMember(dest => dest.RulesStr, opt => opt.MapFrom(source => source.Rules.Serialize()))
                    .ForMember(dest => dest.ActionStr, opt => opt.MapFrom(source => source.Action.Serialize()));
                //T_Strategy→ Strategy
                cfg.CreateMap<T_Strategy, Strategy>()
                    .ForMember(dest => dest.Rules, opt => opt.MapFrom(source => new List<StrategyRule>().Deserialize(source.RulesStr)))
                    .ForMember(dest => dest.Action, opt => opt.MapFrom(source => new List<StrategyAction>().Deserialize(source.ActionStr)));

                //ScreenSenderMonitor → T_ScreenSenderMonitor
                cfg.CreateMap<ScreenSenderMonitor, T_ScreenSenderMonitor>()
                    .ForMember(dest => dest.SenderCom, opt => opt.MapFrom(source => source.Address.Com))
                    .ForMember(dest => dest.SenderIndex, opt => opt.MapFrom(source => source.Address.SenderIndex))
                    .ForMember(dest => dest.SenderMonitorTablesStr, opt => opt.MapFrom(source => source.SenderMonitorTables.Serialize()));
                //T_ScreenSenderMonitor → ScreenSenderMonitor 
                cfg.CreateMap<T_ScreenSenderMonitor, ScreenSenderMonitor>()
                    .ForMember(dest => dest.Address, opt => opt.MapFrom(source => new SenderAddress(source.SenderCom, source.SenderIndex)))
                    .ForMember(dest => dest.SenderMonitorTables, opt => opt.MapFrom(source => new Dictionary<SystemMonitorType, MonitorItem>().Deserialize(source.SenderMonitorTablesStr)));

                //ScreenScanBDMonitor → T_ScreenScanBDMonitor
                cfg.CreateMap<ScreenScanBDMonitor, T_ScreenScanBDMonitor>()
                    .ForMember(dest => dest.AddressStr, opt => opt.MapFrom(source => source.Address.Serialize()))
                    .ForMember(dest => dest.ScanBDMonitorTablesStr, opt => opt.MapFrom(source => source.ScanBDMonitorTables.Serialize()))
                    .ForMember(dest => dest.SmartModelMonitorTablesStr, opt => opt.MapFrom(source => source.SmartModelMonitorTables.Serialize()));
                //T_ScreenScanBDMonitor → ScreenScanBDMonitor 
                cfg.CreateMap<T_ScreenScanBDMonitor, ScreenScanBDMonitor>()
                    .ForMember(dest => dest.Address, opt => opt.MapFrom(source => new ScanBDReadAddressInfo().Deserialize(source.AddressStr)))
                    .ForMember(dest => dest.ScanBDMonitorTables, opt => opt.MapFrom(source => new Dictionary<SystemMonitorType, MonitorItem>().Deserialize(source.ScanBDMonitorTablesStr)))
                    .ForMember(dest => dest.SmartModelMonitorTables, opt => opt.MapFrom(source => new Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>().Deserialize(source.SmartModelMonitorTablesStr)));

                //SystemMonitorPeriodConfig → T_MonitorPeriodConfig
                cfg.CreateMap<SystemMonitorPeriodConfig, T_MonitorPeriodConfig>()
                    .ForMember(dest => dest.PeriodType, opt => opt.MapFrom(source => (int)source.PeriodType))
                    .ForMember(dest => dest.CycleConfigs, opt => opt.MapFrom(source => source.CycleConfigs.Serialize()));
                //T_MonitorPeriodConfig → SystemMonitorPeriodConfig
                cfg.CreateMap<T_MonitorPeriodConfig, SystemMonitorPeriodConfig>()
                    .ForMember(dest => dest.PeriodType, opt => opt.MapFrom(source => (MonitorPeriodType)source.PeriodType))
                    .ForMember(dest => dest.CycleConfigs, opt => opt.MapFrom(source => new List<CycleConfig>().Deserialize(source.CycleConfigs)));

                //SystemUIRealTimeConfig → T_UIRealTimeConfig
                cfg.CreateMap<SystemUIRealTimeConfig, T_UIRealTimeConfig>()
                    .ForMember(dest => dest.ShowAlarmLevels, opt => opt.MapFrom(source => source.GetSystemMonitorTypeStr()))
                    .ForMember(dest => dest.RelationSharp, opt => opt.MapFrom(source => source.RelationSharp != null ? source.RelationSharp.Serialize() : ""));
                //T_UIRealTimeConfig→SystemUIRealTimeConfig
                cfg.CreateMap<T_UIRealTimeConfig, SystemUIRealTimeConfig>()
                    .ForMember(dest => dest.ShowAlarmLevels, opt => opt.MapFrom(source => source.GetSystemMonitorTypes()))
                    .ForMember(dest => dest.RelationSharp, opt => opt.MapFrom(source => new ScreenRelationSharp().Deserialize(source.RelationSharp)));

                //SpotCheckConfig → T_SpotCheckConfig
                cfg.CreateMap<SpotCheckConfig, T_SpotCheckConfig>()
                    .ForMember(dest => dest.CycleConfigs, opt => opt.MapFrom(source => source.CycleConfigs.Serialize()));
                //T_SpotCheckConfig→SpotCheckConfig
                cfg.CreateMap<T_SpotCheckConfig, SpotCheckConfig>()
                   .ForMember(dest => dest.CycleConfigs, opt => opt.MapFrom(source => new List<CycleConfig>().Deserialize(source.CycleConfigs)));

                //EmailConfig → T_EmailConfig
                cfg.CreateMap<EmailConfig, T_EmailConfig>()
                    .ForMember(dest => dest.UpdateDate, opt => opt.MapFrom(source => source.Time))
                    .ForMember(dest => dest.SendSystemTimeStr, opt => opt.MapFrom(source => JsonConvert.SerializeObject(source.SendSystemTime)))
                    .ForMember(dest => dest.SmtpServersStr, opt => opt.MapFrom(source => JsonConvert.SerializeObject(source.SmtpServers)))
                    .ForMember(dest => dest.Pop3ServersStr, opt => opt.MapFrom(source => JsonConvert.SerializeObject(source.Pop3Servers)))
                    .ForMember(dest => dest.NovaCareEmarlServersStr, opt => opt.MapFrom(source => JsonConvert.SerializeObject(source.NovaCareEmarlServers)))
                    .ForMember(dest => dest.ReceiversStr, opt => opt.MapFrom(source => JsonConvert.SerializeObject(source.Receivers)));
                //T_EmailConfig → EmailConfig
                cfg.CreateMap<T_EmailConfig, EmailConfig>()
                    .ForMember(dest => dest.Time, opt => opt.MapFrom(source => source.UpdateDate))
                    .ForMember(dest => dest.SendSystemTime, opt => opt.MapFrom(source => JsonConvert.DeserializeObject<CycleConfig>(source.SendSystemTimeStr)))
                    .ForMember(dest => dest.SmtpServers, opt => opt.MapFrom(source => JsonConvert.DeserializeObject<List<SmtpServerConfig>>(source.SmtpServersStr)))
                    .ForMember(dest => dest.Pop3Servers, opt => opt.MapFrom(source => JsonConvert.DeserializeObject<List<Pop3ServerConfig>>(source.Pop3ServersStr)))
                    .ForMember(dest => dest.NovaCareEmarlServers, opt => opt.MapFrom(source => JsonConvert.DeserializeObject<List<NovaCareEmailConfig>>(source.NovaCareEmarlServersStr)))
                    .ForMember(dest => dest.Receivers, opt => opt.MapFrom(source => JsonConvert.DeserializeObject<List<ReceiverAddress>>(source.ReceiversStr)));

                //NovaICareConfig → T_NovaICareConfig
                cfg.CreateMap<NovaICareConfig, T_NovaICareConfig>()
                    .ForMember(dest => dest.UpdateDate, opt => opt.MapFrom(source => source.Time));
                //T_NovaICareConfig → NovaICareConfig
                cfg.CreateMap<T_NovaICareConfig, NovaICareConfig>()
                    .ForMember(dest => dest.Time, opt => opt.MapFrom(source => source.UpdateDate));

                //KeyValueDTO → T_KeyValue
                cfg.CreateMap<KeyValueDTO, T_KeyValue>();
                //T_KeyValue → KeyValueDTO
                cfg.CreateMap<T_KeyValue, KeyValueDTO>()
                    .ConstructUsing((source, dest) => new KeyValueDTO(source.Key));
            });
        }
    }
}
