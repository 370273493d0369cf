/*
 * Static helpers that create a MessageDialog, configure the view model taken from its DataContext,
 * and show it modally. ShowDialog blocks until the window closes, and only then does the button
 * overload read the recorded result.
 */
using System.Windows;

namespace Monitor.View.Dialog
{
    public class NovaMessageBox
    {
        public static void Show(string msg, DialogTypeEnum type = DialogTypeEnum.Information)
        {
            var dialog = new MessageDialog();
            // The cast throws InvalidCastException if the DataContext is not a
            // MessageDialogViewModel.
            var vm = (MessageDialogViewModel)dialog.DataContext;

            vm.DialogType = type;
            vm.Content = msg;
            dialog.ShowDialog();
        }

        public static bool Confirm(string msg)
        {
            return NovaMessageBox.Show(msg, MessageDlgButton.YesNo) == MessageDlgResult.Yes;
        }

        public static MessageDlgResult Show(string msg, MessageDlgButton button)
        {
            var dialog = new MessageDialog();
            var vm = (MessageDialogViewModel)dialog.DataContext;

            // Button dialogs always use the Information image and title.
            vm.DialogType = DialogTypeEnum.Information;
            vm.Content = msg;
            vm.Button = button;
            dialog.ShowDialog();

            return vm.MessageDlgResult;
        }
    }
}
