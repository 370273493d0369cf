/*
 * Attribute that tags a class with a string mark, kept in the settable ConfigMark property.
 */
using Monitor.BLL.Service.Message;
using System;

namespace Monitor.BLL.Service.Config
{
    class ConfigProviderAttribute : Attribute
    {
        public ConfigProviderAttribute(string mark)
        {
            ConfigMark = mark;
        }
        public string ConfigMark { get; set; }
    }
}
