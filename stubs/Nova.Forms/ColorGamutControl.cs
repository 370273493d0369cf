// Stand-in for the maker's chromaticity-diagram control (Nova.Control.ColorGamut.ColorGamut) and
// its triangle records (Nova.Correct.ComputeCommon): draws the CIE 1931 xy diagram - the spectral
// locus filled with its colours, the wavelength marks, the black-body (Planckian) locus with
// colour temperatures, a coordinate grid - and over it the gamut triangles and measured points the
// caller hands it. The mouse zooms (wheel) and pans (drag) when IsMouseOper, and drags the first
// triangle's white point when IsMoveWhite.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nova.Correct.ComputeCommon;

namespace Nova.Correct.ComputeCommon
{
    /// <summary>A gamut: red, green and blue primaries (CIE xy), its white point and the primaries' luminance.</summary>
    public class TrianglePoint
    {
        public PointF Red { get; set; }
        public PointF Green { get; set; }
        public PointF Blue { get; set; }
        public PointF Whihte { get; set; }
        public double RedLum { get; set; }
        public double GreenLum { get; set; }
        public double BlueLum { get; set; }

        public TrianglePoint(PointF red, PointF green, PointF blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>Area of the triangle in xy units (shoelace formula).</summary>
        public double Area
        {
            get
            {
                return Math.Abs((Red.X * (Green.Y - Blue.Y) + Green.X * (Blue.Y - Red.Y) + Blue.X * (Red.Y - Green.Y)) / 2.0);
            }
        }
    }

    /// <summary>A triangle as drawn: its points, line colour and width.</summary>
    public class ColorTriangleObject
    {
        public TrianglePoint Triangle { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }

        public ColorTriangleObject(TrianglePoint triangle, Color lineColor, int lineWidth)
        {
            Triangle = triangle;
            LineColor = lineColor;
            LineWidth = lineWidth;
        }
    }
}

namespace Nova.Control.ColorGamut
{
    public class ColorGamut : UserControl
    {
        public enum ControlDragType
        {
            None,
            Horizonal,
            Vertical,
            Both
        }

        /// <summary>A key that must be held for the mouse to zoom or pan.</summary>
        public enum FunctionKeyShortcuts
        {
            None,
            Ctrl,
            Shift,
            Alt
        }

        /// <summary>CIE 1931 2° spectral locus: wavelength (nm), x, y.</summary>
        private static readonly double[,] SpectralLocus =
        {
            { 380, 0.1741, 0.0050 }, { 400, 0.1733, 0.0048 }, { 420, 0.1714, 0.0051 }, { 430, 0.1689, 0.0069 },
            { 440, 0.1644, 0.0109 }, { 450, 0.1566, 0.0177 }, { 460, 0.1440, 0.0297 }, { 470, 0.1241, 0.0578 },
            { 475, 0.1096, 0.0868 }, { 480, 0.0913, 0.1327 }, { 485, 0.0687, 0.2007 }, { 490, 0.0454, 0.2950 },
            { 495, 0.0235, 0.4127 }, { 500, 0.0082, 0.5384 }, { 505, 0.0039, 0.6548 }, { 510, 0.0139, 0.7502 },
            { 515, 0.0389, 0.8120 }, { 520, 0.0743, 0.8338 }, { 525, 0.1142, 0.8262 }, { 530, 0.1547, 0.8059 },
            { 540, 0.2296, 0.7543 }, { 550, 0.3016, 0.6923 }, { 560, 0.3731, 0.6245 }, { 570, 0.4441, 0.5547 },
            { 580, 0.5125, 0.4866 }, { 590, 0.5752, 0.4242 }, { 600, 0.6270, 0.3725 }, { 610, 0.6658, 0.3340 },
            { 620, 0.6915, 0.3083 }, { 630, 0.7079, 0.2920 }, { 640, 0.7190, 0.2809 }, { 650, 0.7260, 0.2740 },
            { 660, 0.7300, 0.2700 }, { 680, 0.7334, 0.2666 }, { 700, 0.7347, 0.2653 }
        };

