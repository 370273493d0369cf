/*
 * Implements IMonitorDBService in memory only: per-screen settings sit in dictionaries keyed by
 * ScreenAddress, and system-wide settings sit in single fields. Every save inserts or replaces and
 * returns true. Single-address gets return null when nothing is stored for the address. List gets
 * ignore their address argument and return every stored value. Nothing outlives the instance,
 * stored objects are the callers' own references, and no locking is done.
 */
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.Common;

namespace Monitor.BLL.Service
{
    public class TestDBService : IMonitorDBService
    {
        /// <summary>
        /// Default period config returned until a save replaces it: Cycle mode with a 30-second
        /// refresh. Given to ConfigCycle, it would schedule one read job every 30 seconds.
        /// </summary>
        private SystemMonitorPeriodConfig _mdto=new SystemMonitorPeriodConfig() { RefreshPeriod=30,ErrorReadCount=1, PeriodType= MonitorPeriodType.Cycle };

        /// <summary>
        /// Lookups match keys by ScreenAddress equality as that type defines it. A null address
        /// makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private Dictionary<ScreenAddress, SystemScreenInfo> _screeninfo = new Dictionary<ScreenAddress, SystemScreenInfo>();
        private Dictionary<ScreenAddress, ScreenMonitorReaderConfig> _screenconfig = new Dictionary<ScreenAddress, ScreenMonitorReaderConfig>();
        /// <summary>
        /// Holds monitoring data keyed by each record's Screen property.
        /// </summary>
        private Dictionary<ScreenAddress, ScreenMonitorData> _mdbconfig = new Dictionary<ScreenAddress, ScreenMonitorData>();
        private Dictionary<ScreenAddress, MonitorReadTypeConfig> _readTypeConfig = new Dictionary<ScreenAddress, MonitorReadTypeConfig>();
        private Dictionary<ScreenAddress, StrategyConfig> _strategyConfig = new Dictionary<ScreenAddress, StrategyConfig>();
        private Dictionary<ScreenAddress, AlarmConfig> _alarmConfig = new Dictionary<ScreenAddress, AlarmConfig>();
        private Dictionary<ScreenAddress, SmartBrightConfig> _smartBrightConfig = new Dictionary<ScreenAddress, SmartBrightConfig>();
        NovaICareConfig _novaICareConfig = new NovaICareConfig();
        /// <summary>
        /// Replaced wholesale by SaveSystemReduInfo; no method of this class reads it.
        /// </summary>
        private List<SystemRudeInfo> _reduinfo = new List<SystemRudeInfo>();
        /// <summary>
        /// 获取监控周期配置
        /// </summary>
        /// <returns></returns>
        public SystemMonitorPeriodConfig GetMonitorConfig()
        {
            // Returns the stored instance itself, so changes made by the caller alter what later
            // gets see.
            return _mdto;
        }
        /// <summary>
        /// 获取显示屏信息
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SystemScreenInfo GetScreenInfo(ScreenAddress address)
        {
            if (_screeninfo.ContainsKey(address))
            {
               return _screeninfo[address];
            }
            return null;
        }
        /// <summary>
        /// 获取显示屏信息s
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<SystemScreenInfo> GetScreenInfos(List<ScreenAddress> address)
        {
            // The address list is ignored: asking for one screen when three are stored returns all
            // three, in dictionary order, and a null list works too.
            return _screeninfo.Values.ToList();
        }
        /// <summary>
        /// 获取所有显示屏信息
        /// </summary>
        /// <returns></returns>
        public List<SystemScreenInfo> GetALLScreenInfos()
        {
            // Same result as GetScreenInfos.
            return _screeninfo.Values.ToList();
        }
        /// <summary>
        /// 获取显示屏配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorReaderConfig GetScreenMonitorConfig(ScreenAddress address)
        {
            if (_screenconfig.ContainsKey(address))
            {
                return _screenconfig[address];
            }
            return null;
        }
        /// <summary>
        /// 获取显示屏配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<ScreenMonitorReaderConfig> GetScreenMonitorConfigs(List<ScreenAddress> address)
        {
            // Ignores the address list, like every list get here.
            return _screenconfig.Values.ToList();
        }

        /// <summary>
        /// 获取显示屏监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorData GetScreenMonitorData(ScreenAddress address)
        {
            if (_mdbconfig.ContainsKey(address))
            {
                return _mdbconfig[address];
            }
            return null;
        }
        /// <summary>
        /// 获取显示屏监控数据s
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<ScreenMonitorData> GetScreenMonitorDatas(List<ScreenAddress> address)
        {
            // Ignores the address list as well.
            return _mdbconfig.Values.ToList();
        }
        /// <summary>
        /// 保存监控配置
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveMonitorConfigDTO(SystemMonitorPeriodConfig dto)
        {
            // Any value is accepted, null included; GetMonitorConfig then returns that null.
            _mdto = dto;
            return true;
        }
        /// <summary>
        /// 保存或更新显示屏信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool SaveScreenInfo(SystemScreenInfo info)
        {
            // Insert or replace keyed by info.Address; a null info throws when its Address is
            // read.
            if (_screeninfo.ContainsKey(info.Address))
            {
                _screeninfo[info.Address] = info;
            }
            else
            {
                _screeninfo.Add(info.Address,info);
            }
            return true;
        }
        /// <summary>
        /// 保存或更新显示屏信息
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveScreenInfoDTO(SystemScreenInfo dto)
        {
            // Same behavior and same dictionary as SaveScreenInfo.
            if (_screeninfo.ContainsKey(dto.Address))
            {
                _screeninfo[dto.Address] = dto;
            }
            else
            {
                _screeninfo.Add(dto.Address, dto);
            }
            return true;
        }
        /// <summary>
        /// 保存或显示屏配置
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveScreenMonitorConfigDTO(ScreenMonitorReaderConfig dto)
        {
            // Keyed by the config's ScreenAddress property.
            if (_screenconfig.ContainsKey(dto.ScreenAddress))
            {
                _screenconfig[dto.ScreenAddress] = dto;
            }
            else
            {
                _screenconfig.Add(dto.ScreenAddress, dto);
            }
            return true;
        }
        /// <summary>
        /// 保存或显示屏监控数据
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveScreenMonitorData(ScreenMonitorData dto)
        {
            // Keyed by dto.Screen, the same key GetScreenMonitorData looks up.
            if (_mdbconfig.ContainsKey(dto.Screen))
            {
                _mdbconfig[dto.Screen] = dto;
            }
            else
            {
                _mdbconfig.Add(dto.Screen, dto);
            }
            return true;
        }
        /// <summary>
        /// 保存系统干扰记录信息
        /// </summary>
        /// <param name="reduinfo"></param>
        /// <returns></returns>
        public bool SaveSystemReduInfo(List<SystemRudeInfo> reduinfo)
        {
            // Stores the caller's list reference, so later changes to that list show here.
            _reduinfo = reduinfo;
            return true;
        }

