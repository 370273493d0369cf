/*
 * Persists screens and their topology rows. The screen row lives in ScreenInfo and is found by SN
 * through the base lookups, while topology rows are keyed by the address's DB key. Reads convert
 * the screen row and then attach its topology, and writes and deletes change both tables within
 * one RunTransaction call.
 */
using Monitor.BLL.Common;
using Monitor.Persistance.Shared;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.Persistance.Core
{
    public class ScreenInfoRepository : RepositoryBase, IScreenInfoRepository
    {
        #region 接口
        public bool DeleteScreenInfo(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            return Context.ScreenInfo.RunTransaction(() =>
            {
                // The screen row is matched by SN and the topology rows by the DB key built from
                // the same address.
                Context.ScreenInfo.Delete(screen => screen.SN == address.SN);
                Context.ScreenTopology.Delete(topo => topo.ScreenKey == findkey);
            });
        }

        public SystemScreenInfo GetScreenInfo(ScreenAddress address)
        {
            var findkey = address.GetDBKey();
            var rawModel = GetRawScreen(address);
            if (rawModel != null)
            {
                var dto = rawModel.ToDTO();
                if (dto != null)
                {
                    dto.Topologys = Context.ScreenTopology.GetModels(m => m.ScreenKey == findkey)?.Select(m => m.ToDTO()).ToList();
                }
                return dto;
            }
            return null;
        }

        public List<SystemScreenInfo> GetALLScreenInfo()
        {
            var rawModels = GetRawScreens();
            if (rawModels != null)
            {
                var dtos = new List<SystemScreenInfo>();
                // Each screen costs one extra topology query, and rows whose ToDTO gives null are
                // left out, so the list can be shorter than the table.
                foreach (var rawModel in rawModels)
                {
                    var dto = rawModel.ToDTO();
                    if (dto != null)
                    {
                        // The key comes from the converted DTO's own address, because no address
                        // is passed in here.
                        var findkey = dto.Address.GetDBKey();
                        dto.Topologys = Context.ScreenTopology.GetModels(m => m.ScreenKey == findkey)?.Select(m => m.ToDTO()).ToList();
                        dtos.Add(dto);
                    }
                }
                return dtos;
            }
            return null;
        }

        public bool InsertScreenInfo(SystemScreenInfo dto)
        {
            var findkey = dto.Address.GetDBKey();
            return Context.ScreenInfo.RunTransaction(() =>
            {
                var model = dto.ToModel();
                // UpdateDate is stamped only on insert; UpdateScreenInfo copies fields onto the
                // loaded row and leaves it unchanged.
                model.UpdateDate = System.DateTime.Now;
                Context.ScreenInfo.Insert(model);
                if (dto.Topologys != null)
                {
                    Context.ScreenTopology.Insert(dto.Topologys.Select(topo => topo.ToModel(findkey)).ToList());
                }
            });
        }

        public bool UpdateScreenInfo(SystemScreenInfo dto)
        {
            var findkey = dto.Address.GetDBKey();
            var rawModel = GetRawScreen(dto.Address);
            // An unknown screen yields false before any transaction starts, so this method never
            // creates a missing screen.
            if (rawModel == null)
            {
                return false;
            }
            return Context.ScreenInfo.RunTransaction(() =>
            {
                rawModel.Com = dto.Address.Com;
                rawModel.Guid = dto.Address.ScreenGuid;
                rawModel.IsValid = dto.IsValid;
                rawModel.Name = dto.Address.Name;
                rawModel.SN = dto.Address.SN;
                rawModel.FirstSenderSN = dto.Address.FirstSenderSN;
                rawModel.ScreenIndex = dto.Address.ScreenIndex;
                Context.ScreenInfo.Update(rawModel);

                // Topology is replaced as a whole: the old rows for the key are deleted before the
                // current list is inserted, so removed entries do not linger.
                Context.ScreenTopology.Delete(topo => topo.ScreenKey == findkey);
                Context.ScreenTopology.Insert(dto.Topologys?.Select(topo => topo.ToModel(findkey)).ToList());
            });
        }
        #endregion

    }
}
