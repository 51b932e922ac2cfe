/*
 * Drives the notes, expenses and reminders windows as a user would, against the sample worksheet,
 * expenses.xml and notify.xml. Each test adds or selects an item and answers any prompt through
 * Answering. It then checks what the window shows and reloads the file from the data folder to
 * confirm the change was saved.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WcpLite.beans;
using Xunit;

namespace WcpLite.Tests
{
	public class NotesExpensesRemindersTests : DataFolderTest
	{
		[Fact]
		public void NotesAreAddedAndRemovedAndKeptInTheWorksheet()
		{
			WorkSheetBean ws = new WorkSheetBean("ws_monday.xml", Load("ws_monday.xml"), "Monday");
			JobListTree jobs = new JobListTree(ws);
			JobDetailsSmall jd = new JobDetailsSmall(ws, 0, jobs); // a job with one note
			jd.Show();
			Click(Find<Button>(jd, "bAddNote"));
			AddNote add = Open<AddNote>();

			// MenuItems[1] is Save. Saving an empty note shows one prompt and adds nothing.
			Assert.Equal(new[] { "Please enter a note." }, Answering(DialogResult.OK, () => add.Menu.MenuItems[1].PerformClick()));
			Find<TextBox>(add, "tbNote").Text = "Beware of the cat";
			// On a drop-down list, setting Text to a value not in the list leaves the selection as
			// it was, here the first type, Reminder.
			Find<ComboBox>(add, "cbType").Text = "Foo"; // not a note type: the list takes no typing
			Assert.Equal("Reminder", Find<ComboBox>(add, "cbType").Text);
			// Index 2 is shown as Task and stored as type "task".
			Find<ComboBox>(add, "cbType").SelectedIndex = 2;
			Find<CheckBox>(add, "cbAlert").Checked = true;
			add.Menu.MenuItems[1].PerformClick();

			TreeView notes = Find<TreeView>(jd, "tvNotes");
			// The new note follows the job's existing note, so it is node 1; its child node 2 is
			// the type line.
			Assert.Equal("Beware of the cat", notes.Nodes[1].Text);
			Assert.Equal("Type  : Task", notes.Nodes[1].Nodes[2].Text);
			// XPath indexes start at 1, so job[1] is the first job and note[2] the added note.
			XmlElement note = (XmlElement)Load("ws_monday.xml").SelectSingleNode("/worksheet/job[1]/notes/note[2]");
			Assert.Equal("Beware of the cat", note.InnerText);
			Assert.Equal("task", note.GetAttribute("type"));
			Assert.Equal("true", note.GetAttribute("alert"));
			Assert.Equal("false", note.GetAttribute("printonws"));

			notes.SelectedNode = notes.Nodes[1].Nodes[0]; // a line under the note removes the note
			// Answering Yes removes the note from the tree and the file, leaving only the original
			// note.
			Answering(DialogResult.Yes, () => Click(Find<Button>(jd, "button2")));
			Assert.Equal("Side gate code 1234", Assert.Single(notes.Nodes.Cast<TreeNode>()).Text);
			Assert.Equal("Side gate code 1234", Assert.Single(Load("ws_monday.xml").SelectNodes("/worksheet/job[1]/notes/note").Cast<XmlNode>()).InnerText);
		}

		[Fact]
		public void ExpensesAreAddedWithTheVatSplitAndRemoved()
		{
			ExpensesListTree list = new ExpensesListTree();
			list.Show();
			Find<Button>(list, "bAdd").PerformClick();
			AddExpense add = Open<AddExpense>();
			Find<ComboBox>(add, "cbExpenseType").Text = "Tolls"; // not an expense type: the list takes no typing
			// Fuel, the first type, keeps its selection. Its rate of 20 splits 12.00 into cost
			// 10.00 and vat 2.00 below.
			Assert.Equal("Fuel", Find<ComboBox>(add, "cbExpenseType").Text); // rate 20
			Find<TextBox>(add, "tbRef").Text = "R1";
			Find<TextBox>(add, "tbDetails").Text = "Diesel";

			Find<TextBox>(add, "tbTotal").Text = "twelve";
			// "twelve" fails to parse, so one error box is shown, the form stays open and
			// expenses.xml still has no expense.
			var messages = Answering(DialogResult.OK, () => add.Menu.MenuItems[1].PerformClick());
			Assert.Contains("- Please enter only numbers for the total paid.", Assert.Single(messages));
			Assert.Null(Load("expenses.xml").SelectSingleNode("//expense"));

			Find<TextBox>(add, "tbTotal").Text = "12.00";
			add.Menu.MenuItems[1].PerformClick();
			// A successful save closes and disposes the form.
			Assert.True(add.IsDisposed);
			XmlElement expense = (XmlElement)Load("expenses.xml").SelectSingleNode("//expense");
			Assert.Equal(System.DateTime.Today.ToString("dd/MMM/yyyy"), expense.GetAttribute("date"));
			Assert.Equal("10.00", expense.GetAttribute("cost"));
			Assert.Equal("2.00", expense.GetAttribute("vat"));
			// Account and payment method were never chosen, so both hold the first item, whose id
			// is 1 in the sample data.
			Assert.Equal("1", expense.GetAttribute("account_id"));
			Assert.Equal("1", expense.GetAttribute("payment_method"));
			TreeView tree = Find<TreeView>(list, "treeView1");
			// The list shows the total with the currency from meta.xml and the expense type's
			// name.
			Assert.EndsWith(" - £12.00 (Fuel)", tree.Nodes[0].Text);
			Assert.Equal("R1/Diesel", tree.Nodes[0].Nodes[2].Text);

			// Selecting a child line of the expense and answering Yes removes the whole expense
			// from the tree and the file.
			tree.SelectedNode = tree.Nodes[0].Nodes[1];
			Answering(DialogResult.Yes, () => Find<Button>(list, "bRemove").PerformClick());
			Assert.Empty(tree.Nodes);
			Assert.Null(Load("expenses.xml").SelectSingleNode("//expense"));
		}

		[Fact]
		public void RemindersAreListedAndRemoved()
		{
			NotifyList reminders = new NotifyList();
			reminders.Show();
			DataGrid grid = Find<DataGrid>(reminders, "notifyGrid");
			// The sample notify.xml holds two alerts, bound to the grid as an ArrayList.
			Assert.Equal(2, ((System.Collections.ArrayList)grid.DataSource).Count);

			// Removing row 1 leaves only the first alert, in the file and in the grid's list.
			grid.CurrentRowIndex = 1;
			Answering(DialogResult.Yes, () => Find<Button>(reminders, "bRemove").PerformClick());
			XmlNodeList alerts = Load("notify.xml").SelectNodes("//alert");
			Assert.Equal("Van MOT due on Friday", Assert.Single(alerts.Cast<XmlNode>()).InnerText);
			Assert.Single((System.Collections.ArrayList)grid.DataSource);
		}
	}
}
