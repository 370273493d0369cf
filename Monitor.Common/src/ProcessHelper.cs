/*
 * Starts, finds and ends local processes through System.Diagnostics.Process. Running processes are
 * matched by name as GetProcessesByName expects, without a path or extension, so every process
 * sharing that name counts regardless of where its file lives.
 */
using System.Diagnostics;

namespace Monitor.Common
{
    public class ProcessHelper
    {
        /// <summary>
        /// 启动exe进程
        /// </summary>
        /// <param name="filename">exe路径名称</param>
        /// <param name="arg">启动参数</param>
        public static Process StartProcess(string filename, string arg = "")
        {
            // Start throws if the file cannot be launched; the returned Process belongs to the
            // caller.
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(filename, arg);
            p.Start();
            return p;
        }

        /// <summary>
        /// 根据进程名称检查该程序是否在运行
        /// 返回True在运行，返回False没在运行
        /// </summary>
        /// <param name="processname">进程名称，不带扩展名，但是具有文件名含路径、空格等name限制</param>
        /// <returns></returns>
        public static bool IsProcessRuning(string processname)
        {
            Process[] temp = Process.GetProcessesByName(processname);
            // The Length test decides the result, so any running process with that name gives
            // true.
            if (temp != null && temp.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取当前已经运行的某进程信息
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static Process GetRunProcessByName(string processName)
        {
            var processes = Process.GetProcessesByName(processName);
            if (processes != null && processes.Length > 0)
            {
                // When several processes share the name, the first array element is returned, and
                // no ordering is applied here.
                return processes[0];
            }
            return null;
        }

        public static bool KillProcess(string process)
        {
            //由于要关闭的程序，本程序以刚开始运行还没有启动那个程序，那么这时，temp的长度到底是多少呢
            //现在在检查之前的对象还有没有呢，如果有，关闭这个程序，如果没有那就反回false.因为你本来就没有把它打开过。
            Process[] temp = Process.GetProcessesByName(process);//由于无法确定当前的exe文件是在什么路径下，只能根据进程名称来获取。获取的对象是一个数组
            if (temp != null && temp.Length > 0)
            {
                // Every process with this name is killed, including ones this program did not
                // start; an exception from Kill ends the loop and leaves later processes running.
                foreach (Process tp in temp)
                {
                    tp.Kill();

                }
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
