/*
 * Dialog kinds; OK, Default and ShowOk share Information's value, so they also share its image and
 * title.
 */
namespace Monitor.View.Dialog
{
    public enum DialogTypeEnum
    {
        Information,
        Warning,
        Error,
        UserDefined,
        // 只带确定按钮的提示框，与 Information 相同
        OK = Information,
        Default = Information,
        ShowOk = Information
    }

}
