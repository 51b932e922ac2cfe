/*
 * Collects note text, a type from three choices and two flags, then adds a note element under the
 * chosen job in the worksheet XML. It writes the whole document back to the worksheet file and
 * asks the job details form to redraw. The job is found by its position among the root's children.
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
	/// Adds a note to a job of a worksheet
	/// </summary>
	public class AddNote : Form
	{
		/// <summary>
		/// Kept in the same order as the cbType items, so index 0 "Reminder" is saved as "oneoff".
		/// </summary>
		private static String[] noteTypes = { "oneoff", "customer", "task" };
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label lNote;
		private TextBox tbNote;
		private Label lType;
		private ComboBox cbType;
		private CheckBox cbAlert;
		private CheckBox cbPrint;
		private JobDetailsSmall jobDetails;
		private WorkSheetBean worksheet;
		private int jobId;
		private System.ComponentModel.IContainer components = null;

		public AddNote(JobDetailsSmall jobDetails, WorkSheetBean worksheet, int jobId)
		{
			InitializeComponent();
			this.jobDetails = jobDetails;
			this.worksheet = worksheet;
			this.jobId = jobId;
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
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.lNote = new Label();
			this.tbNote = new TextBox();
			this.lType = new Label();
			this.cbType = new ComboBox();
			this.cbAlert = new CheckBox();
			this.cbPrint = new CheckBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Cancel";
			this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Save";
			this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
			// 
			// lNote
			// 
			this.lNote.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.lNote.ForeColor = SystemColors.ControlLight;
			this.lNote.Location = new Point(4, 6);
			this.lNote.Name = "lNote";
			this.lNote.Size = new Size(100, 15);
			this.lNote.Text = "Note";
			// 
			// tbNote
			// 
			this.tbNote.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.tbNote.Location = new Point(4, 22);
			this.tbNote.Multiline = true;
			this.tbNote.Name = "tbNote";
			this.tbNote.ScrollBars = ScrollBars.Vertical;
			this.tbNote.Size = new Size(232, 110);
			this.tbNote.TabIndex = 0;
			// 
			// lType
			// 
			this.lType.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.lType.ForeColor = SystemColors.ControlLight;
			this.lType.Location = new Point(4, 142);
			this.lType.Name = "lType";
			this.lType.Size = new Size(50, 15);
			this.lType.Text = "Type:";
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbType.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.cbType.Items.Add("Reminder");
			this.cbType.Items.Add("Customer");
			this.cbType.Items.Add("Task");
			this.cbType.Location = new Point(60, 139);
			this.cbType.Name = "cbType";
			this.cbType.SelectedIndex = 0;
			this.cbType.Size = new Size(176, 20);
			this.cbType.TabIndex = 1;
			// 
			// cbAlert
			// 
			this.cbAlert.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.cbAlert.ForeColor = SystemColors.ControlLight;
			this.cbAlert.Location = new Point(4, 166);
			this.cbAlert.Name = "cbAlert";
			this.cbAlert.Size = new Size(232, 20);
			this.cbAlert.TabIndex = 2;
			this.cbAlert.Text = "Notify";
			// 
			// cbPrint
			// 
			this.cbPrint.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.cbPrint.ForeColor = SystemColors.ControlLight;
			this.cbPrint.Location = new Point(4, 188);
			this.cbPrint.Name = "cbPrint";
			this.cbPrint.Size = new Size(232, 20);
			this.cbPrint.TabIndex = 3;
			this.cbPrint.Text = "Print on worksheet";
			// 
			// AddNote
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.LightSlateGray;
			this.ClientSize = new Size(240, 268);
			this.Controls.Add(this.lNote);
			this.Controls.Add(this.tbNote);
			this.Controls.Add(this.lType);
			this.Controls.Add(this.cbType);
			this.Controls.Add(this.cbAlert);
			this.Controls.Add(this.cbPrint);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "AddNote";
			this.Text = "WCPLite - Add Note";
			this.ResumeLayout(false);
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			// Text that is only whitespace counts as empty, but a note that passes is stored
			// untrimmed.
			if (tbNote.Text.Trim() == "")
			{
				MessageBox.Show("Please enter a note.", "Errors", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			XmlDocument doc = worksheet.XmlDoc;
			// jobId is a child position under the root element, not an attribute value.
			XmlNode node = doc.DocumentElement.ChildNodes.Item(jobId);
			XmlNode notesNode = node.SelectSingleNode("notes");
			if (notesNode == null)
			{
				// Created the first time a job gets a note.
				notesNode = node.AppendChild(doc.CreateElement("notes"));
			}
			XmlElement note = doc.CreateElement("note");
			note.SetAttribute("type", noteTypes[cbType.SelectedIndex]);
			note.SetAttribute("alert", cbAlert.Checked ? "true" : "false");
			note.SetAttribute("printonws", cbPrint.Checked ? "true" : "false");
			note.AppendChild(doc.CreateTextNode(tbNote.Text));
			notesNode.AppendChild(note);

			//save the worksheet
			FileStream fs = new FileStream(WcpConstants.PATH + "\\" + worksheet.FileName, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
			doc.Save(fs);
			fs.Close();

			// Runs after the save so the details form shows the new note.
			jobDetails.doNotesAndEquipment();
			this.Close();
		}
	}
}
