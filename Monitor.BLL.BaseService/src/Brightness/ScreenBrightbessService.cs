/*
 * Reads a screen's ambient light sensors and its stored brightness, and reduces sensor readings to
 * one ambient value. ReadEnvironmentBrightValue returns one result per sensor location, valid or
 * not. CalcEnvironmentBrightValueInfos keeps only the valid readings and hands them to
 * CalcEnvironmentBright, which drops the lowest and highest when there are at least three and
 * averages the rest. ReadScreenBrightValue goes through the shared ScreenFixInfoService, reading
 * the screen's definition info before fetching its brightness property.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.BaseService.Brightness
{
    public class ScreenEnvironmentValueEventArgs : EventArgs
    {
        /// <summary>
        /// 当前屏的地址
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// 传感器检测的值过滤前
        /// </summary>
        public int SensorValue { get; set; }
    }
    /// <summary>
    /// 屏亮度控制
    /// </summary>
    public class ScreenBrightValueEventArgs : EventArgs
    {
        /// <summary>
        /// 当前屏的地址
        /// </summary>
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 读亮度过程中获知的亮度调节口值
        /// </summary>
        public ScanBDReadAddressInfo AddressInfo { get; set; }
        /// <summary>
        /// 当前读的亮度值是否读取成功
        /// </summary>
        public bool IsSucess { get; set; }
        /// <summary>
        /// 当前检测的亮度值
        /// </summary>
        public int BrightValue { get; set; }
    }
}
namespace Monitor.BLL.BaseService.Brightness
{
    /// <summary>
    /// 环境亮度检测结果
    /// </summary>
    public class EnvironmentBrightResult
    {
        /// <summary>
        /// 当前检测的传感器位置
        /// </summary>
        public SensorLocation Location { get; set; }
        /// <summary>
        /// 检测的环境亮度值
        /// </summary>
        public ValueInfo EnvironmentValue { get; set; }
    }
    public class ScreenBrightbessService:ServiceBase, IScreenBrightbessRead, IScreenBrightbessGet
    {
        /// <summary>
        /// 当前屏幕的地址
        /// </summary>
        ScreenAddress _address;
        /// <summary>
        /// 当前屏幕的传感器
        /// </summary>
        ScreenLightSensorAccessor _sensorAccessor;
        /// <summary>
        /// 屏幕的信息
        /// </summary>
        ScreenFixInfoService _readFixService;
        /// <summary>
        /// Each instance serves one screen address; the fix-info service comes from
        /// ServiceBase.GetInstance.
        /// </summary>
        public ScreenBrightbessService(ScreenAddress address)
        {
            _address = address;
            _sensorAccessor = new ScreenLightSensorAccessor();
            _readFixService = this.GetInstance<ScreenFixInfoService>();
        }
               
        public event EventHandler<ScreenBrightValueEventArgs> OnScreenBrightReadComplate;
        public event EventHandler<ScreenEnvironmentValueEventArgs> OnScreenEnvironmentReadComplate;

        /// <summary>
        /// Null input gives null rather than an empty list. Readings are not filtered here; invalid
        /// ones are dropped later in CalcEnvironmentBrightValueInfos.
        /// </summary>
        public List<EnvironmentBrightResult> ReadEnvironmentBrightValue(List<SensorLocation> location)
        {
            if (location == null)
            {
                return null;
            }
            List<EnvironmentBrightResult> environmentBrightValues = new List<EnvironmentBrightResult>();
            foreach (var item in location)
            {
                ValueInfo info = _sensorAccessor.ReadReadLightSensor(item);
                environmentBrightValues.Add(new EnvironmentBrightResult() { Location = item, EnvironmentValue = info });
            }
            return environmentBrightValues;
        }

        /// <summary>
        /// 读屏体亮度值，每条通道的亮度值
        /// </summary>
        /// <returns>亮度值一样 返回> 0真实值  <0异常值</returns>
        public int ReadScreenBrightValue()
        {
            // The read for this address runs before every get. Missing info or a missing property
            // gives -1; otherwise the byte cast keeps the result within 0 to 255.
            _readFixService.ReadScreenDefineFixInfo(_address);
            ScreenFixInfo info = _readFixService.GetScreenDefineFixInfo(_address);
            if (info == null || info.Property == null)
            {
                return -1;
            }
            return (byte)info.Property.Brightness;
        }
        /// <summary>
        /// 通过一组值，计算出环境亮度值 (返回整数)
        /// </summary>
        /// <param name="environmentBrightResults"></param>
        /// <returns></returns>
        public float CalcEnvironmentBrightValueInfos(List<EnvironmentBrightResult> environmentBrightResults)
        {
            // If no reading is valid the result is NaN, which callers must test with float.IsNaN.
            // Otherwise the value comes from an int and is always a whole number.
            var values = environmentBrightResults
                .Select(w=>w.EnvironmentValue)
                .Where(a => a.IsValid)
                .Select(a => a.Value);
            if ((values != null)&&(values.Count()>0))
            {
                List<float> sensorValues = values.ToList();
                return CalcEnvironmentBright(sensorValues, AutoBrightCalcType.Median);
            }
            else
            {
                return float.NaN;
            }
        }

        /// <summary>
        /// 计算环境亮度
        /// QHB时:	去掉一个最大值和一个最小值，取中间值的平均。
        /// </summary>
        /// <param name="sensorValue"></param>
        /// <param name="ctype"></param>
        /// <returns></returns>
        private int CalcEnvironmentBright(List<float> sensorValue, AutoBrightCalcType ctype)
        {
            // Sorts and trims the caller's list in place. With Median and at least three values
            // the lowest and highest are removed: [5, 1, 9, 3] sorts to [1, 3, 5, 9], trims to [3,
            // 5] and gives 8 / 2 = 4. Fewer than three values are averaged untrimmed, and the int
            // cast truncates, so [1, 2] gives 1.
            sensorValue.Sort();
            float result = 0;
            int count = sensorValue.Count;

            if (ctype == AutoBrightCalcType.Median && count >= 3)
            {
                sensorValue.RemoveAt(count - 1);
                sensorValue.RemoveAt(0);
                count -= 2;
            }

            // An empty list returns 0 instead of dividing by zero.
            if (count == 0)
            {
                return 0;
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    result += sensorValue[i];
                }

                return (int)(result / count);
            }
        }
    }
}
