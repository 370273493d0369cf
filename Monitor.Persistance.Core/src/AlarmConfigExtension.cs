/*
 * Converts between stored alarm configuration records and their objects through the shared mapper.
 * The link to a screen is held differently on each side: the object side gets a screen address
 * passed in, and the record side gets a screen key string.
 */
using Monitor.BLL.Common;
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;
using System.Linq.Expressions;

namespace Monitor.Persistance.Core
{
    public static class AlarmConfigExtension
    {
        public static AlarmConfig ToDTO(this T_AlarmConfig model, ScreenAddress address)
        {
            AlarmConfig result = AutoMapperContext.Current.Map<AlarmConfig>(model);
            // The address is not taken from the record. The caller's address replaces whatever the
            // mapper produced.
            result.Address = address;
            return result;
        }

        public static T_AlarmConfig ToModel(this AlarmConfig dto, string Screenkey)
        {
            T_AlarmConfig model = AutoMapperContext.Current.Map<T_AlarmConfig>(dto);
            model.ScreenKey = Screenkey;
            return model;
        }

    }
}
