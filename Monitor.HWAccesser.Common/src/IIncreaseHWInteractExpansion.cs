/*
 * Drives an IIncreaseHWInteract through its reads: each HWReadDate it hands out is passed to func,
 * whose SdkReadRequestData must pass RequestResultVerify and then be accepted by FromArray. The
 * first failure returns false; running out of reads returns true, even when none were given.
 */
using System;
using ServerProxy;

namespace Monitor.HWAccesser.Common
{
    public static class IIncreaseHWInteractExpansion
    {
        public static bool InitIncreaseHW(this IIncreaseHWInteract increaseHWInteract, Func<HWReadDate,SdkReadRequestData> func)
        {
            HWReadDate hWReadDate;
            SdkReadRequestData requestData;
            while (increaseHWInteract.GetReadData(out hWReadDate))
            {
                requestData = func(hWReadDate);
                if (!requestData.Result.RequestResultVerify())
                {
                    return false;
                }
                if (!increaseHWInteract.FromArray(requestData.ReadData))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
