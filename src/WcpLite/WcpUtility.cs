/*
 * Static helpers for grid column styles, VAT arithmetic rounded to two places, Unix-epoch
 * milliseconds and text width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WcpLite
{
    class WcpUtility
    {
        public static DataGridColumnStyle getColumnStyle(int width, String header, string mapping)
        {
            DataGridColumnStyle c = new DataGridTextBoxColumn();
            // A negative width leaves the column style's default width in place.
            if (width >= 0)
            {
                c.Width = width;
            }
            
            c.HeaderText = header;
            c.MappingName = mapping;
            return c;

        }

        /// <summary>
        /// Calculates cost by removing vat from total
        /// </summary>
        /// <param name="total"></param>
        /// <param name="vatRate"></param>
        /// <returns></returns>
        public static double calculateCost(double total, double vatRate)
        {
            // Example: total 120 at rate 20 gives 120 / 1.20 = 100.00.
            return round(total / (1.00 + (vatRate / 100.00)), 2);
        }

        public static double round(double d, int decimalPlace)
        {
            
            // Decimal Math.Round rounds midpoints to even, and the string round trip uses the
            // current culture both ways.
            decimal s = new decimal(d);
           return Double.Parse(Math.Round(s,decimalPlace).ToString());
        }
        public static double calculateNetVat(double amount, double vatRate)
        {
            double cost = calculateCost(amount, vatRate);
            // Example: amount 120 at rate 20 gives 120 - 100 = 20.00.
            return round(amount - cost,2);

        }
        public static double TimeInMillis()
        {
  
            // Counts UTC milliseconds since 1970-01-01, fraction included.
            return (System.DateTime.UtcNow - new System.DateTime(1970,1,1)).TotalMilliseconds;
        }
        public static int getTextSize(string input, Graphics g, Font f)
        {
            
            // The measured width is truncated toward zero to an int.
            return (int) g.MeasureString(input, f).Width;
        }
    }
}
