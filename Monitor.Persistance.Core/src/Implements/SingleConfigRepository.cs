/*
 * Keeps a table that holds a single configuration record. Reads map every stored row to the DTO
 * before filtering. Insert and Update both clear the table and write the new row inside one
 * RunTransaction call, and Delete clears every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.DB.Shared;

namespace Monitor.Persistance.Core.Implements
{
    /// <summary>
    /// 全系统只有一份的配置（邮件、NovaICare）：Insert 和 Update 都替换已存的那份，没有时就新增
    /// </summary>
    public abstract class SingleConfigRepository<TDto, TModel> : RepositoryBase
    {
        /// <summary>配置所在的表</summary>
        protected abstract IDBAccesser<TModel> Table { get; }

        public TDto GetFrist(Func<TDto, bool> where)
        {
            return GetALL(where).FirstOrDefault();
        }

        public List<TDto> GetALL(Func<TDto, bool> where)
        {
            // Every row is loaded and mapped first, because the predicate is typed on the DTO and
            // can only run after mapping.
            return Table.GetModels(m => true).Select(m => AutoMapperContext.Current.Map<TDto>(m)).Where(where).ToList();
        }

        public bool Insert(TDto model)
        {
            return Table.RunTransaction(() =>
            {
                // Clearing before inserting inside the same transaction keeps the table at one
                // record, even when Insert is called repeatedly.
                Table.Delete(m => true);
                Table.Insert(AutoMapperContext.Current.Map<TModel>(model));
            });
        }

        public bool Update(TDto model)
        {
            return Insert(model);
        }

        public bool Delete(TDto model)
        {
            // Returns true only when at least one row was removed, so deleting from an empty table
            // gives false.
            return Table.Delete(m => true) > 0;
        }
    }
}
