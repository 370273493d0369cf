/*
 * Config provider for the system screen list and its change events, which also hands out a
 * screen-info reader.
 */
using Monitor.BLL.BaseService;
using Monitor.BLL.Common;
using Monitor.BLL.Service.Config;

namespace Monitor.BLL.Service
{
    public interface ISystemScreenChangeProvider : IConfigProvider<SystemScreen, SystemScreenChangeEventArgs>
    {
        IScreenInfoGet GetScreenInfoGeter();
    }
}
