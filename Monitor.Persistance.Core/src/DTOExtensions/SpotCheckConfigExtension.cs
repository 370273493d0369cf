/*
 * Converts spot-check configuration between the stored row and its DTO through the shared
 * AutoMapper context. The screen link is set by hand afterwards: the DTO gets the address object,
 * and the row gets the string key.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared.Models;

namespace Monitor.Persistance.Core.DTOExtensions
{
    public static class SpotCheckConfigExtension
    {
        public static SpotCheckConfig ToDTO(this T_SpotCheckConfig model, ScreenAddress address)
        {
            var dto = AutoMapperContext.Current.Map<SpotCheckConfig>(model);
            dto.Screen = address;
            return dto;
        }

        /// <summary>
        /// ScreenId is written to ScreenKey as given, so callers pass the address's GetDBKey result
        /// to keep rows findable by address.
        /// </summary>
        public static T_SpotCheckConfig ToModel(this SpotCheckConfig dto,string ScreenId)
        {
            var model = AutoMapperContext.Current.Map<T_SpotCheckConfig>(dto);
            model.ScreenKey = ScreenId;
            return model;
        }
    }
}
