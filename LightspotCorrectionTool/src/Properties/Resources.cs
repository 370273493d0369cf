/*
 * Draws each button icon on demand as a 24-pixel bitmap: every property passes a shape and an
 * active flag to Draw, which clears the face, strokes the shape with a matching pen and hands back
 * the bitmap. Nothing is cached, so each read yields a fresh bitmap owned by the caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LightspotCorrectionTool.Properties
{
    /// <summary>
    /// The icons of the selection and undo buttons. The form's resource images are not in the
    /// repository, so each icon is drawn here: normal on a light face, selected or pressed on a
    /// blue one.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Shape coordinates in Draw are fixed pixels laid out for this size, so changing it alone
        /// shifts or clips the shapes.
        /// </summary>
        private const int IconSize = 24;

        private enum IconShape
        {
            Click,
            Frame,
            Oval,
            Cancel
        }

        /// <summary>
        /// The pen's Brush also fills the click dot, so filled and stroked shapes share one color.
        /// </summary>
        private static Bitmap Draw(IconShape shape, bool isActive)
        {
            // Created outside the using blocks, so it outlives the disposed graphics and pen.
            Bitmap bmp = new Bitmap(IconSize, IconSize);
            using (Graphics graphics = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(isActive ? Color.White : Color.FromArgb(64, 64, 64), 2))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // Clear paints all 24x24 pixels, leaving no transparent background.
                graphics.Clear(isActive ? Color.FromArgb(0, 120, 215) : Color.FromArgb(230, 230, 230));
                switch (shape)
                {
                    case IconShape.Click:
                        // An 8x8 dot at 8,8 spans 8 to 16, centred at 12.
                        graphics.FillEllipse(pen.Brush, 8, 8, 8, 8);
                        break;
                    case IconShape.Frame:
                        graphics.DrawRectangle(pen, 5, 6, 14, 12);
                        break;
                    case IconShape.Oval:
                        graphics.DrawEllipse(pen, 4, 6, 16, 12);
                        break;
                    // Cancel lands here, as would any other value.
                    default:
                        //撤销：向左的弯箭头
                        graphics.DrawArc(pen, 6, 7, 12, 10, 270, 180);
                        // The arc's ends are 12,7 and 12,17; this line runs left from the lower
                        // end, and the next three join the upper end to the tip at 9,7 with barbs
                        // to 12,4 and 12,10.
                        graphics.DrawLine(pen, 12, 17, 7, 17);
                        graphics.DrawLine(pen, 9, 7, 12, 7);
                        graphics.DrawLine(pen, 9, 7, 12, 4);
                        graphics.DrawLine(pen, 9, 7, 12, 10);
                        break;
                }
            }
            return bmp;
        }

        internal static Bitmap highlight_icon_click_normal
        {
            get { return Draw(IconShape.Click, false); }
        }

        internal static Bitmap highlight_icon_click_sel
        {
            get { return Draw(IconShape.Click, true); }
        }

        internal static Bitmap highlight_icon_frame_normal
        {
            get { return Draw(IconShape.Frame, false); }
        }

        internal static Bitmap highlight_icon_frame_sel
        {
            get { return Draw(IconShape.Frame, true); }
        }

        internal static Bitmap highlight_icon_oval_normal
        {
            get { return Draw(IconShape.Oval, false); }
        }

        internal static Bitmap highlight_icon_oval_sel
        {
            get { return Draw(IconShape.Oval, true); }
        }

        internal static Bitmap highlight_icon_cancel_normal
        {
            get { return Draw(IconShape.Cancel, false); }
        }

        internal static Bitmap highlight_icon_cancel_pressed
        {
            get { return Draw(IconShape.Cancel, true); }
        }
    }
}
