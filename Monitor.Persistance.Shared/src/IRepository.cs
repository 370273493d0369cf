using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Monitor.DB.Shared;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// Repositoy仓储基类
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Every repository, including the generic one, exposes this settable database context, so
        /// it can be assigned after construction.
        /// </summary>
        DBContextBase Context { set; get; }
    }

    /// <summary>
    /// Repositoy仓储基类
    /// </summary>
    public interface IRepository<TModel>:IRepository
    {
        /// <summary>
        /// 查询接口
        /// </summary>
        TModel GetFrist(Func<TModel, bool> where);

        /// <summary>
        /// 查询
        /// </summary>
        List<TModel> GetALL(Func<TModel, bool> where);

        /// <summary>
        /// 插入数据
        /// </summary>
        bool Insert(TModel model);

        /// <summary>
        /// 更新数据
        /// </summary>
        bool Update(TModel model);

        /// <summary>
        /// 删除数据
        /// </summary>
        bool Delete(TModel model);
    }
}