        private static readonly int[] LabelledWavelengths = { 380, 460, 470, 480, 490, 500, 510, 520, 540, 560, 580, 600, 620, 700 };

        private const double XRange = 0.8;
        private const double YRange = 0.9;
        private const int Margin = 28;

        private Bitmap _diagram;
        private Size _bitmapSize = new Size(386, 386);
        private float _magnification = 1f;
        private PointF _pan;
        private Point _dragStart;
        private PointF _panStart;
        private bool _dragging;
        private bool _draggingWhite;
        private PointF? _hoverPoint;

        public ColorGamut()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        /// <summary>Raised when the user drags the first triangle's white point (IsMoveWhite).</summary>
        public event EventHandler WhitePointChanged;

        public float BigCircle { get; set; } = 12f;
        public float SmallCircle { get; set; } = 6f;
        /// <summary>Measured points closer than this (pixels) to one already drawn are left out.</summary>
        public float ChromaDistributionFiltrate { get; set; } = 2f;
        /// <summary>Colour temperatures (K) marked on the black-body locus; empty for the default marks.</summary>
        public int[] CommonColorT { get; set; } = new int[0];
        public ControlDragType DragType { get; set; } = ControlDragType.Both;
        public FunctionKeyShortcuts SetFunctionKey { get; set; } = FunctionKeyShortcuts.None;
        public bool IsDrawBlackBodyLine { get; set; } = true;
        public bool IsDrawColorTempertureValue { get; set; } = true;
        public bool IsDrawRectCoordinateSystem { get; set; } = true;
        public bool IsDrawWavelength { get; set; } = true;
        public bool IsMouseOper { get; set; } = true;
        public bool IsMoveWhite { get; set; }
        public Color MouserHoverColor { get; set; } = Color.White;
        /// <summary>Zoom step of one wheel notch.</summary>
        public float MultiplyingPower { get; set; } = 0.1f;
        public float MaxMultiple { get; set; } = 4f;
        public float MixMultiple { get; set; } = 0.5f;
        /// <summary>Pan of the diagram in pixels.</summary>
        public int XIndex { get; set; }
        public int YIndex { get; set; }
        /// <summary>Measured points (x, y) drawn as crosses.</summary>
        public List<PointF> ListLxy { get; set; }
        public List<ColorTriangleObject> ChromaList { get; set; } = new List<ColorTriangleObject>();

        public float MagnificationTimes
        {
            get { return _magnification; }
            set { _magnification = Math.Max(Math.Min(MixMultiple, MaxMultiple), Math.Min(Math.Max(MixMultiple, MaxMultiple), value)); Invalidate(); }
        }

        /// <summary>Size of the diagram drawing; it is centred in the control.</summary>
        public Size BitmapSize
        {
            get { return _bitmapSize; }
            set
            {
                if (value.Width > 0 && value.Height > 0 && value != _bitmapSize)
                {
                    _bitmapSize = value;
                    _diagram?.Dispose();
                    _diagram = null;
                    Invalidate();
                }
            }
        }

        /// <summary>Redraws with the current triangles and points.</summary>
        public void RefreshAreaNew()
        {
            if (InvokeRequired)
                BeginInvoke(new Action(Invalidate));
            else
                Invalidate();
        }

        #region geometry
        private RectangleF PlotArea()
        {
            float left = (Width - _bitmapSize.Width) / 2f + Margin;
            float top = (Height - _bitmapSize.Height) / 2f + Margin / 2f;
            return new RectangleF(left, top, _bitmapSize.Width - Margin * 1.5f, _bitmapSize.Height - Margin * 1.5f);
        }

        /// <summary>Pixel of a chromaticity (x, y).</summary>
        public PointF ToScreen(double x, double y)
        {
            RectangleF area = PlotArea();
            float px = area.Left + (float)(x / XRange * area.Width * _magnification) + XIndex + _pan.X;
            float py = area.Bottom - (float)(y / YRange * area.Height * _magnification) + YIndex + _pan.Y;
            return new PointF(px, py);
        }

