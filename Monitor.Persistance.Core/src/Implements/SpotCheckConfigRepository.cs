/*
 * Keeps one spot-check configuration per screen, keyed by the string from the screen address's
 * GetDBKey. Each method turns the address into that key before it touches the SpotCheckConfig
 * table.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Core.DTOExtensions;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core.Implements
{
    public class SpotCheckConfigRepository : RepositoryBase, ISpotCheckConfigRepository
    {
        public bool DeleteSpotCheckConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            // Returns true only when at least one row matched the key, so deleting a configuration
            // that does not exist returns false.
            return Context.SpotCheckConfig.Delete(alarm => alarm.ScreenKey == findkey) > 0;
        }

        public SpotCheckConfig GetSpotCheckConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var model = Context.SpotCheckConfig.GetModel(alarm => alarm.ScreenKey == findkey);
            // A screen with no stored row gives null instead of an exception, so callers must
            // check for it.
            if (null == model) { return null; }
            return model.ToDTO(address);
        }

        public bool InsertSpotCheckConfig(SpotCheckConfig dto)
        {
            // dto.Screen must be set, because its key becomes the row's ScreenKey.
            var findkey = dto.Screen.GetDBKey();
            return Context.SpotCheckConfig.Insert(dto.ToModel(findkey));
        }

        public bool UpdateSpotCheckConfig(SpotCheckConfig dto)
        {
            var findkey =dto.Screen.GetDBKey();
            return Context.SpotCheckConfig.Update(dto.ToModel(findkey));
        }
    }
}
