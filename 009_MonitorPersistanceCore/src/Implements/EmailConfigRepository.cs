using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.BLL.Common;
using Monitor.DB.Shared.Models;
using Monitor.Persistance.Shared.Contracts;

namespace Monitor.Persistance.Core.Implements
{
    public static class EmailConfigExtension
    {
        public static EmailConfig ToDTO(this T_EmailConfig model)
        {
            return AutoMapperContext.Current.Map<EmailConfig>(model);
        }

        public static T_EmailConfig ToModel(this EmailConfig dto)
        {
            return AutoMapperContext.Current.Map<T_EmailConfig>(dto);
        }
    }

    /// <summary>
    /// 邮件配置全系统只有一份：Insert 和 Update 都替换已存的那份，没有时就新增
    /// </summary>
    public class EmailConfigRepository : RepositoryBase, IEmailConfigRepository
    {
        public EmailConfig GetFrist(Func<EmailConfig, bool> where)
        {
            return GetALL(where).FirstOrDefault();
        }

        public List<EmailConfig> GetALL(Func<EmailConfig, bool> where)
        {
            return Context.EmailConfig.GetModels(m => true).Select(m => m.ToDTO()).Where(where).ToList();
        }

        public bool Insert(EmailConfig model)
        {
            return Context.EmailConfig.RunTransaction(() =>
            {
                Context.EmailConfig.Delete(m => true);
                Context.EmailConfig.Insert(model.ToModel());
            });
        }

        public bool Update(EmailConfig model)
        {
            return Insert(model);
        }

        public bool Delete(EmailConfig model)
        {
            return Context.EmailConfig.Delete(m => true) > 0;
        }
    }
}
