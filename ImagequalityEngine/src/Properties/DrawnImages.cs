/*
 * Draws named bitmaps on first request and keeps them by name, so every later call with that name
 * gets back the same Bitmap instance. Get checks the cache under a lock and calls Draw on a miss;
 * Draw maps each known name to Switch or TitleIcon, which paint onto a transparent bitmap with
 * antialiasing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ImagequalityEngine.Properties
{
    /// <summary>
    /// Draws the window's images when the embedded resource file is missing: the on/off switch
    /// (btnopen green with the knob right, btnclose grey with the knob left) and the title-bar
    /// close and help icons in their normal, hover and pressed looks. Each is drawn once.
    /// </summary>
    internal static class DrawnImages
    {
        private static readonly Dictionary<string, Bitmap> Cache = new Dictionary<string, Bitmap>();

        public static Bitmap Get(string name)
        {
            // The lock makes the lookup and insert one step, so two threads asking for the same
            // name cannot both draw it.
            lock (Cache)
            {
                Bitmap image;
                if (!Cache.TryGetValue(name, out image))
                {
                    image = Draw(name);
                    Cache[name] = image;
                }
                return image;
            }
        }

        private static Bitmap Draw(string name)
        {
            switch (name)
            {
                case "btnopen": return Switch(true);
                case "btnclose": return Switch(false);
                case "tittlebar_icon_close_normal": return TitleIcon(false, Color.White);
                case "tittlebar_icon_close_hover": return TitleIcon(false, Color.Gainsboro);
                case "tittlebar_icon_close_pressed": return TitleIcon(false, Color.DarkGray);
                case "tittlebar_icon_help_normal": return TitleIcon(true, Color.White);
                case "tittlebar_icon_help_hover": return TitleIcon(true, Color.Gainsboro);
                case "tittlebar_icon_help_pressed": return TitleIcon(true, Color.DarkGray);
                // An unknown name yields a blank 1x1 bitmap, cached like the others, instead of
                // null or an exception.
                default: return new Bitmap(1, 1);
            }
        }

        private static Bitmap Switch(bool on)
        {
            var image = new Bitmap(44, 22);
            using (Graphics g = Graphics.FromImage(image))
            using (var path = new GraphicsPath())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Two 20 px half-circles at x 1–21 and x 23–43; CloseFigure joins them with
                // straight edges into a 42x20 pill with a 1 px margin.
                path.AddArc(1, 1, 20, 20, 90, 180);
                path.AddArc(23, 1, 20, 20, 270, 180);
                path.CloseFigure();
                using (var fill = new SolidBrush(on ? Color.FromArgb(76, 175, 80) : Color.FromArgb(110, 110, 118)))
                    g.FillPath(fill, path);
                // The 16 px knob sits at x 25–41 (on) or x 3–19 (off), leaving 2 px to the pill's
                // edge.
                g.FillEllipse(Brushes.White, on ? 25 : 3, 3, 16, 16);
            }
            return image;
        }

        private static Bitmap TitleIcon(bool help, Color color)
        {
            var image = new Bitmap(30, 30);
            using (Graphics g = Graphics.FromImage(image))
            using (var pen = new Pen(color, 2f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (help)
                {
                    // The 16 px circle at (7,7) is centred on (15,15) in the 30x30 icon, and the
                    // "?" is centred in the same square.
                    g.DrawEllipse(pen, 7, 7, 16, 16);
                    using (var font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
                    using (var brush = new SolidBrush(color))
                    {
                        var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                        g.DrawString("?", font, brush, new RectangleF(7, 7, 16, 16), format);
                    }
                }
                else
                {
                    // Both strokes span 10 to 20, crossing at the icon's centre (15,15).
                    g.DrawLine(pen, 10, 10, 20, 20);
                    g.DrawLine(pen, 20, 10, 10, 20);
                }
            }
            return image;
        }
    }
}
