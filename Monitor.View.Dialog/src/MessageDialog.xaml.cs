/*
 * Code-behind for a message window. Its DataContext must be a MessageDialogViewModel by load time,
 * because the Loaded handler casts it.
 */
using System.Windows;

namespace Monitor.View.Dialog
{
    /// <summary>
    /// MessageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class MessageDialog : Window
    {
        public MessageDialog()
        {
            InitializeComponent();
            // 窗口加载后由视图模型取图标和标题
            Loaded += (sender, e) => ((MessageDialogViewModel)DataContext).Loaded.Execute(this);
        }
    }
}
