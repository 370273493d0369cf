/*
 * Starts the monitor client: it creates the language folder and watches it, builds the IoC
 * container and hands it the WPF dispatcher, then shows the main window; on exit, the container is
 * disposed.
 */
using Monitor.IocInject;
using Monitor.Language;
using System.IO;
using System.Windows;

namespace Monitor.App
{
    /// <summary>
    /// App.xaml 的交互逻辑：启动语言切换，组装并启动监控服务，再打开主窗口
    /// </summary>
    public partial class App : Application
    {
        private IocStart iocStart;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 语言文件由控制程序写在它的配置目录中，监视前目录须已存在
            Directory.CreateDirectory(LanguageHelper.LCTLanguageConfigPath);
            LanguageHelper.StartWatch();

            iocStart = new IocStart();
            iocStart.Initialize();
            iocStart.SetDispatcher(Dispatcher);

            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The null check covers an exit that happens before startup assigned the container.
            iocStart?.Dispose();
            base.OnExit(e);
        }
    }
}
