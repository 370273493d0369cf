/*
 * Pairs an integer receive ID with a COPYDATASTRUCT and holds the Windows WM_COPYDATA message
 * number.
 */
namespace ColorMessageCommon {
    public class Receive {
        public int ReceiveID { get; set; }
        public COPYDATASTRUCT Cds { get; set; }
    }
    public static class APIMessage {
        public const int WM_COPYDATA = 0x004A;
    }
}
