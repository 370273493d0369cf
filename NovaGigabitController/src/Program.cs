/*
 * Starts the controller application. It checks whether the process runs as administrator, loads
 * the settings and the FormMain language table, and looks for another copy of the same program. An
 * elevated first copy installs the UI exception handler and runs FormMain. A non-elevated first
 * copy relaunches itself with the "runas" verb and ends. When another copy is found, on either
 * path, a localized "already started" message is shown and the other copy's main window is brought
 * forward on Windows.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    static class Program
    {
        #region 函数
        /// <summary>
        /// Show command passed to ShowWindowAsync to restore and show the other instance's main
        /// window.
        /// </summary>
        const int WS_SHOWNORMAL = 1;
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach); //调整一个或者多个线程的输入处理机制
        [DllImport("User32.dll")]
        private static extern uint GetWindowThreadProcessId(int hwnd, ref uint procID); //获取线程
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId(); //获取线程

        /// <summary>
        /// 闪烁任务栏窗口
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool FlashWindow(int hwnd, bool bInvert);
        #endregion

        /// <summary>
        /// Set by ReadConfigFile; a missing or unloadable file is replaced by a default config, so
        /// it is not null once that method returns.
        /// </summary>
        private static ProgramConfig _programConfig = null;
        private static readonly String STR_LANG_ZHCN = "zh-CN";
        /// <summary>
        /// Built once from the startup folder; each culture has its own subfolder under Lang.
        /// </summary>
        private static String APPLICATION_LANG_PATH = Application.StartupPath + "\\Lang\\";             //语言文件路径
        static String STR_FORMMAIN = "FormMain";            //主窗口
        /// <summary>
        /// FormMain's localized strings, filled by ReadConfigFile and looked up by key in Main.
        /// </summary>
        private static Hashtable _hsLangTable = null;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            Application.EnableVisualStyles();

            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Decides the branch: administrators run the form, others relaunch elevated.
            bool rslt = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (rslt)
            {
                CustomMessageBox.IsShowTopMost = true;
                // Must run before the instance check because the "already started" text comes from
                // the language table this call fills.
                ReadConfigFile();

                Process current = Process.GetCurrentProcess();
                Process process = RunningInstance(current);
                if (process == null)
                {
                    // Only the copy that will show FormMain installs the UI exception handler.
                    Nova.Diagnostics.ExceptionHandle.InitializeUIThreadExceptionHandler();
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new FormMain());
                }
                else
                {
                    String str = "";
                    // If the key is not in the table, the built-in Chinese text is used instead.
                    if (!CustomTransform.GetLanguageString("ProgramHasStart", _hsLangTable, out str))
                    {
                        str = "程序已经启动！";
                    }

                    using (CustomMessageBox message = new CustomMessageBox())
                    {
                        message.Message = str;
                        message.MessageType = Nova.Windows.Forms.MessageBoxIconType.Error;
                        message.Buttons = MessageBoxButtons.OK;
                        message.StartPosition = FormStartPosition.CenterScreen;

                        message.ShowDialog();
                    }

                    // After the dialog closes, this copy only brings the other window forward and
                    // then returns from Main.
                    HandleRunningInstance(process, current);
                }
            }
            else
            {
                CustomMessageBox.IsShowTopMost = true;
                ReadConfigFile();

                Process current = Process.GetCurrentProcess();
                // The check runs before elevation, so a second copy shows the message instead of
                // launching another elevated process.
                Process process = RunningInstance(current);
                if (process == null)
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = Application.ExecutablePath;
                    // "runas" asks Windows for elevation; the new process goes through Main again
                    // and this time takes the administrator branch.
                    info.Verb = "runas";
                    try
                    {
                        System.Diagnostics.Process.Start(info);
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // The user declined the elevation prompt: this copy just exits.
                    }
                    // No form was started in this copy, so Main returns after this and the process
                    // ends.
                    Application.Exit();
                }
                else
                {
                    String str = "";
                    if (!CustomTransform.GetLanguageString("ProgramHasStart", _hsLangTable, out str))
                    {
                        str = "程序已经启动！";
                    }

                    using (CustomMessageBox message = new CustomMessageBox())
                    {
                        message.Message = str;
                        message.MessageType = Nova.Windows.Forms.MessageBoxIconType.Error;
                        message.Buttons = MessageBoxButtons.OK;
                        message.StartPosition = FormStartPosition.CenterScreen;

                        message.ShowDialog();
                    }
                    HandleRunningInstance(process, current);
                }
            }
        }

        /// <summary>
        /// 查找并获取正在运行的实例
        /// </summary>
        public static Process RunningInstance(Process current)
        {
            Debug.WriteLine("ZX---当前线程ID:" + current.Id.ToString());
            // Under Mono the other instances carry the runtime's name; they are found by the program
            // on their command line.
            Process[] processes = Process.GetProcessesByName(current.ProcessName).Concat(Process.GetProcesses().Where(RunsThisProgram)).ToArray();
            foreach (Process process in processes)
            {
                Debug.WriteLine("ZX---找到进程名相同的ID:" + process.Id.ToString());
                // The current process is always among the candidates and is skipped.
                if (process.Id != current.Id)
                {
                    Debug.WriteLine("ZX---找到进程名相同但不是本进程的ID:" + process.Id.ToString());
                    // The first test looks only at the current process. When this assembly's path,
                    // with forward slashes turned into backslashes, equals the current main module
                    // path, any other candidate is accepted. Otherwise the candidate must name
                    // this program on its command line.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == current.MainModule.FileName || RunsThisProgram(process))
                    {
                        Debug.WriteLine("ZX---找到同一文件启动进程的ID:" + process.Id.ToString());
                        return process;
                    }
                }
            }
            Debug.WriteLine("ZX---找不到同进程名且同一文件启动的ID");
            return null;
        }

        /// <summary>
        /// Under Mono a process's main module is the runtime; the program it runs is named on its
        /// command line.
        /// </summary>
        private static bool RunsThisProgram(Process process)
        {
            // /proc exists only on Linux-like systems; where the file is missing, the method
            // returns false.
            string commandLine = "/proc/" + process.Id + "/cmdline";
            string program = System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            // cmdline holds the arguments separated by NUL characters, and only file names are
            // compared. For example, "/opt/x/App.exe" matches a program named "App.exe".
            return System.IO.File.Exists(commandLine) && System.IO.File.ReadAllText(commandLine).Split('\0').Any(arg => System.IO.Path.GetFileName(arg) == program);
        }

        /// <summary>
        /// 操作已在运行的实例
        /// </summary>
        public static void HandleRunningInstance(Process instance, Process curThread)
        {
            // The Windows calls that bring the running window forward do not exist under Mono;
            // there this copy just ends after the message.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                return;
            Debug.WriteLine("ZX---将进行远程操作");
            uint curThread1 = GetCurrentThreadId();//获取当前进程主线程ID
            Debug.WriteLine("ZX---获取当前进程主线程ID" + curThread1.ToString());
            uint curThread2 = 0;
            // The return value is the window's thread ID; curThread2 receives the owning process
            // ID and is not used afterwards.
            uint curThread3 = GetWindowThreadProcessId((int)instance.MainWindowHandle, ref curThread2);//获取已经存在进程主线程ID

            Debug.WriteLine("ZX---获取已经存在进程主线程ID" + curThread3.ToString());
            // Attaching this thread's input to the other window's thread lets SetForegroundWindow
            // take effect from this process. The two threads are detached again after activation.
            bool b = AttachThreadInput(curThread1, curThread3, true);//连接线程输入
            Debug.WriteLine("ZX---连接远程窗口线程输入，窗口Handle:" + instance.MainWindowHandle.ToString() + ",res:" + b.ToString());
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);//显示

            b = SetForegroundWindow(instance.MainWindowHandle); //激活
            Debug.WriteLine("ZX---设置远程窗口，窗口Handle:" + instance.MainWindowHandle.ToString() + ",res:" + b.ToString());
            b = AttachThreadInput(curThread1, curThread3, false);//分离输入
            // Also flashes the window's taskbar button, as a cue if activation did not happen.
            FlashWindow((int)instance.MainWindowHandle, true);//闪烁窗口
        }

        /// <summary>
        /// 读文件
        /// </summary>
        public static void ReadConfigFile()
        {
            // A missing file and a failed load both fall back to a new config with the default
            // resolution.
            if (!System.IO.File.Exists(ConstValue.APPLICATION_CONFIG_FILE))
            {
                _programConfig = new ProgramConfig();
                _programConfig.SetDefaultResolution();
            }
            else
            {
                Boolean rslt = ProgramConfig.LoadConfigFile(ConstValue.APPLICATION_CONFIG_FILE, out _programConfig);
                if (!rslt)
                {
                    _programConfig = new ProgramConfig();
                    _programConfig.SetDefaultResolution();
                }
            }

            //获取语言资源
            String strLang = STR_LANG_ZHCN;
            // An empty LastLangExtern keeps zh-CN as the language.
            if (_programConfig.LastLangExtern != "")
            {
                strLang = _programConfig.LastLangExtern;
            }

            String strLangPath = APPLICATION_LANG_PATH + strLang + "\\";
            // For example, strLang "en-US" gives StartupPath\Lang\en-US\FormMain.en-US.resources.
            String strFileName = strLangPath + STR_FORMMAIN + "." + strLang + ".resources";
            // The table is read under the name "FormMain_String". The same file name is then
            // passed to CustomMessageBox so the dialog buttons use this language.
            Nova.Resource.Language.MultiLanguageUtils.ReadLanguageResource(strFileName, STR_FORMMAIN + "_String", out _hsLangTable);
            //给弹出的Message对话框里的按钮显示赋值。
            CustomMessageBox.LangFileName = strFileName;
        }
    }
}