        /// <summary>Chromaticity (x, y) under a pixel.</summary>
        public PointF ToChromaticity(PointF pixel)
        {
            RectangleF area = PlotArea();
            double x = (pixel.X - area.Left - XIndex - _pan.X) / (area.Width * _magnification) * XRange;
            double y = (area.Bottom - pixel.Y + YIndex + _pan.Y) / (area.Height * _magnification) * YRange;
            return new PointF((float)x, (float)y);
        }

        private PointF[] LocusPolygon()
        {
            int n = SpectralLocus.GetLength(0);
            var points = new PointF[n];
            for (int i = 0; i < n; i++)
                points[i] = ToScreen(SpectralLocus[i, 1], SpectralLocus[i, 2]);
            return points;
        }

        /// <summary>Chromaticity of the black body at temperature kelvin (Kim et al. cubic fit, 1667 K to 25000 K).</summary>
        public static PointF PlanckianXY(double kelvin)
        {
            double t = Math.Max(1667, Math.Min(25000, kelvin));
            double x = t <= 4000
                ? -0.2661239e9 / (t * t * t) - 0.2343589e6 / (t * t) + 0.8776956e3 / t + 0.179910
                : -3.0258469e9 / (t * t * t) + 2.1070379e6 / (t * t) + 0.2226347e3 / t + 0.240390;
            double y = t <= 2222
                ? -1.1063814 * x * x * x - 1.34811020 * x * x + 2.18555832 * x - 0.20219683
                : t <= 4000
                    ? -0.9549476 * x * x * x - 1.37418593 * x * x + 2.09137015 * x - 0.16748867
                    : 3.0817580 * x * x * x - 5.87338670 * x * x + 3.75112997 * x - 0.37001483;
            return new PointF((float)x, (float)y);
        }

        /// <summary>The displayable sRGB colour of a chromaticity at full brightness.</summary>
        public static Color ColorOfChromaticity(double x, double y)
        {
            if (y <= 0)
                return Color.Black;
            double X = x / y, Y = 1.0, Z = (1 - x - y) / y;
            double r = 3.2406 * X - 1.5372 * Y - 0.4986 * Z;
            double g = -0.9689 * X + 1.8758 * Y + 0.0415 * Z;
            double b = 0.0557 * X - 0.2040 * Y + 1.0570 * Z;
            r = Math.Max(0, r);
            g = Math.Max(0, g);
            b = Math.Max(0, b);
            double max = Math.Max(r, Math.Max(g, b));
            if (max <= 0)
                return Color.Black;
            return Color.FromArgb(Encode(r / max), Encode(g / max), Encode(b / max));
        }

        private static int Encode(double linear)
        {
            double v = linear <= 0.0031308 ? 12.92 * linear : 1.055 * Math.Pow(linear, 1 / 2.4) - 0.055;
            return (int)Math.Round(255 * Math.Max(0, Math.Min(1, v)));
        }
        #endregion

        #region drawing
        private Bitmap RenderDiagramFill()
        {
            int width = Math.Max(1, Width), height = Math.Max(1, Height);
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var pixels = new int[width * height];
            using (var path = new GraphicsPath())
            {
                path.AddPolygon(LocusPolygon());
                RectangleF bounds = path.GetBounds();
                int x0 = Math.Max(0, (int)bounds.Left), x1 = Math.Min(width - 1, (int)bounds.Right);
                int y0 = Math.Max(0, (int)bounds.Top), y1 = Math.Min(height - 1, (int)bounds.Bottom);
                for (int py = y0; py <= y1; py++)
                {
                    for (int px = x0; px <= x1; px++)
                    {
                        if (!path.IsVisible(px, py))
                            continue;
                        PointF xy = ToChromaticity(new PointF(px, py));
                        Color c = ColorOfChromaticity(xy.X, xy.Y);
                        pixels[py * width + px] = Color.FromArgb(255, c.R * 3 / 4, c.G * 3 / 4, c.B * 3 / 4).ToArgb();
                    }
                }
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int row = 0; row < height; row++)
                    Marshal.Copy(pixels, row * width, data.Scan0 + row * data.Stride, width);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        private string _renderedFor;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            string key = string.Format("{0}x{1}/{2}/{3}/{4},{5}/{6},{7}", Width, Height, _bitmapSize, _magnification, _pan.X, _pan.Y, XIndex, YIndex);
            if (_diagram == null || _renderedFor != key)
            {
                _diagram?.Dispose();
                _diagram = RenderDiagramFill();
                _renderedFor = key;
            }
            g.DrawImageUnscaled(_diagram, 0, 0);
            using (var font = new Font(Font.FontFamily, 7f))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                if (IsDrawRectCoordinateSystem)
                    DrawGrid(g, font, textBrush);
                using (var pen = new Pen(Color.FromArgb(200, ForeColor)))
                    g.DrawPolygon(pen, LocusPolygon());
                if (IsDrawWavelength)
                    DrawWavelengths(g, font, textBrush);
                if (IsDrawBlackBodyLine)
                    DrawBlackBody(g, font, textBrush);
                DrawTriangles(g);
                DrawMeasuredPoints(g);
            }
        }

