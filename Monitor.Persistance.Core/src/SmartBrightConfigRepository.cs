/*
 * Maps one SmartBrightConfig row per screen to and from its DTO, using the screen's DB key to find
 * the row.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;

namespace Monitor.Persistance.Core
{
    public class SmartBrightConfigRepository : RepositoryBase, ISmartBrightConfigRepository
    {
        public bool DeleteSmartBrightConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            // Returns true only when at least one row was removed.
            return Context.SmartBrightConfig.Delete(alarm => alarm.ScreenKey == findkey) > 0;
        }

        public SmartBrightConfig GetSmartBrightConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var model = Context.SmartBrightConfig.GetModel(alarm => alarm.ScreenKey == findkey);
            // A missing row gives null; otherwise the caller's address is passed into ToDTO to
            // fill the result.
            if (model == null)
            {
                return null;
            }
            return model.ToDTO(address);
        }

        public bool InsertSmartBrightConfig(SmartBrightConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            // Insert and Update both build a fresh model from the DTO, with the key recomputed
            // from its Address.
            var model = dto.ToModel(findkey);
            return Context.SmartBrightConfig.Insert(model);
        }

        public bool UpdateSmartBrightConfig(SmartBrightConfig dto)
        {
            var findkey = dto.Address.GetDBKey();
            var model = dto.ToModel(findkey);
            return Context.SmartBrightConfig.Update(model);
        }
    }
}
