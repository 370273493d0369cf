/*
 * Builds a fixed test layout: a 4 by 4 grid of 64 by 64 receiving-card regions. It returns a list
 * holding the standard grid-shaped display first, followed by a complex display that lists each
 * region's clone.
 */
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.GigabitController
{
    public class CustomGetTestInfo
    {
        public static List<ILEDDisplayInfo> GetTestDisplayInfo()
        {
            List<ILEDDisplayInfo> testDisplayInfoList = new List<ILEDDisplayInfo>();

            ushort row = 4;
            ushort column = 4;
            ushort width = 64;
            ushort height = 64;

            StandardLEDDisplayInfo standard = new StandardLEDDisplayInfo();
            ComplexLEDDisplayInfo complex = new ComplexLEDDisplayInfo();

            // The grid is sized to column by row before the loop, which then addresses each cell
            // as standard[column, row].
            standard.SetScreenSbColsAndRows(column, row);

            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    standard[j, i].SenderIndex = (byte)0;
                    standard[j, i].PortIndex = (byte)0;
                    // Cells are numbered row by row and placed by their grid position, all on
                    // sender 0 and port 0. For example, row 1, column 2 gets ConnectIndex 1*4+2 =
                    // 6, X 128 and Y 64.
                    standard[j, i].ConnectIndex = (ushort)(i * column + j);
                    standard[j, i].X = (ushort)(j * width);
                    standard[j, i].Y = (ushort)(i * height);
                    standard[j, i].Width = width;
                    standard[j, i].Height = height;

                    ScanBoardRegionInfo info = (ScanBoardRegionInfo)standard[j, i].Clone();
                    complex.ScanBoardRegionInfoList.Add(info);
                }
            }

            testDisplayInfoList.Add(standard);
            testDisplayInfoList.Add(complex);

            return testDisplayInfoList;
        }
    }
}
