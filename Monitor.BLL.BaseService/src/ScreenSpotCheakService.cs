/*
 * Runs a point (spot) check over one LED screen and reports it through three events. InitCheak
 * must run first: it picks the display for the given port and screen index, reads the chip type
 * and the check configuration, and records whether the chip supports point detection. CheakScreen
 * then starts the hardware check and blocks until the accessor reports that the whole screen is
 * done. Each scan board result is raised as it arrives and is kept in a list. When the screen
 * finishes, that list is turned into per-module error data, with scanner coordinates mapped into
 * smart module coordinates when the screen has a flash topology.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser;
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.HWPointDetect;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 每个扫描板检测完成后的结果,检测结果为点校正的（如果是SUIS系列的点校正没有点信息）
    /// </summary>
    public class ScanBDSpotCheakErrorResult
    {
        /// <summary>
        /// 错误点的信息
        /// </summary>
        public RectAllErrorPointInfo ErrorPointInfo { get; set; }
    }

    /// <summary>
    /// Start data for a single scan board: the screen and the address of the board.
    /// </summary>
    public class ScreenScanBDCheakStartEventArgs : EventArgs
    {
        /// <summary>
        /// 开始检测的屏幕
        /// </summary>
        public ScreenAddress ScreenAddress { get; set; }

        /// <summary>
        /// 当前开始检测扫描板标识
        /// </summary>
        public ScanBDReadAddressInfo Address { get; set; }
    }

    public class ScreenSpotCheakService : ServiceBase, IScreenSpotCheak
    {
        /// <summary>
        /// Screen set by InitCheak; CheakScreen and the completion events report against it.
        /// </summary>
        ScreenAddress _address;
        SpotCheckAccesser _spotAccesser;
        IScreenInfoGet _screenGet;
        IScreenFixInfoGet _fixscreenGet;
        ILEDDisplayInfo _checklist;
        /// <summary>
        /// Null when no config was found for the screen; CheakScreen then skips the check.
        /// </summary>
        DetectConfigParams _configParams;
        ChipType _chipType;
        /// <summary>
        /// Set by InitChipInherentProperty. InitCheak leaves it unchanged when it returns before
        /// reaching a display, so it is false until some lookup succeeds.
        /// </summary>
        bool _isSupportSpotCheak;

        /// <summary>
        /// Resolves the screen info services from the Ioc container. The spot accesser belongs to
        /// this instance and is bound to a port only in InitCheak.
        /// </summary>
        public ScreenSpotCheakService()
        {
            _spotAccesser = new SpotCheckAccesser();
            _screenGet = Ioc.Ioc.Get<IScreenInfoGet>();
            _fixscreenGet = Ioc.Ioc.Get<IScreenFixInfoGet>();
        }

        /// <summary>
        /// Returns true only when the screen is found, ScreenIndex lies inside its display list and
        /// a check config exists. Example: with two displays, index 1 passes, while index 2 returns
        /// false before anything else is read. Chip support and the accesser's port are set even
        /// when the config comes back null.
        /// </summary>
        public bool InitCheak(ScreenAddress address)
        {
            _address = address;
            OriginalScreenInfo screenInfo = _screenGet.GetOriginalScreen(address.Com);
            if (screenInfo == null)
                return false;
            if (screenInfo.LEDDisplayInfoList != null && screenInfo.LEDDisplayInfoList.Count > address.ScreenIndex)
            {
                _checklist = screenInfo.LEDDisplayInfoList[(int)address.ScreenIndex];
                ChipType chipType = default(ChipType);
                _fixscreenGet.GetScreenChipType(address, out chipType);
                _chipType = chipType;
                _configParams = _spotAccesser.GetSpotCheckConfig(address.Com, (int)address.ScreenIndex, _checklist.VirtualMode, chipType);
                InitChipInherentProperty();
                _spotAccesser.InitAccesser(address.Com);
                if (_configParams != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Decides chip support in two steps. If the chip maker knows the chip, support means its
        /// extended property implements ISupportPointDetect. Otherwise the inherent property table
        /// is used, and a chip absent from that table counts as unsupported.
        /// </summary>
        void InitChipInherentProperty()
        {
            if (Nova.LCT.GigabitSystem.ChipMaker.ChipDataMaker.GetChipInfo(_chipType) != null)
            {
                _isSupportSpotCheak = Nova.LCT.GigabitSystem.ChipMaker.ChipDataMaker.GetExtendProperty(_chipType) is Nova.LCT.GigabitSystem.ChipDataClass.ChipInterface.ISupportPointDetect;
                return;
            }
            var dict = new Nova.LCT.GigabitSystem.Common.ChipInherentProperty().ChipInherentPropertyDict;
            if (!dict.ContainsKey(_chipType))
            {
                _isSupportSpotCheak = false;
                return;
            }
            _isSupportSpotCheak = dict[_chipType].IsSupportPointDetect;
        }

        public bool CheakScreen()
        {
            // Without a config no check runs and no event is raised, yet the call still returns
            // true.
            if (_configParams == null)//校正参数不能为NULL
                return true;

            // An empty task used only as a signal: the whole-screen handler starts it, and Wait
            // below blocks until then.
            Task runtast = new Task(() => { });
            NotifyScreenCheakStart(_address);
            List<ScanBDSpotCheakResult> relist = new List<ScanBDSpotCheakResult>();
            // Makes sure completion is reported once and that Start is not called a second time,
            // which would throw InvalidOperationException on an already started task.
            bool cheakDone = false;
            // Handlers are added on every call and never removed; the handlers of an earlier call
            // return at once after their own check has ended.
            _spotAccesser.OnALLSpotCheckComplate += (sender, e) =>
            {
                if (cheakDone)
                    return;
                cheakDone = true;
                NotifyScreenCheakComplate(_address, relist);
                runtast.Start();
            };
            _spotAccesser.OnOneScanBDCheckComplate += (sender, e) =>
                {
                    // Board results that arrive after the screen completed are dropped, so the
                    // list is not changed after it was reported.
                    if (cheakDone)
                        return;
                    ScanBDSpotCheakResult result = new ScanBDSpotCheakResult()
                    {
                        Address = new ScanBDReadAddressInfo() { SrcRegionInfo = 
                            new ScanBDReadRegionAddress(_address.Com,e.ScanBDRegion.SenderIndex, e.ScanBDRegion.PortIndex, e.ScanBDRegion.ConnectIndex) },
                        CheakResult = new ScanBDSpotCheakErrorResult() { ErrorPointInfo = e.ErrorPointInfo },
                        IsComplate=e.IsSucess
                    };
                    // Each board result is raised on its own before it joins the list that is
                    // reported when the screen completes.
                    NotifyScreenCheakComplate(_address, result);
                    relist.Add(result);
                };
            // Both handlers are attached before the check starts, so no result event can be
            // missed.
            _spotAccesser.StartCheck(_configParams, _checklist);
            // Blocks the caller until the whole-screen event fires.
            runtast.Wait();
            return true;
        }

        /// <summary>
        /// 通知每个扫描板检测完成
        /// </summary>
        /// <param name="saddress"></param>
        /// <param name="result"></param>
        void NotifyScreenCheakComplate(ScreenAddress saddress, ScanBDSpotCheakResult result)
        {
            if (OnScreenScanBDCheakComplate != null)
            {
                OnScreenScanBDCheakComplate(this, new ScreenScanBDCheakComplateEventArgs() { ScreenAddress = saddress, CheakResult = result });
            }
        } 

        /// <summary>
        /// 通知屏幕开始检测
        /// </summary>
        /// <param name="saddress"></param>
        void NotifyScreenCheakStart(ScreenAddress saddress)
        {
            if (OnScreenCheakStart != null)
            {
                OnScreenCheakStart(this, new ScreenCheakStartEventArgs() { Address = saddress });
            }
        }

        /// <summary>
        /// 通知屏幕检测完成
        /// </summary>
        /// <param name="saddress"></param>
        /// <param name="result"></param>
        void NotifyScreenCheakComplate(ScreenAddress saddress, List<ScanBDSpotCheakResult> result)
        {
            // Builds the screen result only when someone listens. Without fix info or its
            // Property, the type stays HumMonitor and the result list is empty. A smart module
            // screen maps its points through the flash topology; other screens keep scanner
            // coordinates.
            if (OnScreenCheakComplate != null)
            {
                ScreenSpotCheakData data = new ScreenSpotCheakData();
                List<ScanBDSpotCheakData> retmp = new List<ScanBDSpotCheakData>();
                data.SpotCheakDataType = SpotCheakDataType.HumMonitor;
                ScreenFixInfo screenInfo = _fixscreenGet.GetScreenDefineFixInfo(saddress);
                FlashTopology fltop = null;
                if (screenInfo != null)
                {
                    if (screenInfo.Property != null)
                    {
                        if (screenInfo.Property.IsConnectSmartModule)
                        {
                            data.SpotCheakDataType = SpotCheakDataType.SmartModule;
                            fltop = screenInfo.Property.FlashPTopology;
                            retmp = GetScanBDSpotCheakDatas(result, fltop);
                        }
                        else
                        {
                            data.SpotCheakDataType = SpotCheakDataType.HumMonitor;
                            retmp = GetScanBDHubMonitorSpotCheakDatas(result);
                        }
                    }
                }

                data.ScreenAddress = saddress;
                data.CheakResults = retmp;
                OnScreenCheakComplate(this, new ScreenCheakComplateEventArgs() { ScreenSpotCheak = data });
            }
        }

        /// <summary>
        /// 普通屏幕
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        List<ScanBDSpotCheakData> GetScanBDHubMonitorSpotCheakDatas(List<ScanBDSpotCheakResult> result)
        {
            // Hub monitor path: there is no topology, so every point keeps its scanner coordinate.
            // Unlike the smart module path, null conversions are kept, giving one entry per board
            // result.
            if (result == null || result.Count == 0)
            {
                return new List<ScanBDSpotCheakData>();
            }
            List<ScanBDSpotCheakData> relist = new List<ScanBDSpotCheakData>(result.Count);
            for (int i = 0; i < result.Count; i++)
            {
                var tmp = GetScanBDSpotCheakData(result[i], null);
                relist.Add(tmp);
            }
            return relist;
        }

        /// <summary>
        /// 智慧重组屏
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        List<ScanBDSpotCheakData> GetScanBDSpotCheakDatas(List<ScanBDSpotCheakResult> result, FlashTopology flashPTopology)
        {
            // Boards whose result lacks error point info are left out here.
            if (result == null || result.Count == 0)
            {
                return new List<ScanBDSpotCheakData>();
            }
            List<ScanBDSpotCheakData> relist = new List<ScanBDSpotCheakData>();
            for (int i = 0; i < result.Count; i++)
            {
                ScanBDSpotCheakData tmp = GetScanBDSpotCheakData(result[i], flashPTopology);
                if (tmp != null)
                    relist.Add(tmp);
            }
            return relist;
        }

        ScanBDSpotCheakData GetScanBDSpotCheakData(ScanBDSpotCheakResult scanBDSpotCheakResult, FlashTopology flashPTopology)
        {
            // A board without error point info yields null; each caller decides whether to keep
            // it.
            if (scanBDSpotCheakResult == null || scanBDSpotCheakResult.CheakResult == null || scanBDSpotCheakResult.CheakResult.ErrorPointInfo == null)
            {
                return null;
            }
            var errorinfo = scanBDSpotCheakResult.CheakResult.ErrorPointInfo;
            SpotCheakCount count = new SpotCheakCount()
            {
                BlueErrorCount = errorinfo.ErrorBluePointCount,
                GreenErrorCount = errorinfo.ErrorGreenPointCount,
                RedErrorCount = errorinfo.ErrorRedAPointCount,
                VRedErrorCount = errorinfo.ErrorRedBPointCount,
                TotalErrorPointCount = errorinfo.TotalErrorPointCount,
                PixelCount = errorinfo.PixelCount
            };
            // Points are grouped colour by colour in the order R, VRed, B, G, all into one shared
            // list of per-module entries.
            List<ModelSpotCheakErrorData> errorDatas = new List<ModelSpotCheakErrorData>();
            GetModelSpotCheakErrorDatas(ref errorDatas, SpotCheakColorType.R, errorinfo.ErrorRedAPointList, flashPTopology);
            GetModelSpotCheakErrorDatas(ref errorDatas, SpotCheakColorType.VRed, errorinfo.ErrorRedBPointList, flashPTopology);
            GetModelSpotCheakErrorDatas(ref errorDatas, SpotCheakColorType.B, errorinfo.ErrorBluePointList, flashPTopology);
            GetModelSpotCheakErrorDatas(ref errorDatas, SpotCheakColorType.G, errorinfo.ErrorGreenPointList, flashPTopology);

            ScanBDSpotCheakErrorData errorData = new ScanBDSpotCheakErrorData()
            {
                ScanSpotCheakCount = count,
                ModelSpotCheakErrors = errorDatas
            };
            ScanBDSpotCheakData data = new ScanBDSpotCheakData()
            {
                Address = scanBDSpotCheakResult.Address,
                CheakData = errorData
            };
            return data;
        }

        /// <summary>
        /// Groups every point of the given colour list by module, keyed by FlashSerialNumOnThisBus
        /// and SerialNumOfThisBus. The key ignores colour, so one module's entry gathers all
        /// colours and is created with the colour of its first point. Later points bump the count
        /// for their own colour and add the point. Without a topology all points share the key (0,
        /// 0), giving one entry for the whole board.
        /// </summary>
        void GetModelSpotCheakErrorDatas(ref List<ModelSpotCheakErrorData> result, SpotCheakColorType colorType, List<Point> errorRedAPointList, FlashTopology flashPTopology)
        {
            if (errorRedAPointList != null)
            {
                for (int i = 0; i < errorRedAPointList.Count; i++)
                {
                    int flashSerialNumOnThisBus, serialNumOfThisBus;
                    Point pointInModule;
                    ScannerPointToSmartModulePoint(errorRedAPointList[i], flashPTopology, out pointInModule, out flashSerialNumOnThisBus, out serialNumOfThisBus);
                    ModelSpotCheakErrorData data = result.Find(w => { return w.FlashSerialNumOnThisBus == flashSerialNumOnThisBus && w.SerialNumOfThisBus == serialNumOfThisBus; });
                    if (data == null)
                    {
                        data = SpotCheakCountFactofy.GetModelSpotCheakErrorData(colorType, flashSerialNumOnThisBus, serialNumOfThisBus);
                        SpotCheakCountFactofy.AddErrorPoint(data, pointInModule, colorType);
                        result.Add(data);
                    }
                    else
                    {
                        SpotCheakCountFactofy.AddError(data.ScanSpotCheakCount, colorType);
                        SpotCheakCountFactofy.AddErrorPoint(data, pointInModule, colorType);
                    }
                }
            }
        }

        void ScannerPointToSmartModulePoint(Point point, FlashTopology flashPTopology, out Point pointInModule, out int flashSerialNumOnThisBus, out int serialNumOfThisBus)
        {
            if (flashPTopology == null)//没有重组屏，则扫描器坐标即为模组坐标
            {
                pointInModule = point;
                flashSerialNumOnThisBus = 0;
                serialNumOfThisBus = 0;
                return;
            }
            // Finds the first flash region whose half-open rectangle contains the point. Example:
            // a region starting at (64, 0) with 32 columns and 16 rows contains (70, 5), which
            // becomes (6, 5) in the module; (96, 5) falls outside it.
            FlashTopologyAndMeaasge modelMsg = flashPTopology.FlashTopologyAndMeaasges.Find(w => { return w.StartXOfThisFlash <= point.X && point.X < w.StartXOfThisFlash + w.PixelColsOfThisFlash && w.StartYOfThisFlash <= point.Y && point.Y < w.StartYOfThisFlash + w.PixelRowsOfThisFlash; });
            // A point outside every region keeps its scanner coordinate and the (0, 0) key, like a
            // screen without topology.
            if (modelMsg == null)
            {
                pointInModule = point;
                flashSerialNumOnThisBus = 0;
                serialNumOfThisBus = 0;
                return;
            }
            pointInModule = new Point(point.X - modelMsg.StartXOfThisFlash, point.Y - modelMsg.StartYOfThisFlash);
            flashSerialNumOnThisBus = modelMsg.FlashSerialNumOnThisBus;
            serialNumOfThisBus = modelMsg.SerialNumOfThisBus;
        }

        /// <summary>
        /// Splits a scanner point into a grid of equal modules by integer division. Example: point
        /// (70, 40) with 32 by 16 modules gives column 2, row 2, module origin (64, 32) and point
        /// (6, 8) in the module. A zero module size throws DivideByZeroException.
        /// </summary>
        void ScannerPointToModulePoint(Point pointInScanner, int moduleCols, int moduleRows, out Point pointInModule, out int modColIndex, out int modRowIndex)
        {
            modColIndex = pointInScanner.X / moduleCols;
            modRowIndex = pointInScanner.Y / moduleRows;
            Point startPointOfThisFlash = new Point(modColIndex * moduleCols, modRowIndex * moduleRows);
            pointInModule = new Point(pointInScanner.X - startPointOfThisFlash.X, pointInScanner.Y - startPointOfThisFlash.Y);
        }

        /// <summary>
        /// Raised at the start of each check that has a config.
        /// </summary>
        public event EventHandler<ScreenCheakStartEventArgs> OnScreenCheakStart;

        /// <summary>
        /// Raised once per check with the converted results of all boards.
        /// </summary>
        public event EventHandler<ScreenCheakComplateEventArgs> OnScreenCheakComplate;

        /// <summary>
        /// Raised for each scan board as its result arrives.
        /// </summary>
        public event EventHandler<ScreenScanBDCheakComplateEventArgs> OnScreenScanBDCheakComplate;

        /// <summary>
        /// Returns the value worked out by the last InitCheak that reached a display.
        /// </summary>
        public bool IsSupportSpotCheak()
        {
            return _isSupportSpotCheak;
        }
    }
}