        public bool SaveMonitorReadTypeConfigDTO(MonitorReadTypeConfig monitorReadTypeConfigDTO)
        {

            // Keyed by the config's Address; same insert-or-replace pattern as the other
            // per-screen saves.
            var adrs = monitorReadTypeConfigDTO.Address;
            if (_readTypeConfig.ContainsKey(adrs))
            {
                _readTypeConfig[adrs] = monitorReadTypeConfigDTO;
            }
            else
            {
                _readTypeConfig.Add(adrs, monitorReadTypeConfigDTO);
            }
            return true;
        }

        public MonitorReadTypeConfig GetMonitorReadTypeConfigDTO(ScreenAddress address)
        {
            if (_readTypeConfig.ContainsKey(address))
            {
                return _readTypeConfig[address];
            }
          return null;
        }

        public List<MonitorReadTypeConfig> GetMonitorReadTypeConfigsDTOs(List<ScreenAddress> address)
        {
            // Ignores the address list.
            return _readTypeConfig.Values.ToList();
        }

        public StrategyConfig GetStrategyConfigDTO(ScreenAddress address)
        {
            if (_strategyConfig.ContainsKey(address))
            {
                return _strategyConfig[address];
            }
            return null;
        }

        public List<StrategyConfig> GetStrategyConfigDTOs(List<ScreenAddress> address)
        {
            // Ignores the address list.
            return _strategyConfig.Values.ToList();
        }

        public bool SaveStrategyConfigDTO(StrategyConfig strategyConfigDTO)
        {
            // Keyed by the strategy config's Address.
            var adrs = strategyConfigDTO.Address;
            if (_strategyConfig.ContainsKey(adrs))
            {
                _strategyConfig[adrs] = strategyConfigDTO;
            }
            else
            {
                _strategyConfig.Add(adrs, strategyConfigDTO);
            }
            return true;
        }

        public bool SaveAlarmConfigDTO(AlarmConfig alarmConfigDTO)
        {
            // Keyed by the alarm config's Address.
            var adrs = alarmConfigDTO.Address;
            if (_alarmConfig.ContainsKey(adrs))
            {
                _alarmConfig[adrs] = alarmConfigDTO;
            }
            else
            {
                _alarmConfig.Add(adrs, alarmConfigDTO);
            }
            return true;
        }

        public AlarmConfig GetAlarmConfigDTO(ScreenAddress address)
        {
             if (_alarmConfig.ContainsKey(address))
            {
                return _alarmConfig[address];
            }
            return null;
        }

        public List<AlarmConfig> GetAlarmConfigDTOs(List<ScreenAddress> address)
        {
            // Ignores the address list.
            return _alarmConfig.Values.ToList();
        }

        public bool SaveNovaCareConfigDTO(NovaICareConfig novaICareConfigDTO)
        {
            // Replaced wholesale, null included.
            _novaICareConfig = novaICareConfigDTO;
            return true;
        }

        public NovaICareConfig GetNovaICareConfigDTO()
        {
            return _novaICareConfig;
        }

        /// <summary>
        /// Starts as a new EmailConfig, so GetSystemEmailConfigDTO returns non-null until a null is
        /// saved.
        /// </summary>
        EmailConfig _emailConfig = new EmailConfig();
        public EmailConfig GetSystemEmailConfigDTO()
        {
            return _emailConfig;
        }

        public bool SaveSystemEmailConfigDTO(EmailConfig emailConfigDTO)
        {
            _emailConfig = emailConfigDTO;
            return true;
        }

        public bool SaveSmartBrightConfigDTO(SmartBrightConfig smartBrightConfigDTO)
        {
            // Keyed by the smart-bright config's Address.
            var adrs = smartBrightConfigDTO.Address;
            if (_smartBrightConfig.ContainsKey(adrs))
            {
                _smartBrightConfig[adrs] = smartBrightConfigDTO;
            }
            else
            {
                _smartBrightConfig.Add(adrs, smartBrightConfigDTO);
            }
            return true;
        }

        public List<SmartBrightConfig> GetSmartBrightConfigDTOs(List<ScreenAddress> address)
        {
            // Ignores the address list.
            return _smartBrightConfig.Values.ToList();
        }

        public SmartBrightConfig GetSmartBrightConfigDTO(ScreenAddress address)
        {
            if (_smartBrightConfig.ContainsKey(address))
            {
                return _smartBrightConfig[address];
            }
            return null;
        }
    }
}
