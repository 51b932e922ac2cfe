/*
 * Gives each test a new temporary data folder holding the sample files and settings.xml. It then
 * points WcpConstants.PATH at that folder and reloads Meta. On disposal it disposes every open
 * form and deletes the folder. The helpers find controls by name, raise clicks, answer modal
 * message boxes from a timer and wait for results by pumping messages. Because the data path and
 * Meta are static, tests in the assembly run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using WcpLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WcpLite.Tests
{
	/// <summary>
	/// Points the program at a fresh data folder holding the stand-in server's sample data
	/// and settings.xml, and closes every window a test leaves open.
	/// </summary>
	public abstract class DataFolderTest : IDisposable
	{
		protected static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// The field initializer runs before the constructor body, so the folder exists before
		/// files are copied into it.
		/// </summary>
		protected readonly string Dir = NewFolder();

		protected DataFolderTest()
		{
			foreach (string f in Directory.GetFiles(Path.Combine(AppDir, "data")))
				File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
			File.Copy(Path.Combine(AppDir, "settings.xml"), Path.Combine(Dir, "settings.xml"));
			WcpConstants.PATH = Dir;
			// Meta's static constructor ran only once, against whatever folder was current then,
			// so each test reloads it from its own folder.
			Meta.load();
		}

		protected static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "wcp-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public void Dispose()
		{
			// ToList takes a copy first, because disposing a form removes it from
			// Application.OpenForms.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
			Directory.Delete(Dir, true);
		}

		protected void Settings(string server, int port, int jobListAfterSave)
		{
			File.WriteAllText(Path.Combine(Dir, "settings.xml"),
				$"<settings server=\"{server}\" port=\"{port}\" joblistaftersave=\"{jobListAfterSave}\" />");
		}

		protected XmlDocument Load(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(Dir, file));
			return doc;
		}

		protected static T Find<T>(Control form, string name) where T : Control
		{
			// Searches nested controls too. A missing name throws, because an empty result has no
			// index 0.
			return (T)form.Controls.Find(name, true)[0];
		}

		protected static T Open<T>() where T : Form
		{
			// Throws unless exactly one form of that type is open.
			return Application.OpenForms.OfType<T>().Single();
		}

		/// <summary>Clicks a control as a user's tap would.</summary>
		protected static void Click(Control c)
		{
			// OnClick is protected, so it is called by reflection. This raises Click even for
			// controls such as PictureBox, which have no PerformClick.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
		}

		/// <summary>Runs the action, answering each message box it shows; returns their texts.</summary>
		protected static List<string> Answering(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			// A Windows Forms timer ticks on the UI thread, and a modal message box runs its own
			// message loop. So the tick fires while the action is blocked showing the box.
			Timer timer = new Timer { Interval = 30 };
			timer.Tick += (s, e) =>
			{
				// Matches forms by the type name MessageBoxForm and reads their non-public
				// msgbox_text field, collecting texts in the order the boxes appear. Setting
				// DialogResult closes each box with the given answer.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.DialogResult = answer;
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
			return texts;
		}

		protected static void WaitFor(Func<bool> done)
		{
			// Pumps messages every 20 ms for up to 20 seconds and then asserts, so a condition
			// that never becomes true fails the test.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(done());
		}
	}
}
