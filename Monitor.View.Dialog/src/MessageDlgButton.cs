/*
 * Button sets for the dialog; YesNo also makes the view model set DisplayNo.
 */
namespace Monitor.View.Dialog
{
    public enum MessageDlgButton
    {
        Yes,
        YesNo,
    }

}
