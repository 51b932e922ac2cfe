/*
 * Opens the first or second job of ws_monday.xml in JobDetailsSmall, taps its icons and checks the
 * lines written to device.log in the test's folder. The static constructor puts the test output
 * folder first on PATH. Each instance names the log through WCP_DEVICE_LOG, so every test starts
 * with no log.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WcpLite.beans;
using Xunit;

namespace WcpLite.Tests
{
	/// <summary>Job Details and SMS through the stand-ins for the handheld's phone.dll, sms.dll and tmail.exe.</summary>
	public class DeviceTests : DataFolderTest
	{
		private readonly string log;

		static DeviceTests()
		{
			// The colon separator is the Unix form of PATH.
			Environment.SetEnvironmentVariable("PATH", AppDir + ":" + Environment.GetEnvironmentVariable("PATH"));
		}

		public DeviceTests()
		{
			log = Path.Combine(Dir, "device.log");
			Environment.SetEnvironmentVariable("WCP_DEVICE_LOG", log);
		}

		private JobDetailsSmall OpenJob(int index)
		{
			WorkSheetBean ws = new WorkSheetBean("ws_monday.xml", Load("ws_monday.xml"), "Monday");
			JobDetailsSmall jd = null;
			// Any message box the constructor shows is answered OK, so construction does not
			// block.
			Answering(DialogResult.OK, () => jd = new JobDetailsSmall(ws, index, new JobListTree(ws)));
			return jd;
		}

		/// <summary>
		/// An absent log reads as empty, which is what a test expects when nothing was called.
		/// </summary>
		private string Log() => File.Exists(log) ? File.ReadAllText(log) : "";

		[Fact]
		public void ThePhoneIconCallsTheCustomersPhone()
		{
			Click(Find<PictureBox>(OpenJob(0), "pictureBox1"));
			Assert.Equal("CALL 01632960001\n", Log());
		}

		[Fact]
		public void TheMessageIconStartsAMessageToTheMobile()
		{
			Click(Find<PictureBox>(OpenJob(0), "pictureBox4"));
			// Waits rather than checking once, because the log line is written some time after the
			// click.
			WaitFor(() => Log() == "MESSAGE 07700900001: \n");
		}

		[Fact]
		public void AJobWithNoMobileCannotBeSentAMessage()
		{
			// The second job has no mobile number, so the tap shows one message and writes nothing
			// to the log.
			JobDetailsSmall jd = OpenJob(1);
			var messages = Answering(DialogResult.OK, () => Click(Find<PictureBox>(jd, "pictureBox4")));
			Assert.Equal(new[] { "You cannot send a message to this customer as there is no mobile number" }, messages);
			Assert.Equal("", Log());
		}

		[Fact]
		public void SendMessageSendsTheNumberAndTextThroughTheSmsApi()
		{
			Microsoft.Wireless.SMS.SendMessage("07700900123", "Running late");
			Assert.Equal("SMS 07700900123: Running late\n", Log());
		}
	}
}