        private void DrawGrid(Graphics g, Font font, Brush textBrush)
        {
            using (var pen = new Pen(Color.FromArgb(60, ForeColor)) { DashStyle = DashStyle.Dot })
            {
                for (int i = 0; i <= 8; i++)
                {
                    double v = i / 10.0;
                    PointF a = ToScreen(v, 0), b = ToScreen(v, YRange);
                    g.DrawLine(pen, a, b);
                    g.DrawString(v.ToString("0.0"), font, textBrush, a.X - 8, a.Y + 2);
                }
                for (int i = 0; i <= 9; i++)
                {
                    double v = i / 10.0;
                    PointF a = ToScreen(0, v), b = ToScreen(XRange, v);
                    g.DrawLine(pen, a, b);
                    g.DrawString(v.ToString("0.0"), font, textBrush, a.X - 22, a.Y - 6);
                }
            }
        }

        private void DrawWavelengths(Graphics g, Font font, Brush textBrush)
        {
            for (int i = 0; i < SpectralLocus.GetLength(0); i++)
            {
                int nm = (int)SpectralLocus[i, 0];
                if (Array.IndexOf(LabelledWavelengths, nm) < 0)
                    continue;
                PointF p = ToScreen(SpectralLocus[i, 1], SpectralLocus[i, 2]);
                // Labels sit outside the locus, away from the white region around (0.33, 0.33).
                PointF c = ToScreen(0.33, 0.33);
                double dx = p.X - c.X, dy = p.Y - c.Y, len = Math.Max(1, Math.Sqrt(dx * dx + dy * dy));
                g.DrawString(nm.ToString(), font, textBrush, p.X + (float)(dx / len * 10) - 8, p.Y + (float)(dy / len * 10) - 6);
            }
        }

        private void DrawBlackBody(Graphics g, Font font, Brush textBrush)
        {
            var points = new List<PointF>();
            for (double t = 1667; t <= 25000; t *= 1.05)
            {
                PointF xy = PlanckianXY(t);
                points.Add(ToScreen(xy.X, xy.Y));
            }
            using (var pen = new Pen(Color.FromArgb(220, ForeColor), 1f))
                g.DrawLines(pen, points.ToArray());
            int[] marks = CommonColorT != null && CommonColorT.Length > 0 ? CommonColorT : new[] { 2000, 3000, 4000, 5000, 6500, 9300, 15000 };
            foreach (int t in marks)
            {
                PointF xy = PlanckianXY(t);
                PointF p = ToScreen(xy.X, xy.Y);
                g.FillEllipse(textBrush, p.X - 1.5f, p.Y - 1.5f, 3, 3);
                if (IsDrawColorTempertureValue)
                    g.DrawString(t + "K", font, textBrush, p.X + 2, p.Y + 2);
            }
        }

