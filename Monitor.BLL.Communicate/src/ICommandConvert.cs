/*
 * Converts in both directions between Command objects and their typed CommandParams form.
 */
using Monitor.BLL.Common;
using Nova.Monitoring.Common;


namespace Monitor.BLL.Communicate
{
    /// <summary>
    /// 命令集合转换
    /// </summary>
    internal interface ICommandConvert
    {
        CommandParams ConvertCommand(Command command);
        Command ConvertCommand(CommandParams commandParams);

    }
}
