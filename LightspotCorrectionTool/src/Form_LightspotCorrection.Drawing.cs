/*
 * Holds the state of the light-spot correction form and draws its two pictures from that state.
 * Coefficients are kept as nine UInt16 values per light point in row-major order, so the point at
 * column c and row r starts at (r * m_iCols + c) * 9, and indices 0, 4 and 8 are the red, green
 * and blue diagonal entries. coefManage derives per-entry averages and maxima from _coefsNew.
 * DrawBackgroundImage divides by those maxima to shade each point, so coefManage has to run after
 * coefficients are loaded and before the background is drawn. DrawTopologyImage paints one pixel
 * per light point of the whole screen. The simulation picture enlarges only the scan board that
 * getSimulateRect returns, at m_iSideLength pixels per point, and paints the points in
 * _dicSelectedPoint black over the shaded background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Nova.Drawing;
using Nova.LCT.CorrectionProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.Controls;
using Nova.LCT.GigabitSystem.Correction.Control;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;

namespace LightspotCorrectionTool
{
    // The declarations, the constructor and the drawing of the topology and simulation pictures,
    // which the other parts of this form use.
    public partial class Form_LightspotCorrection : Form, ILCTFunctionForm
    {
        #region 委托与事件
        /// <summary>
        /// 设置屏体亮度（屏体索引，亮度百分比）
        /// </summary>
        public delegate void SetScreenLum(int screenIndex, int lum);

        /// <summary>
        /// 进入、退出校正时通知主窗体
        /// </summary>
        public delegate void CorrectionStateHandle();

        /// <summary>
        /// Stays null until the host assigns it.
        /// </summary>
        public SetScreenLum setScreenLum = null;

        public event CorrectionStateHandle StartCorrectionhandle;

        public event CorrectionStateHandle CloseCorrectionhandle;

        private delegate void ShowProcessTextDelegate(string processText, bool isShowCancelBtn);
        private delegate void RefreshProcessTextDelegate(string processText);
        private delegate void NoParasDelegate();
        private delegate void Uploader_CoefUploadCompletedDele(object sender, CoefUploadCompletedEventArgs e);
        #endregion

        #region 内部类型
        /// <summary>
        /// 选点方式；Rect、Circle 的值即校正画面画框的类型
        /// </summary>
        private enum SelectType
        {
            Null = 0,
            Point = 1,
            Rect = 2,
            Circle = 3
        }

        /// <summary>
        /// 一个灯点保存前后的系数变化
        /// </summary>
        private class CoefChange
        {
            public int iCol;
            public int iRow;
            /// <summary>
            /// 9个系数新值与数据库值之比
            /// </summary>
            public double[] dZoom = new double[9];
            /// <summary>
            /// 9个系数的数据库值
            /// </summary>
            public UInt16[] uCoefs = new UInt16[9];
        }

        /// <summary>
        /// 进入校正前屏体的Gamma、亮度状态，退出时恢复
        /// </summary>
        private class LastGammaBright
        {
            public ScanBoardProperty ScanBdProp = new ScanBoardProperty();
            public byte[] LastGammaTable = null;
            public HDEnableMode HDMode = HDEnableMode.On;
            public bool IsEnterCorrenct = false;
        }
        #endregion

        #region 字段
        private ILCTServerBaseProxy _proxy = null;
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = null;
        private List<PhysicalDisplayInfo> _phyDisplayInfoList = null;
        private List<ILEDDisplayInfo> _ledDisplayList = null;
        private string _selectedPortName = string.Empty;
        private bool _isUseLct = false;

        private DVICoefficientUpload _dviUploader = null;
        private Form_Processing _frmProcessing = null;
        private Frm_CorrectionDisplay _frmDisplay = null;
        private UC_SelectAffirm _tabAffirm = null;
        private FontAdjuster _fontAdjuster = null;
        private Hashtable _hashtable = null;
        private string _languageFilePath = string.Empty;
        private AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        //多语言
        private string str_Title = "光斑校正";
        private string str_NoScreen = "没有检测到屏体，请先配置屏体！";
        private string str_InvalidDB = "无效的数据库！";
        private string str_ErrScreen = "数据库与屏体大小不一致！";
        private string str_NoChange = "系数没有修改！";
        private string str_UnloadDB = "请先加载数据库！";
        private string str_IsClearData = "确定清空选中的灯点吗？";
        private string str_LoadingDb = "正在加载数据库...";
        private string str_SavingDb = "正在保存数据库...";
        private string str_SolidifingCoef = "正在固化系数...";
        private string str_Uploadding = "正在上传系数...";
        private string str_ApplyAllCabinets = "是否将修改应用到所有箱体？";
        private string str_ScreenChange = "屏体已改变，请重新加载数据库！";
        private string str_DbTypeChange = "数据库类型已改变，请重新加载数据库！";
        private string str_UploadSuccessful = "上传系数成功！";
        private string str_UploadFailed = "上传系数失败！";
        private string str_SolidifySuccessful = "固化系数成功！";
        private string str_SolidifyFailed = "固化系数失败！";
        private string str_SaveDBSuccessful = "保存数据库成功！";
        private string str_SaveDBFailed = "保存数据库失败！";
        private string str_Number = "序号";
        private string str_ColNo = "列";
        private string str_RowNo = "行";
        private string str_RCoef = "R系数";
        private string str_GCoef = "G系数";
        private string str_BCoef = "B系数";
        private string str_SettingGamma = "正在设置Gamma...";
        private string str_SetGammaFailed = "设置Gamma失败！";

        //屏体与扫描板
        private int _iSelectScreen = 0;
        private int _iScreenCols = 0;
        private int _iScreenRows = 0;
        private List<ScanBoardRegionInfo> _lstScanBoardRegionInfo = null;
        private int _iSelectedScanBoard = 0;

        //Gamma与亮度
        private List<LastGammaBright> _lastInfoList = new List<LastGammaBright>();
        private List<byte> _lstGamma = null;
        private int _iCountSetGamma = 0;
        private bool _isSetGammaSuccessFul = true;
        /// <summary>
        /// Gamma表的行数（每行16位输出）
        /// </summary>
        private int _maxRowCount = 256;

        //系数，每个灯点9个（3x3颜色矩阵），按行排列
        private UInt16[] _coefsDB = null;
        /// <summary>
        /// The drawing and statistics code below reads only this array and expects at least m_iCols
        /// * m_iRows * 9 entries; with a shorter array, coefManage returns early and
        /// DrawBackgroundImage skips the points that have no data.
        /// </summary>
        private UInt16[] _coefsNew = null;
        private UInt16[] _coefsUpload = null;
        /// <summary>
        /// Width and height of the coefficient grid in light points, used as the row stride when
        /// indexing; they are separate from _iScreenCols and _iScreenRows, which size the topology
        /// bitmap.
        /// </summary>
        private int m_iCols = 0;
        private int m_iRows = 0;
        private bool _isLoadDb = false;
        private bool _isCabinetDb = false;
        private string _strCabinetName = string.Empty;
        private bool _isCoefChange = false;
        private List<CoefChange> _lstCoefChange = new List<CoefChange>();
        /// <summary>
        /// coefManage fills both arrays per coefficient index 0 to 8, and it must do so before
        /// DrawBackgroundImage runs, because that method divides by m_uMaxCoef.
        /// </summary>
        private UInt16[] m_uAvgCoef = new UInt16[9];
        private UInt16[] m_uMaxCoef = new UInt16[9];

        //颜色与系数滑块
        private int m_iColor = (int)Nova.LCT.GigabitSystem.VideoProcess.Module.CorrectionModule.SubcolorConstant.Color;
        private int m_iColorIndex = 0;
        /// <summary>
        /// Positions of the red, green and blue diagonal entries within each point's nine
        /// coefficients.
        /// </summary>
        private int m_iSubColorRed = 0;
        private int m_iSubColorGreen = 4;
        private int m_iSubColorBlue = 8;
        /// <summary>
        /// Current, lower and upper slider values for each coefficient index, all set together by
        /// coefManage.
        /// </summary>
        private int[] _iColorSlider = new int[9];
        private int[] _minColorSlider = new int[9];
        private int[] _maxColorSlider = new int[9];
        private int _iMiddleColorSlider = 50;
        private int _iMaxColorSlider = 100;
        private bool _isColorSliderChange = false;
        private bool _isEditData = false;

        //选点
        private SelectType _selectType = SelectType.Point;
        /// <summary>
        /// Keys are light-point coordinates on the whole screen, not on the board;
        /// DrawSimulateImage reads only the keys.
        /// </summary>
        private Dictionary<Point, int> _dicSelectedPoint = new Dictionary<Point, int>();
        private List<Dictionary<Point, int>> _lstSelectedPoint = null;
        private int _iMaxReturnTime = 20;
        private bool _isSimulateMouseDown = false;
        private Point _startPoint = new Point();
        private Point _endPoint = new Point();
        private Rectangle _selectRect = new Rectangle();
        private Rectangle _selectLightRect = new Rectangle();
        private string m_strTipMessage = string.Empty;

        //画面
        private bool _isTopologyUI = true;
        private float _fTopologyZoom = 1.0f;
        /// <summary>
        /// Edge length in pixels of one light point in the simulation picture; at 5, a board of 64
        /// by 32 points gives a picture of 320 by 160.
        /// </summary>
        private int m_iSideLength = 5;
        /// <summary>
        /// Shared by every drawing method, and each one sets its Color before filling, so no method
        /// depends on the color another one left behind.
        /// </summary>
        private SolidBrush m_solidBrush = new SolidBrush(Color.Black);
        private Bitmap _topologyImage = null;
        private Bitmap _displayImage = null;
        private Bitmap _simulateImage = null;
        #endregion

        /// <summary>
        /// 2053IC Gamma 计算（IcnGamma.dll）
        /// </summary>
        [DllImport("IcnGamma.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern unsafe int CalibrationGamma(int* GammaOutput, int nRefreshRate);

        /// <summary>
        /// Only stores the connection and display lists and builds the helper objects; no screen or
        /// coefficient data is read here.
        /// </summary>
        public Form_LightspotCorrection(ILCTServerBaseProxy proxy,
                                        Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic,
                                        List<PhysicalDisplayInfo> phyDisplayInfoList)
        {
            InitializeComponent();
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _phyDisplayInfoList = phyDisplayInfoList;

            _fontAdjuster = new FontAdjuster();
            _fontAdjuster.Attach(this);

            _frmDisplay = new Frm_CorrectionDisplay();

            _tabAffirm = new UC_SelectAffirm();
            // The panel starts hidden, and its three buttons all lead to AffirmSelectedRect with
            // true, false or null.
            _tabAffirm.Visible = false;
            _tabAffirm.SelectClick += new EventHandler(TabAffirm_SelectClick);
            _tabAffirm.UnselectClick += new EventHandler(TabAffirm_UnselectClick);
            _tabAffirm.CancelClick += new EventHandler(TabAffirm_CancelClick);
        }

        #region 框选确认
        private void TabAffirm_SelectClick(object sender, EventArgs e)
        {
            AffirmSelectedRect(true);
        }

        private void TabAffirm_UnselectClick(object sender, EventArgs e)
        {
            AffirmSelectedRect(false);
        }

        private void TabAffirm_CancelClick(object sender, EventArgs e)
        {
            AffirmSelectedRect(null);
        }

        /// <summary>
        /// 框内灯点加入（true）或移出（false）选中点，null 只取消框选
        /// </summary>
        private void AffirmSelectedRect(bool? isAdd)
        {
            // getSimulateRect fills this with the selected board's origin and size in screen light
            // points; a false return skips the point step, but the cleanup after it still runs.
            Rectangle rect = new Rectangle();
            if (isAdd.HasValue && getSimulateRect(ref rect))
            {
                List<Point> lstPoints = new List<Point>();
                // _selectLightRect is in board-relative points, and both loops also stop at the
                // board's height and width, so a frame that reaches past the board's bottom or
                // right edge is clipped.
                for (int y = _selectLightRect.Top; y < _selectLightRect.Bottom && y < rect.Height; y++)
                {
                    for (int x = _selectLightRect.Left; x < _selectLightRect.Right && x < rect.Width; x++)
                    {
                        //圆形框只取圆内的点（以灯点中心判断）
                        if (_selectType == SelectType.Circle)
                        {
                            // Gives the point centre's offset from the frame centre as a fraction
                            // of the frame size, from -0.5 to 0.5. In a 4 by 4 frame at the
                            // origin, the corner point x = 0, y = 0 gives -0.375 on both axes, and
                            // the sum of squares, 0.28125, exceeds 0.25, so that corner is
                            // dropped.
                            double dx = (x + 0.5 - _selectLightRect.X) / _selectLightRect.Width - 0.5;
                            double dy = (y + 0.5 - _selectLightRect.Y) / _selectLightRect.Height - 0.5;
                            if (dx * dx + dy * dy > 0.25)
                            {
                                continue;
                            }
                        }
                        // Adding the board origin turns the point into the whole-screen
                        // coordinates that _dicSelectedPoint uses.
                        lstPoints.Add(new Point(rect.X + x, rect.Y + y));
                    }
                }
                AddOrRemovePoints(lstPoints, rect.X, rect.Y, isAdd.Value);
            }
            _tabAffirm.Hide();
            AffirmShow(false);
            _selectRect = new Rectangle();
            _frmDisplay.removeRect();
            pictureBox_Simulate.Invalidate();
        }
        #endregion

        #region 画面绘制
        /// <summary>
        /// 绘制拓扑图：每块扫描板一个矩形，选中的扫描板高亮，可显示序号与边框
        /// </summary>
        private void DrawTopologyImage()
        {
            // With no screen size there is nothing to draw, and new Bitmap would throw on a zero
            // or negative size.
            if (_iScreenCols <= 0 || _iScreenRows <= 0)
            {
                return;
            }
            // One pixel per light point; the picture box is resized by _fTopologyZoom below.
            _topologyImage = new Bitmap(_iScreenCols, _iScreenRows);
            using (Graphics graphics = Graphics.FromImage(_topologyImage))
            {
                graphics.Clear(Color.FromArgb(64, 64, 64));
                if (_lstScanBoardRegionInfo != null)
                {
                    for (int i = 0; i < _lstScanBoardRegionInfo.Count; i++)
                    {
                        ScanBoardRegionInfo region = _lstScanBoardRegionInfo[i];
                        Rectangle rect = new Rectangle(region.X, region.Y, region.Width, region.Height);
                        // i is zero-based like _iSelectedScanBoard, while the label drawn below is
                        // i + 1, so board 0 shows as 1.
                        m_solidBrush.Color = i == _iSelectedScanBoard ? Color.FromArgb(0, 120, 215) : Color.FromArgb(120, 120, 120);
                        graphics.FillRectangle(m_solidBrush, rect);
                        if (checkBox_ShowBorder.Checked)
                        {
                            // Subtracting one from width and height keeps the outline inside the
                            // region, because DrawRectangle covers width + 1 pixels.
                            graphics.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                        }
                        if (checkBox_ShowNo.Checked)
                        {
                            graphics.DrawString((i + 1).ToString(), this.Font, Brushes.White, rect.X + 2, rect.Y + 2);
                        }
                    }
                }
            }
            pictureBox_Topology.Image = _topologyImage;
            // For example, with a zoom of 2 and 640 columns, the box becomes 1282 pixels wide.
            pictureBox_Topology.Width = (int)(_iScreenCols * _fTopologyZoom) + 2;
            pictureBox_Topology.Height = (int)(_iScreenRows * _fTopologyZoom) + 2;
        }

        /// <summary>
        /// 绘制模拟图的前景：选中扫描板上已选的灯点（黑色）
        /// </summary>
        private void DrawSimulateImage()
        {
            Rectangle rect = new Rectangle();
            if (!getSimulateRect(ref rect))
            {
                return;
            }
            pictureBox_Simulate.Size = new Size(rect.Width * m_iSideLength, rect.Height * m_iSideLength);
            // The previous foreground bitmap is disposed here, which releases its GDI memory
            // before the replacement is created.
            if (_simulateImage != null)
            {
                _simulateImage.Dispose();
            }
            _simulateImage = new Bitmap(pictureBox_Simulate.Width, pictureBox_Simulate.Height);
            using (Graphics graphics = Graphics.FromImage(_simulateImage))
            {
                m_solidBrush.Color = Color.FromArgb(0, 0, 0);
                // Only keys inside the board are painted. A point at (130, 5) on a board starting
                // at (128, 0), with a side of 5, becomes the 5 by 5 square at (10, 25).
                foreach (Point point in _dicSelectedPoint.Keys)
                {
                    if (rect.Contains(point))
                    {
                        graphics.FillRectangle(m_solidBrush, (point.X - rect.X) * m_iSideLength, (point.Y - rect.Y) * m_iSideLength, m_iSideLength, m_iSideLength);
                    }
                }
            }
            // Pixels of the new bitmap that are not painted stay transparent, so the shaded
            // BackgroundImage shows through everywhere except at the black selected points.
            pictureBox_Simulate.Image = _simulateImage;
            pictureBox_Simulate.Refresh();
        }

        /// <summary>
        /// 绘制模拟图的背景：选中扫描板每个灯点按当前颜色系数的明暗显示
        /// </summary>
        private void DrawBackgroundImage()
        {
            Rectangle rect = new Rectangle();
            // All of these guards must pass; if any fails, the previous background stays in place.
            if (!_isLoadDb || _coefsNew == null || !getSimulateRect(ref rect) || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            Bitmap background = new Bitmap(rect.Width * m_iSideLength, rect.Height * m_iSideLength);
            using (Graphics graphics = Graphics.FromImage(background))
            {
                for (int row = rect.Y; row < rect.Bottom; row++)
                {
                    for (int col = rect.X; col < rect.Right; col++)
                    {
                        // With 100 columns, the point at row 2 and column 3 starts at (2 * 100 +
                        // 3) * 9 = 1827.
                        int index = (row * m_iCols + col) * 9;
                        // Points beyond the coefficient width or past the end of the array are
                        // left unpainted.
                        if (col >= m_iCols || _coefsNew.Length < index + 9)
                        {
                            continue;
                        }
                        //与移除选点时的着色一致
                        byte bColor = (byte)(_coefsNew[index] * 255 / m_uMaxCoef[m_iSubColorRed]);
                        // The red value computed above scales the board's largest red coefficient
                        // to 255; for example, 1200 against a maximum of 2400 gives 127 by integer
                        // division. The green and blue cases recompute the value from their own
                        // diagonal entry.
                        switch (m_iColor)
                        {
                            case 0:
                                m_solidBrush.Color = Color.FromArgb(bColor, 0, 0);
                                break;
                            case 1:
                                bColor = (byte)(_coefsNew[index + 4] * 255 / m_uMaxCoef[m_iSubColorGreen]);
                                m_solidBrush.Color = Color.FromArgb(0, bColor, 0);
                                break;
                            case 2:
                                bColor = (byte)(_coefsNew[index + 8] * 255 / m_uMaxCoef[m_iSubColorBlue]);
                                m_solidBrush.Color = Color.FromArgb(0, 0, bColor);
                                break;
                            default:
                                // Any other color mode, including the -1 that coefManage sets,
                                // shows gray taken from the red coefficient.
                                m_solidBrush.Color = Color.FromArgb(bColor, bColor, bColor);
                                break;
                        }
                        graphics.FillRectangle(m_solidBrush, (col - rect.X) * m_iSideLength, (row - rect.Y) * m_iSideLength, m_iSideLength, m_iSideLength);
                    }
                }
            }
            // The old background is disposed only after the new one is assigned, so the picture
            // box never holds a disposed image.
            Image oldBackground = pictureBox_Simulate.BackgroundImage;
            pictureBox_Simulate.BackgroundImage = background;
            if (oldBackground != null)
            {
                oldBackground.Dispose();
            }
        }
        #endregion

        #region 系数统计
        /// <summary>
        /// 统计载入系数的平均值与最大值，设置各系数滑块的范围（平均值的一半到1.5倍，不超过2457）
        /// </summary>
        private void coefManage()
        {
            // The statistics need the full grid; a missing or short array leaves the previous
            // averages, maxima and slider ranges unchanged.
            int iPointCount = m_iCols * m_iRows;
            if (_coefsNew == null || iPointCount <= 0 || _coefsNew.Length < iPointCount * 9)
            {
                return;
            }
            // The sums use long because at values near 65535, a screen of about 33,000 points
            // would already exceed the range of int.
            long[] sum = new long[9];
            UInt16[] max = new UInt16[9];
            for (int i = 0; i < iPointCount; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    UInt16 coef = _coefsNew[i * 9 + j];
                    sum[j] += coef;
                    if (coef > max[j])
                    {
                        max[j] = coef;
                    }
                }
            }
            for (int j = 0; j < 9; j++)
            {
                // Integer division truncates the average.
                m_uAvgCoef[j] = (UInt16)(sum[j] / iPointCount);
                //作除数，至少为1
                m_uMaxCoef[j] = Math.Max(max[j], (UInt16)1);
                // An average of 1000 gives a range of 500 to 1500 with the slider at 1000. An
                // average of 4000 gives a maximum of 2457, a minimum of 2000 and a slider clamped
                // to 2457.
                _maxColorSlider[j] = Math.Min((int)(m_uAvgCoef[j] * 1.5), 2457);
                _minColorSlider[j] = Math.Min(m_uAvgCoef[j] / 2, _maxColorSlider[j]);
                _iColorSlider[j] = Math.Min(Math.Max((int)m_uAvgCoef[j], _minColorSlider[j]), _maxColorSlider[j]);
            }
            // Each label shows the average of one color's diagonal entry, at indices 0, 4 and 8.
            label_AvgCoefRed.Text = "R:" + m_uAvgCoef[0].ToString();
            label_AvgCoefGreen.Text = "G:" + m_uAvgCoef[4].ToString();
            label_AvgCoefBlue.Text = "B:" + m_uAvgCoef[8].ToString();

            //重新载入滑块范围，回到系数设置面板
            m_iColor = -1;
            // m_iColor was just set to -1, which matches none of the color cases, and the handler
            // receives a null sender and null arguments, so it cannot rely on either.
            button_CoefSet_Click(null, null);
        }
        #endregion
    }
}
