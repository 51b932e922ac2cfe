/*
 * Shows the main window, whose list holds a WorkSheetBean for each readable ws_*.xml in the data
 * folder. The list is refreshed at construction and each time the window is activated, so files
 * that arrive while another window is in front appear on return. The buttons open a JobListTree
 * for the selected worksheet, the expenses list, the reminders or the sync window. Connect asks
 * the shared worker to connect and shows the outcome in a label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using WcpLite.beans;

namespace WcpLite
{
	/// <summary>
	/// The main window: connect, the worksheets, expenses, reminders and synchronise
	/// </summary>
	public class FrontPage : Form
	{
		private Button bConnect;
		private Label lConnected;
		private Label lWorksheets;
		private ListBox lbWorksheets;
		private Button bOpen;
		private Button bExpenses;
		private Button bReminders;
		private Button bSync;
		private System.ComponentModel.IContainer components = null;

		public FrontPage()
		{
			InitializeComponent();
			populateWorksheets();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.bConnect = new Button();
			this.lConnected = new Label();
			this.lWorksheets = new Label();
			this.lbWorksheets = new ListBox();
			this.bOpen = new Button();
			this.bExpenses = new Button();
			this.bReminders = new Button();
			this.bSync = new Button();
			this.SuspendLayout();
			// 
			// bConnect
			// 
			this.bConnect.BackColor = Color.Gainsboro;
			this.bConnect.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bConnect.ForeColor = Color.MidnightBlue;
			this.bConnect.Location = new Point(3, 5);
			this.bConnect.Name = "bConnect";
			this.bConnect.Size = new Size(102, 20);
			this.bConnect.TabIndex = 0;
			this.bConnect.Text = "Connect";
			this.bConnect.Click += new EventHandler(this.bConnect_Click);
			// 
			// lConnected
			// 
			this.lConnected.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.lConnected.ForeColor = SystemColors.ControlLight;
			this.lConnected.Location = new Point(110, 8);
			this.lConnected.Name = "lConnected";
			this.lConnected.Size = new Size(127, 15);
			this.lConnected.Text = "Not connected";
			// 
			// lWorksheets
			// 
			this.lWorksheets.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.lWorksheets.ForeColor = SystemColors.ControlLight;
			this.lWorksheets.Location = new Point(4, 32);
			this.lWorksheets.Name = "lWorksheets";
			this.lWorksheets.Size = new Size(100, 15);
			this.lWorksheets.Text = "Worksheets";
			// 
			// lbWorksheets
			// 
			this.lbWorksheets.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.lbWorksheets.Location = new Point(3, 48);
			this.lbWorksheets.Name = "lbWorksheets";
			this.lbWorksheets.Size = new Size(234, 150);
			this.lbWorksheets.TabIndex = 1;
			this.lbWorksheets.DoubleClick += new EventHandler(this.bOpen_Click);
			// 
			// bOpen
			// 
			this.bOpen.BackColor = Color.Gainsboro;
			this.bOpen.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bOpen.ForeColor = Color.MidnightBlue;
			this.bOpen.Location = new Point(3, 204);
			this.bOpen.Name = "bOpen";
			this.bOpen.Size = new Size(234, 20);
			this.bOpen.TabIndex = 2;
			this.bOpen.Text = "Open Worksheet";
			this.bOpen.Click += new EventHandler(this.bOpen_Click);
			// 
			// bExpenses
			// 
			this.bExpenses.BackColor = Color.Gainsboro;
			this.bExpenses.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bExpenses.ForeColor = Color.MidnightBlue;
			this.bExpenses.Location = new Point(3, 246);
			this.bExpenses.Name = "bExpenses";
			this.bExpenses.Size = new Size(113, 20);
			this.bExpenses.TabIndex = 3;
			this.bExpenses.Text = "Expenses";
			this.bExpenses.Click += new EventHandler(this.bExpenses_Click);
			// 
			// bReminders
			// 
			this.bReminders.BackColor = Color.Gainsboro;
			this.bReminders.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bReminders.ForeColor = Color.MidnightBlue;
			this.bReminders.Location = new Point(124, 246);
			this.bReminders.Name = "bReminders";
			this.bReminders.Size = new Size(113, 20);
			this.bReminders.TabIndex = 4;
			this.bReminders.Text = "Reminders";
			this.bReminders.Click += new EventHandler(this.bReminders_Click);
			// 
			// bSync
			// 
			this.bSync.BackColor = Color.Gainsboro;
			this.bSync.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bSync.ForeColor = Color.MidnightBlue;
			this.bSync.Location = new Point(3, 270);
			this.bSync.Name = "bSync";
			this.bSync.Size = new Size(234, 20);
			this.bSync.TabIndex = 5;
			this.bSync.Text = "Synchronise";
			this.bSync.Click += new EventHandler(this.bSync_Click);
			// 
			// FrontPage
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.LightSlateGray;
			this.ClientSize = new Size(240, 294);
			this.Controls.Add(this.bConnect);
			this.Controls.Add(this.lConnected);
			this.Controls.Add(this.lWorksheets);
			this.Controls.Add(this.lbWorksheets);
			this.Controls.Add(this.bOpen);
			this.Controls.Add(this.bExpenses);
			this.Controls.Add(this.bReminders);
			this.Controls.Add(this.bSync);
			this.Name = "FrontPage";
			this.Text = "WCPLite";
			this.Activated += new EventHandler(this.FrontPage_Activated);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the worksheets in the data folder
		/// </summary>
		public void populateWorksheets()
		{
			lbWorksheets.Items.Clear();
			DirectoryInfo d = new DirectoryInfo(WcpConstants.PATH);
			// Each file is parsed fully just to show its root's name attribute. The finally closes
			// the stream even when a parse error skips the file.
			foreach (FileInfo file in d.GetFiles("ws_*.xml"))
			{
				FileStream fs = new FileStream(WcpConstants.PATH + "\\" + file.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				try { doc.Load(fs); }
				catch (XmlException) { continue; } // a worksheet that cannot be read is left out
				finally { fs.Close(); }
				lbWorksheets.Items.Add(new WorkSheetBean(file.Name, doc, doc.DocumentElement.GetAttribute("name")));
			}
		}

		private void FrontPage_Activated(object sender, EventArgs e)
		{
			populateWorksheets();
		}

		private void bConnect_Click(object sender, EventArgs e)
		{
			lConnected.Text = "Connecting...";
			// Repaints now so that "Connecting..." shows while connect blocks the UI thread.
			lConnected.Refresh();
			if (SharedServcies.getWorker().connect())
				lConnected.Text = "Connected";
			else
				lConnected.Text = "Could not connect";
		}

		/// <summary>
		/// Shared by the button and a double-click on the list; with nothing selected it does
		/// nothing.
		/// </summary>
		private void bOpen_Click(object sender, EventArgs e)
		{
			WorkSheetBean worksheet = (WorkSheetBean)lbWorksheets.SelectedItem;
			if (worksheet != null)
			{
				new JobListTree(worksheet).Show();
			}
		}

		private void bExpenses_Click(object sender, EventArgs e)
		{
			new ExpensesListTree().Show();
		}

		private void bReminders_Click(object sender, EventArgs e)
		{
			new NotifyList().Show();
		}

		private void bSync_Click(object sender, EventArgs e)
		{
			new Sync().Show();
		}
	}
}
