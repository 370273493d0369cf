namespace ColorMessageCommon {
    /// <summary>
    /// Has no members yet, so an instance carries no data.
    /// </summary>
    public class SendDataToHW {
    }
}
