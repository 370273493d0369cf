// Plain stand-in for the maker's test-tool data engine (Nova.LCTTest.Engine.DataEngine), a service the
// controller program starts at load and stops when its main window is disposed; the service itself
// belongs to the maker's test tool and is not rebuilt, so this only keeps its running state.
namespace Nova.LCTTest.Engine
{
    public static class DataEngine
    {
        public static bool IsRunning { get; private set; }

        public static void StartService()
        {
            IsRunning = true;
        }

        public static void StopService()
        {
            IsRunning = false;
        }
    }
}
