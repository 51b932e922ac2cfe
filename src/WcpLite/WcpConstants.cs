/*
 * Holds the data folder and file names, and formats numbers with two decimals and group
 * separators. The string overload parses before formatting, e.g. "1234.5" gives "1,234.50" in an
 * en-US culture.
 */
using System;

namespace WcpLite
{
	class WcpConstants
	{
		public static String PATH = "\\WCP";
		public static String META_DATA_FILE_NAME = "meta.xml";
		public static String USER_META_DATA_FILE_NAME = "user_meta.xml";
		public static String EXPENSES_FILE = "expenses.xml";
		public static String DEBTS_FILE = "debts.xml";
		public static String NOTIFY_FILE = "notify.xml";
		public static String DEVICE_SETTINGS_NAME = "settings.xml";

		public static string formatNumber(String number)
		{
			return formatNumber(System.Double.Parse(number));
		}

		public static string formatNumber(double number)
		{
			return number.ToString("N2");
		}
	}
}
