/*
 * Reads and writes one monitor-reader configuration row per screen, keyed by the DB key from the
 * screen's address.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;

namespace Monitor.Persistance.Core
{
    public class ScreenMonitorConfigRepository : RepositoryBase, IScreenMonitorConfigRepository
    {
        #region 接口
        public bool DeleteMonitorConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            // True only when at least one row was deleted.
            return Context.ScreenMonitorConfig.Delete(cfg => cfg.ScreenKey == findkey) > 0;
        }

        public ScreenMonitorReaderConfig GetMonitorConfig(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var dto = Context.ScreenMonitorConfig.GetModel(cfg => cfg.ScreenKey == findkey)?.ToDTO();
            if (dto != null)
            {
                // ToDTO is given no address here, so the caller's address is set on the DTO before
                // it is returned.
                dto.ScreenAddress = address;
            }
            return dto;
        }

        public bool InsertMonitorConfig(ScreenMonitorReaderConfig dto)
        {
            var findkey = dto.ScreenAddress.GetDBKey();
            return Context.ScreenMonitorConfig.Insert(dto.ToModel(findkey));
        }

        public bool UpdateMonitorConfig(ScreenMonitorReaderConfig dto)
        {
            var findkey = dto.ScreenAddress.GetDBKey();
            // The key is recomputed from the DTO's ScreenAddress, so that address must be set.
            return Context.ScreenMonitorConfig.Update(dto.ToModel(findkey));
        }
        #endregion
    }
}
