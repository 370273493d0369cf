/*
 * Shows a spot-check result as a dot screen plus error counts. InitSpotCheakData turns each
 * SpotCheakColorType cell into a onePointInfo and hands the array to the embedded
 * UC_PointGridScreen. InitSpotCheakTitle fills four text blocks with the total, red, green and
 * blue error counts, or with a localized unknown text when no counts are given.
 */
using Monitor.BLL.Common;
using Monitor.View.Converter;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Monitor.View.RealtimeMonitor
{
    public partial class Window_SpotCheakExhibition : Window
    {
        public Window_SpotCheakExhibition()
        {
            InitializeComponent();
        }

        internal void InitSpotCheakData(SpotCheakColorType[,] realPointInfos)
        {
            // With null input the screen is left as it was.
            if (realPointInfos == null)
            {
                return;
            }

            int rowCount = realPointInfos.GetLength(0);
            int colCount = realPointInfos.GetLength(1);

            onePointInfo[,] spotCheakColorType = new onePointInfo[rowCount, colCount];

            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    spotCheakColorType[i, j] = new onePointInfo() {PointColors = GetPointColors(realPointInfos[i, j]) };
                }
            }
            
            UC_PointGridScreen_Main.InitRealScreenData(spotCheakColorType);
        }

        /// <summary>
        /// Starts from white and zeroes each flagged channel. RedChannel alone gives (0,255,255),
        /// cyan. Red and Green give (0,0,255), blue. All three flags give black, and none leaves
        /// white.
        /// </summary>
        private Color GetPointColors(SpotCheakColorType spotCheakColorType)
        {
            // Color is a struct, so setting R, G or B changes only this local copy.
            Color color= Colors.White;

            if ((spotCheakColorType & SpotCheakColorType.RedChannel) == SpotCheakColorType.RedChannel)
            {
                color.R = 0;
            }

            if ((spotCheakColorType & SpotCheakColorType.GreendChannel) == SpotCheakColorType.GreendChannel)
            {
                color.G = 0;
            }

            if ((spotCheakColorType & SpotCheakColorType.BluedChannel) == SpotCheakColorType.BluedChannel)
            {
                color.B = 0;
            }

            return color;
        }

        internal void InitSpotCheakTitle(SpotCheakCount scanSpotCheakCount)
        {
            if (scanSpotCheakCount==null)
            {
                // All four fields show the same UnknownStr resource text when the counts object is
                // null.
                TextBlock_All.Text= DeviceWorkStateTypeExtend.GetResource("UnknownStr", "未知");
                TextBlock_R.Text = DeviceWorkStateTypeExtend.GetResource("UnknownStr", "未知");
                TextBlock_G.Text = DeviceWorkStateTypeExtend.GetResource("UnknownStr", "未知");
                TextBlock_B.Text = DeviceWorkStateTypeExtend.GetResource("UnknownStr", "未知");

                return;
            }

            TextBlock_All.Text = scanSpotCheakCount.TotalErrorPointCount.ToString();
            TextBlock_R.Text = scanSpotCheakCount.RedErrorCount.ToString();
            TextBlock_G.Text = scanSpotCheakCount.GreenErrorCount.ToString();
            TextBlock_B.Text = scanSpotCheakCount.BlueErrorCount.ToString();
        }
    }
}
