/*
 * Runs dead-pixel spot checks on a whole screen or on one scan board through DetectPointPerformer,
 * and reports the results through its own two events. InitAccesser must run first, since it
 * creates the performer that both StartCheck overloads use and binds it to a port name. Each
 * StartCheck re-hooks the performer's completion events, whose handlers copy the library's event
 * data into ALLSpotCheckComplateEventArgs or ScanBDCheckComplateEventArgs. GetSpotCheckConfig
 * builds the DetectConfigParams that StartCheck needs from the PointDetectConfig.ini file.
 */
using Monitor.HWAccesser.Common;
using Nova.GigabitController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.HWPointDetect;
using System;
using System.Threading;

namespace Monitor.HWAccesser
{
    public class SpotCheckAccesser : BaseAccesser
    {
        public SpotCheckAccesser()
        { }

        /// <summary>
        /// Path of the INI file that GetSpotCheckConfig reads, inside the shared config folder.
        /// </summary>
        public readonly string PointDetectConfigFileName = ConstValue.CONFIG_FOLDER + "PointDetectConfig.ini";
        private DetectPointPerformer _detectpoint;

        /// <summary>
        /// 初始化访问器
        /// </summary>
        public void InitAccesser(string com)
        {
            // The RAM table is looked up in CommonData beside the application's base folder; each
            // call replaces the performer, and StartCheck hooks the events on whichever performer
            // is current.
            _detectpoint=new DetectPointPerformer(AppDomain.CurrentDomain.BaseDirectory +
                @"..\CommonData\RamTable.bin");
            _detectpoint.ServerProxy = Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy;
            _detectpoint.SelectedPortName = com;
        }

        /// <summary>
        /// Raised when the whole run ends: IsSucess is always true here, with the succeeded and
        /// total counts copied from the library.
        /// </summary>
        private void _detectpoint_CompletedDetectAllScanBdEvent(object sender, CompletedDetectAllScanBdEventArgs e)
        {
            if (OnALLSpotCheckComplate != null)
            {
                OnALLSpotCheckComplate(this, new ALLSpotCheckComplateEventArgs()
                {
                    IsSucess = true,
                    ComplateCount = e.SucceedCount,
                    TotleSpotCheck = e.TotalDetectCount
                });
            }
        }
        /// <summary>
        /// Per-board result, with the board region and its error points copied through.
        /// </summary>
        private void _detectpoint_CompletedDetectOneScanBdEvent(object sender, CompletedDetectOneScanBdEventArgs e)
        {
            if (OnOneScanBDCheckComplate != null)
            {
                OnOneScanBDCheckComplate(this, new ScanBDCheckComplateEventArgs()
                {
                    IsSucess = e.IsDetectedSuccessful,
                    ScanBDRegion=e.ScanBdInfo,
                    ErrorPointInfo=e.ErrorPointInfo
                });
            }
        }

        /// <summary>
        /// 启动整屏点检
        /// </summary>
        /// <param name="configParams"></param>
        /// <param name="olddisplay"></param>
        public void StartCheck(DetectConfigParams configParams, ILEDDisplayInfo olddisplay)
        {
            // Removing before adding keeps exactly one subscription per handler however often
            // StartCheck runs, since removing an absent handler does nothing.
            _detectpoint.CompletedDetectOneScanBdEvent -= _detectpoint_CompletedDetectOneScanBdEvent;
            _detectpoint.CompletedDetectAllScanBdEvent -= _detectpoint_CompletedDetectAllScanBdEvent;
            _detectpoint.CompletedDetectOneScanBdEvent += _detectpoint_CompletedDetectOneScanBdEvent;
            _detectpoint.CompletedDetectAllScanBdEvent += _detectpoint_CompletedDetectAllScanBdEvent;
            // A start error other than None is reported as a failed run with zero counts, and it
            // goes unreported when there is no subscriber; otherwise results arrive through the
            // hooked events.
            if (_detectpoint.DetectPoint(olddisplay, configParams) != DetectPointError.None && OnALLSpotCheckComplate != null)
            {
                OnALLSpotCheckComplate(this, new ALLSpotCheckComplateEventArgs()
                {
                    IsSucess=false
                });
            }

        }

