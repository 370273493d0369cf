using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.Common;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core.Implements
{
    public static class NovaICareConfigExtension
    {
        public static NovaICareConfig ToDTO(this T_NovaICareConfig model)
        {
            return AutoMapperContext.Current.Map<NovaICareConfig>(model);
        }

        public static T_NovaICareConfig ToModel(this NovaICareConfig dto)
        {
            return AutoMapperContext.Current.Map<T_NovaICareConfig>(dto);
        }
    }

    /// <summary>
    /// NovaICare配置全系统只有一份：Insert 和 Update 都替换已存的那份，没有时就新增
    /// </summary>
    public class NovaICareConfigRepository : RepositoryBase, INovaICareConfigRepository
    {
        public NovaICareConfig GetFrist(Func<NovaICareConfig, bool> where)
        {
            return GetALL(where).FirstOrDefault();
        }

        public List<NovaICareConfig> GetALL(Func<NovaICareConfig, bool> where)
        {
            return Context.NovaICareConfig.GetModels(m => true).Select(m => m.ToDTO()).Where(where).ToList();
        }

        public bool Insert(NovaICareConfig model)
        {
            return Context.NovaICareConfig.RunTransaction(() =>
            {
                Context.NovaICareConfig.Delete(m => true);
                Context.NovaICareConfig.Insert(model.ToModel());
            });
        }

        public bool Update(NovaICareConfig model)
        {
            return Insert(model);
        }

        public bool Delete(NovaICareConfig model)
        {
            return Context.NovaICareConfig.Delete(m => true) > 0;
        }
    }
}
