/*
 * Dialog outcome; No also covers a window closed without confirming.
 */
namespace Monitor.View.Dialog
{
    public enum MessageDlgResult
    {
        Yes,
        No,
    }

}
