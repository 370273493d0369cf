namespace Monitor.View.Dialog
{
    /// <summary>
    /// Selects the icon and title. UserDefined has no entry in the view model's map.
    /// </summary>
    public enum DialogTypeEnum
    {
        Information,
        Warning,
        Error,
        UserDefined
    }

}
