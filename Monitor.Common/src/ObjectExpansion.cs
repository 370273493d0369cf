/*
 * Wraps Json.NET so that any object can be serialized to a JSON string and a string can be parsed
 * back into T.
 */
using Newtonsoft.Json;
using System;

namespace Monitor.Common
{
    /// <summary>
    /// 系统常规的一些扩展
    /// </summary>
    public static class ObjectExpansion
    {
        public static string ToJson(this Object obj)
        {
            
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception e)
            {
                // On failure the exception message is returned in place of JSON, so the result is
                // still a string.
                return e.Message;
            }
        }

        public static T ToObject<T>(this string objJson)
        {
            try
            {
                return (T)JsonConvert.DeserializeObject(objJson, typeof(T));
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }
}
