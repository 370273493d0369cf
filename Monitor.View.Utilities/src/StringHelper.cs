/*
 * Computes a width for a string, counting each non-ASCII character as two units and each ASCII
 * character as one.
 */
namespace Monitor.View.Utilities
{
    public static class StringHelper
    {
        public static int StrLength(string inputString)
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            int length = 0;
            foreach (byte b in asciiEncoding.GetBytes(inputString))
            {
                // ASCIIEncoding turns non-ASCII characters into byte 63 ('?'), so a literal '?'
                // also counts two.
                if (b == 63)
                {
                    length += 2;
                }
                else
                {
                    length += 1;
                }
            }
            return length;
        }
    }
}
