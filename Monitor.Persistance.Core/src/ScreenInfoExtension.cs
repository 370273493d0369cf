/*
 * Converts screen information records to and from their objects through the shared mapper.
 * ToAddress also builds a screen address from a record. It copies six identifying fields by hand
 * rather than through the mapper, giving the address form that other converters, such as the alarm
 * and smart brightness ones, take as a parameter.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class ScreenInfoExtension
    {
        public static SystemScreenInfo ToDTO(this T_ScreenInfo model)
        {
            return AutoMapperContext.Current.Map<SystemScreenInfo>(model);
        }

        public static T_ScreenInfo ToModel(this SystemScreenInfo dto)
        {
            return AutoMapperContext.Current.Map<T_ScreenInfo>(dto);
        }

        public static ScreenAddress ToAddress(this T_ScreenInfo model)
        {
           // A new address is made on each call, so changes to it do not reach the record.
           return new ScreenAddress()
            {
                ScreenGuid = model.Guid,
                Name = model.Name,
                Com = model.Com,
                SN = model.SN,
                FirstSenderSN = model.FirstSenderSN,
                ScreenIndex = model.ScreenIndex
            };
           
        }


    }
}
