/*
 * Two-valued port connection state; None and TurnOff are aliases of UnLinked.
 */
namespace Monitor.HWAccesser
{
    public enum LinkState
    {
        Linked,
        UnLinked,

        // 其他版本的写法
        None = UnLinked,
        TurnOff = UnLinked
    }
}
