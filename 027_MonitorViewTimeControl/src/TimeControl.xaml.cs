namespace Monitor.View.TimeControl
{
    /// <summary>
    /// Values start at 1, so a default of zero matches neither member.
    /// </summary>
    public enum PeriodEnum { 
        Weekly=1,
        Monthly=2,
    }
}