        public event EventHandler<ALLSpotCheckComplateEventArgs> OnALLSpotCheckComplate;
        
        public event EventHandler<ScanBDCheckComplateEventArgs> OnOneScanBDCheckComplate;

        /// <summary>
        /// 启动单个单元板点检
        /// </summary>
        /// <param name="configParams"></param>
        /// <param name="address"></param>
        public void StartCheck(DetectConfigParams configParams, ScanBoardRegionInfo address)
        {
            // Same re-hooking as the whole-screen overload.
            _detectpoint.CompletedDetectOneScanBdEvent -= _detectpoint_CompletedDetectOneScanBdEvent;
            _detectpoint.CompletedDetectAllScanBdEvent -= _detectpoint_CompletedDetectAllScanBdEvent;
            _detectpoint.CompletedDetectOneScanBdEvent += _detectpoint_CompletedDetectOneScanBdEvent;
            _detectpoint.CompletedDetectAllScanBdEvent += _detectpoint_CompletedDetectAllScanBdEvent;
            if (_detectpoint.DetectPoint(address, configParams) != DetectPointError.None && OnALLSpotCheckComplate != null)
            {
                OnALLSpotCheckComplate(this, new ALLSpotCheckComplateEventArgs()
                {
                    IsSucess = false
                });
            }
        }
        /// <summary>
        /// 获取点检配置文件
        /// </summary>
        /// <param name="com"></param>
        /// <param name="screenIndex"></param>
        /// <param name="vtype"></param>
        /// <param name="cype"></param>
        /// <returns></returns>
        public DetectConfigParams GetSpotCheckConfig(string com, int screenIndex, VirtualModeType vtype, ChipType cype)
        {
            Nova.GigabitController.ProgramConfig config = new ProgramConfig();
            ProgramConfig.LoadConfigFile(PointDetectConfigFileName, out config);
            // Returns null when the file yields no entries, or has none for this com, screen index
            // and chip type.
            if (config != null && config.PointDetectConfigDict != null && config.PointDetectConfigDict.Count > 0)
            {

                string key = PointDetectConfig.GetKey(com, screenIndex, cype);
                if (config.PointDetectConfigDict.ContainsKey(key))
                {
                    var right = config.PointDetectConfigDict[key];
                    bool isvirtual = false;
                    // Only the two VirtualLarge modes count as virtual; every other mode is sent
                    // as real.
                    if (vtype == VirtualModeType.VirtualLargeDoubleReal || vtype == VirtualModeType.VirtualLargeSingleReal)
                        isvirtual = true;
                    HWDetectPointType dtype = HWDetectPointType.OnRBlackB;
                    // Detect types other than the two known ones fall back to OnRBlackB.
                    switch (right.DetectType)
                    {
                        case DetectPointType.OnRBlackB:
                            dtype = HWDetectPointType.OnRBlackB;
                            break;
                        case DetectPointType.BLightRGLight:
                            dtype = HWDetectPointType.BLightRGLight;
                            break;
                        default:
                            dtype = HWDetectPointType.OnRBlackB;
                            break;
                    }
                    // Gain steps are shifted left by two and cut to a byte: step 3 gives 12, while
                    // step 64 gives 256, which wraps to 0.
                    byte rgb = (byte)(right.DetectRedGainStep << 2);
                    byte ggb = (byte)(right.DetectGreenGainStep << 2);
                    byte bgb = (byte)(right.DetectBlueGainStep << 2);
                    // The red gain value is passed a second time as the last argument.
                    return new DetectConfigParams(cype, isvirtual, right.DetectThreshold, dtype, right.IsUseGain, rgb, ggb, bgb, rgb);
                }
            }
            return null;
        }




    }
    /// <summary>
    /// Final result of a run; after a start failure only IsSucess is set, and it is false.
    /// </summary>
    public class ALLSpotCheckComplateEventArgs : EventArgs
    {
        public bool IsSucess { get; set; }
        public int ComplateCount { get; set; }
        public int TotleSpotCheck { get; set; }
    }
    public class ScanBDCheckComplateEventArgs : EventArgs
    {
        public bool IsSucess { get; set; }
        public ScanBoardRegionInfo ScanBDRegion { get; set; }
        public RectAllErrorPointInfo ErrorPointInfo { get; set; }
    }
}
