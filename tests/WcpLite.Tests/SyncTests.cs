/*
 * End-to-end sync tests that run the office server in-process against its own folder and drive the
 * handheld forms by clicking their buttons. A shared free loopback port links the server thread to
 * the handheld settings, so the port must be chosen before either side starts. After the log
 * reports completion, the test checks both folders to confirm which files moved in each direction.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WcpLite.Tests
{
	public class SyncTests : DataFolderTest
	{
		/// <summary>
		/// Binding to port 0 lets the OS choose an unused loopback port, and stopping the listener
		/// frees it so the server thread can bind the same number.
		/// </summary>
		private static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		private string Read(string folder, string file) => File.ReadAllText(Path.Combine(folder, file));

		[Fact]
		public void StartSyncSendsTheHandheldsFilesAndSavesTheServers()
		{
			string server = NewFolder();
			// The server's copy of meta.xml differs from the handheld's by one name, so the later
			// lookup of "Ladders" proves the server's meta replaced the local one.
			File.WriteAllText(Path.Combine(server, "meta.xml"), Read(Dir, "meta.xml").Replace("Parking", "Ladders"));
			File.WriteAllText(Path.Combine(server, "ws_tuesday.xml"), "<worksheet name=\"Tuesday\" />");
			File.WriteAllText(Path.Combine(server, "notify.xml"), "<notify><alert>Office closed</alert></notify>");
			string expenses = "<expenses><expense date=\"01/Dec/2026\" account_id=\"1\" expense_type=\"1\" payment_method=\"1\" reference=\"\" details=\"\" cost=\"10.00\" vat=\"2.00\" /></expenses>";
			File.WriteAllText(Path.Combine(Dir, "expenses.xml"), expenses);
			int port = FreePort();
			// The server runs on a background thread so that it does not keep the test process
			// alive once the test ends.
			new Thread(() => OfficeServer.Program.Main(new[] { port.ToString(), server })) { IsBackground = true }.Start();
			Settings("localhost", port, 0);

			FrontPage front = new FrontPage();
			front.Show();
			// Connect is clicked again on each poll until the label reads "Connected", because the
			// server thread may not be listening yet on the first try.
			WaitFor(() => { Find<Button>(front, "bConnect").PerformClick(); return Find<Label>(front, "lConnected").Text == "Connected"; });
			Find<Button>(front, "bSync").PerformClick();
			Sync sync = Open<Sync>();
			Find<Button>(sync, "button1").PerformClick();
			TextBox log = Find<TextBox>(sync, "tSync");
			// The sync log is polled until the final line appears, and only then are the folders
			// inspected.
			WaitFor(() => log.Text.Contains("Synchronisation complete."));

			foreach (string step in new[] { "Sending meta data.", "User data sent successfully", "Expenses sent successfully",
				"Sending worksheet Monday.", "Worksheet Monday sent successfully", "Data has loaded." })
				Assert.Contains(step, log.Text);
			// The handheld's expenses and Monday worksheet arrive unchanged on the server, and the
			// local expenses.xml and user_meta.xml are gone afterwards.
			Assert.Equal(expenses, Read(server, "expenses.xml"));
			Assert.Equal(Read(Dir, "ws_monday.xml"), Read(server, "ws_monday.xml"));
			Assert.True(File.Exists(Path.Combine(server, "user_meta.xml")));
			Assert.False(File.Exists(Path.Combine(Dir, "expenses.xml")));
			Assert.False(File.Exists(Path.Combine(Dir, "user_meta.xml")));
			Assert.Contains("Office closed", Read(Dir, "notify.xml"));
			Assert.Equal("Ladders", Meta.getNameById(2, Meta.EXPENSES_TYPE));
			front.populateWorksheets();
			// Two worksheets are expected: Monday from the handheld plus Tuesday received from the
			// server.
			Assert.Equal(2, Find<ListBox>(front, "lbWorksheets").Items.Count);
		}

		[Fact]
		public void WithNoServerConnectFailsAndSyncAsksToConnectFirst()
		{
			// The port is free, so nothing listens on it and Connect must fail.
			Settings("localhost", FreePort(), 0);
			FrontPage front = new FrontPage();
			front.Show();
			Find<Button>(front, "bConnect").PerformClick();
			Assert.Equal("Could not connect", Find<Label>(front, "lConnected").Text);

			Find<Button>(front, "bSync").PerformClick();
			var messages = Answering(DialogResult.OK, () => Find<Button>(Open<Sync>(), "button1").PerformClick());
			Assert.Equal(new[] { "You must be connected before starting to synchronise." }, messages);
			// A refused sync writes no user_meta.xml.
			Assert.False(File.Exists(Path.Combine(Dir, "user_meta.xml")));
		}
	}
}
