/*
 * Tests for the worksheet and job screens, driving the front page, the job tree and the job
 * details form through their controls and then reading ws_monday.xml back to check what was saved.
 * Each test opens Monday from the list, picks a job node and opens it. The details form then moves
 * to the next undone job or back to the job list after a save. Dialogs raised along the way are
 * answered OK, and their texts are collected for the assertions.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WcpLite.beans;
using Xunit;

namespace WcpLite.Tests
{
	public class WorksheetTests : DataFolderTest
	{
		/// <summary>
		/// Monday must be the first list entry; selecting it and clicking Open yields the job tree
		/// form.
		/// </summary>
		private JobListTree OpenMonday()
		{
			FrontPage front = new FrontPage();
			front.Show();
			ListBox worksheets = Find<ListBox>(front, "lbWorksheets");
			Assert.Equal("Monday", worksheets.Items[0].ToString());
			worksheets.SelectedIndex = 0;
			Find<Button>(front, "bOpen").PerformClick();
			return Open<JobListTree>();
		}

		private JobDetailsSmall OpenJob(JobListTree jobs, int index)
		{
			TreeView tree = Find<TreeView>(jobs, "treeView1");
			// index picks the job's top node, and its first child node is selected before Open is
			// clicked.
			tree.SelectedNode = tree.Nodes[index].Nodes[0];
			Find<Button>(jobs, "bOpen").PerformClick();
			return Open<JobDetailsSmall>();
		}

		private static string Text(Control form, string name) => Find<Control>(form, name).Text;

		private static void Check(Control form, string name, bool value) => Find<CheckBox>(form, name).Checked = value;

		/// <summary>
		/// The second menu item is the save command.
		/// </summary>
		private static void Save(Form jd) => jd.Menu.MenuItems[1].PerformClick();

		[Fact]
		public void JobOpensFromTheWorksheetListAndSavingMovesToTheNextUndoneJob()
		{
			JobListTree jobs = OpenMonday();
			TreeView tree = Find<TreeView>(jobs, "treeView1");
			Assert.Equal("12 High Street", tree.Nodes[0].Text);
			Assert.Equal("Status: Not Completed", tree.Nodes[0].Nodes[1].Text);

			JobDetailsSmall jd = OpenJob(jobs, 0);
			Assert.Equal("12 High Street - Mrs Smith", Text(jd, "lHeading"));
			Assert.Equal("01632960001", Text(jd, "tbPhone"));
			Assert.Equal("12.00", Text(jd, "lCostValue"));
			Assert.Equal("Side gate code 1234", Find<TreeView>(jd, "tvNotes").Nodes[0].Text);
			Assert.Equal("Ladder", Find<TreeView>(jd, "tvEquip").Nodes[0].Text);

			// balance -5.00: the charge adds to the debt, what is collected takes from it
			Check(jd, "cbDone", true);
			// Ticking Done shows 12.00 cost plus 5.00 debt = 17.00; raising the charge to 14.00
			// gives 19.00, and collecting 10.00 leaves 9.00.
			Assert.Equal("17.00", Text(jd, "lAmountDueValue"));
			Find<TextBox>(jd, "tbCharge").Text = "14.00";
			Assert.Equal("19.00", Text(jd, "lAmountDueValue"));
			Check(jd, "cbPaid", true);
			Find<TextBox>(jd, "tbCollected").Text = "10.00";
			Assert.Equal("9.00", Text(jd, "lOutstandingValue"));

			Find<ComboBox>(jd, "cbPayBy").Text = "Voucher"; // not a payment method: the list takes no typing
			Assert.Equal("Cash", Text(jd, "cbPayBy"));

			// Saving moves to the next job, whose call-ahead note comes up as the only dialog.
			var messages = Answering(DialogResult.OK, () => Save(jd));
			Assert.Equal(new[] { "Dog in the garden" }, messages); // the next job asks to call ahead
			Assert.Equal("3 Mill Lane - Mr Jones", Text(jd, "lHeading"));
			Assert.Equal("Status: Done", tree.Nodes[0].Nodes[1].Text);
			Assert.Equal("", Text(jd, "tbMobile")); // the next job shows only its own values

			// Marking the second job missed and saving skips to the third job, where the typed
			// reason is no longer shown.
			Check(jd, "cbMissed", true);
			Find<TextBox>(jd, "tbReason").Text = "Nobody home";
			Save(jd);
			Assert.Equal("The Old Rectory", Text(jd, "lDetails"));
			Assert.Equal("", Text(jd, "tbReason"));
			Assert.False(Find<PictureBox>(jd, "pictureBox5").Visible);

			// XPath positions are 1-based, so job[1] is the first job that was saved as done.
			XmlElement maintain = (XmlElement)Load("ws_monday.xml").SelectSingleNode("/worksheet/job[1]/maintain");
			Assert.Equal("1", maintain.GetAttribute("done"));
			Assert.Equal("14.00", maintain.GetAttribute("charged"));
			Assert.Equal("10.00", maintain.GetAttribute("collected"));
			// Cash stayed selected, and it is saved as pay_id 1.
			Assert.Equal("1", maintain.GetAttribute("pay_id"));
		}

		[Fact]
		public void ALetterInTheChargeIsRefusedAndNothingIsSaved()
		{
			JobDetailsSmall jd = OpenJob(OpenMonday(), 0);
			Check(jd, "cbDone", true);
			Find<TextBox>(jd, "tbCharge").Text = "1x";
			// An unparsable charge shows "#.##" instead of an amount due.
			Assert.Equal("#.##", Text(jd, "lAmountDueValue"));

			var messages = Answering(DialogResult.OK, () => Save(jd));
			Assert.Contains("- Please enter only numbers for the amount charged.", Assert.Single(messages));
			// No maintain element exists anywhere, so the failed save wrote nothing and the form
			// stays on the first job.
			Assert.Null(Load("ws_monday.xml").SelectSingleNode("//maintain"));
			Assert.Equal("12 High Street - Mrs Smith", Text(jd, "lHeading"));
		}

		[Fact]
		public void ASavedNewPriceAndCollectedAmountShowAgain()
		{
			JobListTree jobs = OpenMonday();
			JobDetailsSmall jd = OpenJob(jobs, 0);
			Check(jd, "cbDone", true);
			Find<TextBox>(jd, "tbCharge").Text = "14.00";
			Check(jd, "cbPaid", true);
			Find<TextBox>(jd, "tbCollected").Text = "10.00";
			// Saving raises the next job's message, so the save runs inside Answering.
			Answering(DialogResult.OK, () => { Check(jd, "cbNewPrice", true); Save(jd); });
			Assert.Equal("1", ((XmlElement)Load("ws_monday.xml").SelectSingleNode("//maintain")).GetAttribute("new_price"));
			Assert.False(Find<CheckBox>(jd, "cbNewPrice").Checked); // the next job has no new price of its own

			jd.Dispose();
			// Any dialog raised while the saved job reopens is answered OK.
			Answering(DialogResult.OK, () => OpenJob(jobs, 0));
			jd = Open<JobDetailsSmall>();
			Assert.True(Find<CheckBox>(jd, "cbNewPrice").Checked);
			Assert.Equal("14.00", Text(jd, "tbCharge"));
			Assert.Equal("10.00", Text(jd, "tbCollected")); // what was collected, not the charge

			Find<TextBox>(jd, "tbCharge").Text = "12.00"; // back to the old price: no new price
			Answering(DialogResult.OK, () => Save(jd));
			// A charge equal to the 12.00 cost is saved with new_price 0.
			Assert.Equal("0", ((XmlElement)Load("ws_monday.xml").SelectSingleNode("//maintain")).GetAttribute("new_price"));
		}

		[Fact]
		public void WithJobListAfterSaveTheJobListComesBack()
		{
			// With the third setting at 1, a save disposes the details form and the job tree opens
			// again.
			Settings("localhost", 4567, 1);
			JobDetailsSmall jd = OpenJob(OpenMonday(), 2);
			Check(jd, "cbMissed", true);
			Find<TextBox>(jd, "tbReason").Text = "Nobody home";
			Save(jd);
			Assert.True(jd.IsDisposed);
			// Tree index 2 is job[3] in XPath, and the reason is stored as missed_reason.
			Assert.Equal("Nobody home", ((XmlElement)Load("ws_monday.xml").SelectSingleNode("/worksheet/job[3]/maintain")).GetAttribute("missed_reason"));
			Assert.Equal("Status: Missed", Find<TreeView>(Open<JobListTree>(), "treeView1").Nodes[2].Nodes[1].Text);
		}

		[Fact]
		public void PrepaidBalanceCoversTheChargeAndOverpaymentLeavesNothingOutstanding()
		{
			JobDetailsSmall jd = OpenJob(OpenMonday(), 2); // balance 10.00
			Check(jd, "cbDone", true);
			Find<TextBox>(jd, "tbCharge").Text = "4.00";
			// A 4.00 charge against a 10.00 credit would be negative, so 0.00 is shown.
			Assert.Equal("0.00", Text(jd, "lAmountDueValue"));
			Check(jd, "cbPaid", true);
			Assert.Equal("0.00", Text(jd, "lOutstandingValue"));
		}

		[Fact]
		public void NextUndoneJobSkipsDoneAndMissedJobs()
		{
			XmlDocument doc = new XmlDocument();
			// The four jobs are done, missed, neither, and one with no maintain element at all.
			doc.LoadXml("<worksheet name=\"T\"><job address=\"a\" customer=\"\"><maintain done=\"1\" missed=\"0\"/></job>"
				+ "<job address=\"b\" customer=\"\"><maintain done=\"0\" missed=\"1\"/></job>"
				+ "<job address=\"c\" customer=\"\"><maintain done=\"0\" missed=\"0\"/></job>"
				+ "<job address=\"d\" customer=\"\"/></worksheet>");
			JobListTree jobs = new JobListTree(new WorkSheetBean("ws_t.xml", doc, "T"));
			// Searching from -1 skips job 0 (done) and job 1 (missed) and returns 2.
			Assert.Equal(2, jobs.getNextUndoneJobId(-1));
			// Job 3 has no maintain element and still counts as undone.
			Assert.Equal(3, jobs.getNextUndoneJobId(2));
			// No job follows index 3, so -1 is returned.
			Assert.Equal(-1, jobs.getNextUndoneJobId(3));
		}
	}
}
