/*
 * Converts screen topology records to and from their objects through the shared mapper. When
 * building a record, ToModel then sets the screen key from its argument, replacing any mapped
 * value.
 */
using AutoMapper;
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class ScreenTopologyExtension
    {
        public static SystemScreenTopology ToDTO(this T_ScreenTopology model)
        {
            return AutoMapperContext.Current.Map<SystemScreenTopology>(model);
        }

        public static T_ScreenTopology ToModel(this SystemScreenTopology dto, string screenId)
        {
            T_ScreenTopology model = AutoMapperContext.Current.Map<T_ScreenTopology>(dto);
            model.ScreenKey = screenId;
            return model;

        }


    }
}