        private void DrawTriangles(Graphics g)
        {
            if (ChromaList == null)
                return;
            foreach (ColorTriangleObject item in ChromaList)
            {
                if (item == null || item.Triangle == null)
                    continue;
                TrianglePoint t = item.Triangle;
                PointF[] corners = { ToScreen(t.Red.X, t.Red.Y), ToScreen(t.Green.X, t.Green.Y), ToScreen(t.Blue.X, t.Blue.Y) };
                using (var pen = new Pen(item.LineColor, Math.Max(1, item.LineWidth)))
                    g.DrawPolygon(pen, corners);
                foreach (PointF corner in corners)
                    DrawCircle(g, corner, SmallCircle, item.LineColor);
                if (!t.Whihte.IsEmpty)
                    DrawCircle(g, ToScreen(t.Whihte.X, t.Whihte.Y), BigCircle, item.LineColor);
            }
            if (_hoverPoint.HasValue)
                DrawCircle(g, _hoverPoint.Value, BigCircle + 2, MouserHoverColor);
        }

        private static void DrawCircle(Graphics g, PointF centre, float diameter, Color color)
        {
            using (var pen = new Pen(color, 1.5f))
                g.DrawEllipse(pen, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter);
        }

        private void DrawMeasuredPoints(Graphics g)
        {
            if (ListLxy == null)
                return;
            var drawn = new List<PointF>();
            using (var pen = new Pen(ForeColor))
            {
                foreach (PointF xy in ListLxy)
                {
                    PointF p = ToScreen(xy.X, xy.Y);
                    if (drawn.Exists(d => Math.Abs(d.X - p.X) < ChromaDistributionFiltrate && Math.Abs(d.Y - p.Y) < ChromaDistributionFiltrate))
                        continue;
                    drawn.Add(p);
                    g.DrawLine(pen, p.X - 3, p.Y, p.X + 3, p.Y);
                    g.DrawLine(pen, p.X, p.Y - 3, p.X, p.Y + 3);
                }
            }
        }
        #endregion

        #region mouse
        private bool FunctionKeyHeld()
        {
            switch (SetFunctionKey)
            {
                case FunctionKeyShortcuts.Ctrl: return (ModifierKeys & Keys.Control) != 0;
                case FunctionKeyShortcuts.Shift: return (ModifierKeys & Keys.Shift) != 0;
                case FunctionKeyShortcuts.Alt: return (ModifierKeys & Keys.Alt) != 0;
                default: return true;
            }
        }

        private PointF? WhitePointOnScreen()
        {
            if (ChromaList == null || ChromaList.Count == 0 || ChromaList[0]?.Triangle == null)
                return null;
            PointF w = ChromaList[0].Triangle.Whihte;
            return ToScreen(w.X, w.Y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!IsMouseOper || e.Button != MouseButtons.Left)
                return;
            PointF? white = WhitePointOnScreen();
            if (IsMoveWhite && white.HasValue && Math.Abs(white.Value.X - e.X) <= BigCircle && Math.Abs(white.Value.Y - e.Y) <= BigCircle)
            {
                _draggingWhite = true;
                return;
            }
            if (DragType != ControlDragType.None && FunctionKeyHeld())
            {
                _dragging = true;
                _dragStart = e.Location;
                _panStart = _pan;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_draggingWhite)
            {
                ChromaList[0].Triangle.Whihte = ToChromaticity(e.Location);
                WhitePointChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
                return;
            }
            if (_dragging)
            {
                float dx = DragType == ControlDragType.Vertical ? 0 : e.X - _dragStart.X;
                float dy = DragType == ControlDragType.Horizonal ? 0 : e.Y - _dragStart.Y;
                _pan = new PointF(_panStart.X + dx, _panStart.Y + dy);
                Invalidate();
                return;
            }
            PointF? white = WhitePointOnScreen();
            PointF? hover = IsMoveWhite && white.HasValue && Math.Abs(white.Value.X - e.X) <= BigCircle && Math.Abs(white.Value.Y - e.Y) <= BigCircle ? white : null;
            if (hover != _hoverPoint)
            {
                _hoverPoint = hover;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
            _draggingWhite = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IsMouseOper || !FunctionKeyHeld())
                return;
            MagnificationTimes = _magnification + Math.Sign(e.Delta) * MultiplyingPower;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _diagram?.Dispose();
            base.Dispose(disposing);
        }
    }
}
