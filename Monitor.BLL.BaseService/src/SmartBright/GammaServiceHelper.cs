/*
 * Turns a gamma curve into a byte table and writes that table to a file.
 */
using System.IO;

namespace Monitor.BLL.BaseService.SmartBright
{
    public static class GammaServiceHelper
    {
        /// <summary>
        /// Creates the folder if needed and overwrites any existing file. Returns false for a null
        /// table or when any step throws.
        /// </summary>
        public static bool SaveGammaTableToFile(byte[] gammaTable, string fileName)
        {
            if (gammaTable == null)
                return false;
            FileStream fileStream = null;
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(fileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                fileStream.Write(gammaTable, 0, gammaTable.Length);
                fileStream.Close();
                return true;
            }
            catch
            {
                if (fileStream != null)
                    fileStream.Close();
            }
            return false;
        }

        public static byte[] GetGammaTable(int[] gammaArray)
        {
            // Each value becomes two bytes, low byte first: 0x1234 is stored as 0x34, 0x12. Only
            // the low 16 bits of each value are kept.
            byte[] tab = new byte[gammaArray.Length * 2];
            int count = 0;
            for (int i = 0; i < gammaArray.Length; i++)
            {
                tab[count] = (byte)gammaArray[i];
                count++;
                tab[count] = (byte)(gammaArray[i] >> 8);
                count++;
            }
            return tab;
        }
    }
}
