/*
 * Brightness operation kinds, numbered from zero to three.
 */
namespace Monitor.BLL.BaseService
{
    public enum SetBrightType
    {
        SetFixBright = 0,
        SetAutoBright = 1,
        GetAutoBriht = 2,
        OpticalFailureBright = 3
    }
}
