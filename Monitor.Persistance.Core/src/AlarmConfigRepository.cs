/*
 * Stores an alarm configuration per screen as one config row plus a set of parameter rows, both
 * tied to the screen through the key from GetDBKey. Writes and deletes change both tables inside
 * one RunTransaction call and return its bool result. Reads build the config first and attach
 * parameters only when a config row exists.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System.Linq;

namespace Monitor.Persistance.Core
{
    public class AlarmConfigRepository : RepositoryBase, IAlarmConfigRepository
    {
        #region 接口
        public bool DeleteAlarmConfig(ScreenAddress address)
        {
            var screenkey = address.GetDBKey();
            return Context.AlarmConfig.RunTransaction(() =>
            {
                // Config and parameter rows are removed together, so no parameter rows stay behind
                // for a screen whose config is gone.
                Context.AlarmConfig.Delete(alarm => alarm.ScreenKey == screenkey);
                Context.AlarmParameter.Delete(parm => parm.ScreenKey == screenkey);
            });
        }

        public AlarmConfig GetAlarmConfig(ScreenAddress address)
        {
            var screenkey = address.GetDBKey();
            var dto = Context.AlarmConfig.GetModel(alarm => alarm.ScreenKey == screenkey)?.ToDTO(address);
            if (dto != null)
            {
                dto.AlarmParameters = Context.AlarmParameter.GetModels(param => param.ScreenKey == screenkey)?.Select(m => m.ToDTO()).ToList();
            }
            return dto;
        }

        public bool InsertAlarmConfig(AlarmConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            return Context.AlarmConfig.RunTransaction(() =>
            {
                Context.AlarmConfig.Insert(dto.ToModel(findkey));
                // AlarmParameters must be non-null here, since LINQ Select on a null sequence
                // throws ArgumentNullException.
                Context.AlarmParameter.Insert(dto.AlarmParameters.Select(param => param.ToModel(findkey)).ToList());
            });
        }

        public bool UpdateAlarmConfig(AlarmConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            return Context.AlarmConfig.RunTransaction(() =>
            {
                Context.AlarmConfig.Update(dto.ToModel(findkey));
                Context.AlarmParameter.Update(dto.AlarmParameters.Select(param => param.ToModel(findkey)).ToList());
            });
        }
        #endregion
    }
}
