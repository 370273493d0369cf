// Stand-in for the maker's system log (Nova.LCT.GigabitSystem.Log): writes to the trace listeners
// while enabled.
using System.Diagnostics;

namespace Nova.LCT.GigabitSystem.Log
{
    public static class SystemLogCtrl
    {
        public static bool LogEnable = true;

        public static void Error(string message)
        {
            if (LogEnable)
                Trace.WriteLine(message, "Error");
        }

        public static void Debug(string message)
        {
            if (LogEnable)
                Trace.WriteLine(message, "Debug");
        }
    }
}
