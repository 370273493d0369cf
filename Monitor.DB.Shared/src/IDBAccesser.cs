using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Monitor.DB.Shared
{
    /// <summary>
    ///     数据操作
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public interface IDBAccesser<TModel>
    {
        /// <summary>
        /// 获取一个模型
        /// </summary>
        /// <param name="where"></param>
        TModel GetModel(Expression<Func<TModel, bool>> where);

        /// <summary>
        /// The where expression is passed to the data access implementation, so it may only use
        /// members the query provider can translate.
        /// </summary>
        IEnumerable<TModel> GetModels(Expression<Func<TModel, bool>> where);

        int Delete(Expression<Func<TModel, bool>> where);
        /// <summary>
        /// 插入一个 模型类
        /// </summary>
        /// <param name="model"></param>
        bool Insert(TModel model);

        /// <summary>
        /// 批量插入数据
        /// </summary>
        /// <param name="models"></param>
        bool Insert(List<TModel> models);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model"></param>
        bool Update(TModel model);
        /// <summary>
        /// The bool results report success, so a caller has to check them because no exception is
        /// promised.
        /// </summary>
        bool Update(List<TModel> model);
        /// <summary>
        /// Group several writes in one action so they commit or fail together.
        /// </summary>
        bool RunTransaction(Action action);
    }
}
