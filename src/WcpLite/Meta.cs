/*
 * Holds the office's accounts, expense types and payment methods as static lists of MetaBean, plus
 * the currency. These are loaded from meta.xml in the data folder when the class is first used,
 * and again whenever load is called. Other code reads them through getList using the type numbers
 * 0, 1 and 2. Settings are read afresh from settings.xml on every getSetting call. The
 * checkFileExists helpers create a data file holding only an empty root element when the file is
 * absent.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using WcpLite.beans;

namespace WcpLite
{
	/// <summary>
	/// The office's meta data (meta.xml) and the device settings (settings.xml)
	/// </summary>
	class Meta
	{
		public static int ACCOUNT_TYPE = 0;
		public static int EXPENSES_TYPE = 1;
		public static int PAYMENT_TYPE = 2;

		public static ArrayList Accounts = new ArrayList();
		public static ArrayList ExpenseTypes = new ArrayList();
		public static ArrayList PaymentMethods = new ArrayList();
		private static String currency = "";

		static Meta()
		{
			load();
		}

		/// <summary>
		/// (Re)loads meta.xml, called again when a new one arrives from the server
		/// </summary>
		public static void load()
		{
			// The lists are replaced, not cleared, so a list fetched earlier through getList keeps
			// its old contents. A missing meta.xml leaves all three empty and currency at its
			// previous value.
			Accounts = new ArrayList();
			ExpenseTypes = new ArrayList();
			PaymentMethods = new ArrayList();
			XmlDocument doc = loadFile(WcpConstants.META_DATA_FILE_NAME);
			if (doc == null) return;
			currency = doc.DocumentElement.GetAttribute("currency");
			loadBeans(doc, "account", Accounts);
			loadBeans(doc, "expense_type", ExpenseTypes);
			loadBeans(doc, "payment_method", PaymentMethods);
		}

		/// <summary>
		/// Each element needs an integer id attribute, or int.Parse throws. A missing name gives an
		/// empty Name, and Rate is set only when a rate attribute exists.
		/// </summary>
		private static void loadBeans(XmlDocument doc, String tag, ArrayList list)
		{
			foreach (XmlElement element in doc.GetElementsByTagName(tag))
			{
				MetaBean bean = new MetaBean();
				bean.Id = int.Parse(element.GetAttribute("id"));
				bean.Name = element.GetAttribute("name");
				if (element.HasAttribute("rate")) bean.Rate = double.Parse(element.GetAttribute("rate"));
				list.Add(bean);
			}
		}

		/// <summary>
		/// Returns null when the file does not exist. A malformed file throws XmlException after
		/// the stream has been closed.
		/// </summary>
		public static XmlDocument loadFile(String name)
		{
			String path = WcpConstants.PATH + "\\" + name;
			if (!File.Exists(path)) return null;
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			XmlDocument doc = new XmlDocument();
			try { doc.Load(fs); }
			finally { fs.Close(); }
			return doc;
		}

		/// <summary>
		/// Any number other than 0 or 1 yields the payment methods.
		/// </summary>
		public static ArrayList getList(int type)
		{
			if (type == ACCOUNT_TYPE) return Accounts;
			if (type == EXPENSES_TYPE) return ExpenseTypes;
			return PaymentMethods;
		}

		/// <summary>
		/// Returns the first matching bean's Name, or an empty string when no id matches.
		/// </summary>
		public static String getNameById(int id, int type)
		{
			foreach (MetaBean bean in getList(type))
			{
				if (bean.Id == id) return bean.Name;
			}
			return "";
		}

		public static String getCurrenySymbol()
		{
			return currency;
		}

		/// <summary>
		/// An attribute of settings.xml, or null where there is none
		/// </summary>
		public static String getSetting(String name)
		{
			XmlDocument doc = loadFile(WcpConstants.DEVICE_SETTINGS_NAME);
			if (doc == null || !doc.DocumentElement.HasAttribute(name)) return null;
			return doc.DocumentElement.GetAttribute(name);
		}

		/// <summary>
		/// True only when the joblistaftersave setting is exactly "1"; a missing file or attribute
		/// gives false.
		/// </summary>
		public static bool isJobListAfterSave()
		{
			return "1".Equals(getSetting("joblistaftersave"));
		}

		/// <summary>
		/// An existing file is left untouched. Otherwise a document holding only the empty root
		/// element is written, for example an empty expenses element for expenses.xml.
		/// </summary>
		private static void checkFileExists(String name, String root)
		{
			String path = WcpConstants.PATH + "\\" + name;
			if (File.Exists(path)) return;
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement(root));
			FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			doc.Save(fs);
			fs.Close();
		}

		public static void checkExpensesFileExists()
		{
			checkFileExists(WcpConstants.EXPENSES_FILE, "expenses");
		}

		public static void checkNotifyFileExists()
		{
			checkFileExists(WcpConstants.NOTIFY_FILE, "notify");
		}

		public static void setUpDataFiles()
		{
			checkFileExists(WcpConstants.USER_META_DATA_FILE_NAME, "user_meta");
			checkExpensesFileExists();
		}
	}
}
