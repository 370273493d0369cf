/*
 * Online or offline state, with Online as zero.
 */
namespace Monitor.BLL.BaseService
{
    public enum OnLineState
    {
        Online = 0,
        Offline = 1
    }
}
