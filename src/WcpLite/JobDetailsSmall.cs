/*
 * Shows one job from an XML worksheet in a small-screen form and writes the job's outcome back to
 * the worksheet file. The constructor builds the controls and stores the worksheet, the job index
 * and the list window, then calls populateJob. populateJob copies the job element's attributes,
 * and any saved maintain child, into the three tabs. The Done, Missed and Paid checkboxes show or
 * hide the maintain controls, and each change calls workOutCharge to recompute the amount due and
 * the outstanding amount. Save validates the numbers, replaces the maintain element, rewrites the
 * file and refreshes the list window, then either closes the form or moves on to the next undone
 * job.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace WcpLite
{
	public class JobDetailsSmall : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lFreq;
		private System.Windows.Forms.Label lDebtPrePaidValue;
		private System.Windows.Forms.Label lDueDate;
		private System.Windows.Forms.Label lDebtPrePaid;
		private System.Windows.Forms.Label lCost;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox tbReason;
		private System.Windows.Forms.Label lReason;
		private System.Windows.Forms.CheckBox cbMissed;
		private System.Windows.Forms.CheckBox cbDone;
		private System.Windows.Forms.Label lHeading;
		private System.Windows.Forms.TextBox tbCollected;
		private System.Windows.Forms.CheckBox cbPaid;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label lTips;
		private System.Windows.Forms.TextBox tbTips;
		private System.Windows.Forms.DateTimePicker datePicker;
		private System.Windows.Forms.ComboBox cbPayBy;
		private System.Windows.Forms.Label lAmountDue;
		private System.Windows.Forms.Label lCollected;
		private System.Windows.Forms.Label lDebtPrePaid1;
		private System.Windows.Forms.Label lCharge;
		private System.Windows.Forms.Label lAmountDueValue;
		private System.Windows.Forms.Label lDebtPrePaidValue1;
		private System.Windows.Forms.TextBox tbCharge;
		private System.Windows.Forms.TextBox tbRef;
		private System.Windows.Forms.Label lPayRef;
		private System.Windows.Forms.Label lPayBy;
		/// <summary>
		/// Its XmlDoc root's child at index currentId is the job on screen, and saves rewrite the
		/// whole document to the file named by FileName.
		/// </summary>
		private WcpLite.beans.WorkSheetBean worksheet;
		/// <summary>
		/// Asked for the next undone job after a save, and told to repopulate itself once the file
		/// is written.
		/// </summary>
		private JobListTree listWindow;
		/// <summary>
		/// Captured in the constructor before the input panel can open, so
		/// inputPanel1_EnabledChanged can shrink from these values and later restore them.
		/// </summary>
		private int origTabHeight;
		private int origPanelHeight;
		private Label lRef;
		private Label lCostValue;
		/// <summary>
		/// Job element last loaded by populateJob; doNotesAndEquipment reads it, so populateJob
		/// must run before it.
		/// </summary>
		private System.Xml.XmlNode node;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private Button bAddNote;
		private Label label20;
		private Label label19;
		private TreeView tvNotes;
		private TreeView tvEquip;
		private Panel panel7;
		private Label lOutstanding;
		private Label lOutstandingValue;
		private Label lTid;
		private Label lCustomerId;
		private Label lTaskId;
		private CheckBox cbNewPrice;
		private Label lDetails;
		private LinkLabel lNewPrice;
		/// <summary>
		/// Zero-based index passed to ChildNodes.Item on the worksheet root; changed when Save
		/// advances to the next job.
		/// </summary>
		private int currentId = 0;
		/// <summary>
		/// Set from the job's showprice attribute. When false, workOutCharge does nothing, so the
		/// zeroed money labels set by populateJob stay as they are.
		/// </summary>
		private bool showPrice = true;
		private string nl = "\r\n";
		/// <summary>
		/// The job's charge attribute as a number. It is put back into tbCharge whenever Done is
		/// checked, and compared with the typed charge to decide whether to offer the new-price
		/// option.
		/// </summary>
		private double originalCharge = 0;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label lStatus;
		private Label lService;
		private Label lLastDone;
		private Label lDuration;
		private Label lCallReason;
		private Panel panel3;
		private PictureBox pictureBox5;
		private PictureBox pictureBox4;
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
		private TextBox tbMobile;
		private TextBox tbPhone;
			
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters: controls must exist before heights are captured and labels extended, and
		/// worksheet and currentId must be set before populateJob reads them. If the job element is
		/// missing, populateJob shows an error and calls Close while the form is still being built.
		/// </summary>
		public JobDetailsSmall(WcpLite.beans.WorkSheetBean worksheet, int startId, JobListTree listWindow)
		{
			InitializeComponent();
			//enable auto sipping
			SipPrefControlExample.SIPPref.Enable(this.panel1);
			// Heights are taken from the designer layout, e.g. a tab control height of 245 is
			// restored after the input panel closes.
			this.origTabHeight = this.tabControl1.Height;
			this.origPanelHeight = this.panel6.Height;

			// Each money label gets the currency symbol appended once to its designer text, e.g.
			// "Charge:  " followed by the symbol.
			lCharge.Text += Meta.getCurrenySymbol();
			lDebtPrePaid1.Text += Meta.getCurrenySymbol();
			lAmountDue.Text += Meta.getCurrenySymbol();
			lOutstanding.Text += Meta.getCurrenySymbol();
			lCollected.Text += Meta.getCurrenySymbol();
			lTips.Text += Meta.getCurrenySymbol();
			lDebtPrePaid.Text += Meta.getCurrenySymbol();
			lCost.Text += Meta.getCurrenySymbol();

			//attempt to enable sipping on the numeric fields and decimals
			SipPrefControlExample.SIPPref.Enable(panel6);

			this.worksheet = worksheet;
			this.currentId = startId;
			this.listWindow = listWindow;
			populateJob();

			// Without phone support the call and SMS icons are hidden, and the call-ahead icon
			// moves into pictureBox1's slot so it does not leave a gap.
			if (!TruePhone.HasPhone()) {
				pictureBox1.Visible = false;
				pictureBox2.Visible = false;
				pictureBox4.Visible = false;
				pictureBox5.Location = pictureBox1.Location;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region System Generated Code
		/// <summary>
		/// Designer layout. Cancel and Save menu items go to menuItem1_Click and menuItem2_Click.
		/// Both tbCharge and tbCollected are wired to tbCharge_TextChanged. Most maintain controls
		/// start hidden until the checkbox handlers reveal them. lTid, lTaskId, lCustomerId and
		/// lCallReason are zero- or one-pixel labels that serve only as storage for values copied
		/// in by populateJob.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(JobDetailsSmall));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.lHeading = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tbMobile = new System.Windows.Forms.TextBox();
			this.tbPhone = new System.Windows.Forms.TextBox();
			this.lCallReason = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lDebtPrePaid = new System.Windows.Forms.Label();
			this.lCost = new System.Windows.Forms.Label();
			this.lDebtPrePaidValue = new System.Windows.Forms.Label();
			this.lFreq = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lDetails = new System.Windows.Forms.Label();
			this.lRef = new System.Windows.Forms.Label();
			this.lCostValue = new System.Windows.Forms.Label();
			this.lStatus = new System.Windows.Forms.Label();
			this.lService = new System.Windows.Forms.Label();
			this.lLastDone = new System.Windows.Forms.Label();
			this.lDuration = new System.Windows.Forms.Label();
			this.lDueDate = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel10 = new System.Windows.Forms.Panel();
			this.tvEquip = new System.Windows.Forms.TreeView();
			this.button2 = new System.Windows.Forms.Button();
			this.bAddNote = new System.Windows.Forms.Button();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.tvNotes = new System.Windows.Forms.TreeView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.lNewPrice = new System.Windows.Forms.LinkLabel();
			this.cbNewPrice = new System.Windows.Forms.CheckBox();
			this.lTaskId = new System.Windows.Forms.Label();
			this.lCustomerId = new System.Windows.Forms.Label();
			this.lTid = new System.Windows.Forms.Label();
			this.panel7 = new System.Windows.Forms.Panel();
			this.lOutstanding = new System.Windows.Forms.Label();
			this.lOutstandingValue = new System.Windows.Forms.Label();
			this.tbReason = new System.Windows.Forms.TextBox();
			this.lReason = new System.Windows.Forms.Label();
			this.cbMissed = new System.Windows.Forms.CheckBox();
			this.cbDone = new System.Windows.Forms.CheckBox();
			this.lTips = new System.Windows.Forms.Label();
			this.tbTips = new System.Windows.Forms.TextBox();
			this.datePicker = new System.Windows.Forms.DateTimePicker();
			this.cbPayBy = new System.Windows.Forms.ComboBox();
			this.lAmountDue = new System.Windows.Forms.Label();
			this.lCollected = new System.Windows.Forms.Label();
			this.lDebtPrePaid1 = new System.Windows.Forms.Label();
			this.lCharge = new System.Windows.Forms.Label();
			this.lAmountDueValue = new System.Windows.Forms.Label();
			this.lDebtPrePaidValue1 = new System.Windows.Forms.Label();
			this.tbCharge = new System.Windows.Forms.TextBox();
			this.tbRef = new System.Windows.Forms.TextBox();
			this.lPayRef = new System.Windows.Forms.Label();
			this.lPayBy = new System.Windows.Forms.Label();
			this.tbCollected = new System.Windows.Forms.TextBox();
			this.cbPaid = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel10.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panel6.SuspendLayout();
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
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Save";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);

			this.lHeading.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lHeading.ForeColor = System.Drawing.Color.White;
			this.lHeading.Location = new System.Drawing.Point(4, 4);
			this.lHeading.Name = "lHeading";
			this.lHeading.Size = new System.Drawing.Size(234, 13);
			// 
			// inputPanel1
			// 
			this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.None;
			this.tabControl1.Location = new System.Drawing.Point(0, 23);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 245);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.LightSlateGray;
			this.tabPage1.Controls.Add(this.panel1);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(240, 222);
			this.tabPage1.Text = "Job Details";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.lCallReason);
			this.panel1.Controls.Add(this.label15);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.lDebtPrePaid);
			this.panel1.Controls.Add(this.lCost);
			this.panel1.Controls.Add(this.lDebtPrePaidValue);
			this.panel1.Controls.Add(this.lFreq);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.lRef);
			this.panel1.Controls.Add(this.lCostValue);
			this.panel1.Controls.Add(this.lStatus);
			this.panel1.Controls.Add(this.lService);
			this.panel1.Controls.Add(this.lLastDone);
			this.panel1.Controls.Add(this.lDuration);
			this.panel1.Controls.Add(this.lDueDate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 222);
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.panel3.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel3.Controls.Add(this.pictureBox5);
			this.panel3.Controls.Add(this.pictureBox4);
			this.panel3.Controls.Add(this.pictureBox2);
			this.panel3.Controls.Add(this.pictureBox1);
			this.panel3.Controls.Add(this.tbMobile);
			this.panel3.Controls.Add(this.tbPhone);
			this.panel3.Location = new System.Drawing.Point(7, 87);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(222, 43);
			// 
			// pictureBox5
			// 
			this.pictureBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox5.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
			this.pictureBox5.Location = new System.Drawing.Point(183, 2);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(17, 17);
			this.pictureBox5.Visible = false;
			this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
			// 
			// pictureBox4
			// 
			this.pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox4.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(183, 24);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(17, 17);
			this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(203, 24);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(17, 17);
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(203, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(17, 17);
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// tbMobile
			// 
			this.tbMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tbMobile.BackColor = System.Drawing.Color.White;
			this.tbMobile.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbMobile.Location = new System.Drawing.Point(2, 22);
			this.tbMobile.Name = "tbMobile";
			this.tbMobile.Size = new System.Drawing.Size(220, 19);
			this.tbMobile.TabIndex = 39;
			// 
			// tbPhone
			// 
			this.tbPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tbPhone.BackColor = System.Drawing.Color.White;
			this.tbPhone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbPhone.Location = new System.Drawing.Point(2, 1);
			this.tbPhone.Name = "tbPhone";
			this.tbPhone.Size = new System.Drawing.Size(220, 19);
			this.tbPhone.TabIndex = 38;
			// 
			// lCallReason
			// 
			this.lCallReason.Location = new System.Drawing.Point(13, 201);
			this.lCallReason.Name = "lCallReason";
			this.lCallReason.Size = new System.Drawing.Size(0, 0);
			this.lCallReason.Text = "label1";
			// 
			// label15
			// 
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
			this.label15.BackColor = System.Drawing.Color.LightSlateGray;
			this.label15.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label15.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label15.Location = new System.Drawing.Point(113, 163);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(42, 16);
			this.label15.Text = "Due:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel5
			// 
			this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.panel5.Location = new System.Drawing.Point(12, 182);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(215, 1);
			// 
			// lDebtPrePaid
			// 
			this.lDebtPrePaid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lDebtPrePaid.BackColor = System.Drawing.Color.LightSlateGray;
			this.lDebtPrePaid.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lDebtPrePaid.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDebtPrePaid.Location = new System.Drawing.Point(30, 186);
			this.lDebtPrePaid.Name = "lDebtPrePaid";
			this.lDebtPrePaid.Size = new System.Drawing.Size(139, 12);
			this.lDebtPrePaid.Text = "Debt/Prepaid:   ";
			this.lDebtPrePaid.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lCost
			// 
			this.lCost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lCost.BackColor = System.Drawing.Color.LightSlateGray;
			this.lCost.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lCost.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lCost.Location = new System.Drawing.Point(44, 202);
			this.lCost.Name = "lCost";
			this.lCost.Size = new System.Drawing.Size(125, 15);
			this.lCost.Text = "Job Price:   ";
			this.lCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lDebtPrePaidValue
			// 
			this.lDebtPrePaidValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lDebtPrePaidValue.BackColor = System.Drawing.Color.LightSlateGray;
			this.lDebtPrePaidValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lDebtPrePaidValue.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDebtPrePaidValue.Location = new System.Drawing.Point(175, 186);
			this.lDebtPrePaidValue.Name = "lDebtPrePaidValue";
			this.lDebtPrePaidValue.Size = new System.Drawing.Size(54, 12);
			this.lDebtPrePaidValue.Text = "0.00";
			this.lDebtPrePaidValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lFreq
			// 
			this.lFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lFreq.BackColor = System.Drawing.Color.LightSlateGray;
			this.lFreq.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lFreq.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lFreq.Location = new System.Drawing.Point(9, 147);
			this.lFreq.Name = "lFreq";
			this.lFreq.Size = new System.Drawing.Size(160, 15);
			this.lFreq.Text = "Every 4 Week(s)";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
			this.panel2.AutoScroll = true;
			this.panel2.Controls.Add(this.lDetails);
			this.panel2.Location = new System.Drawing.Point(9, 19);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 66);
			// 
			// lDetails
			// 
			this.lDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lDetails.Location = new System.Drawing.Point(0, 0);
			this.lDetails.Name = "lDetails";
			this.lDetails.Size = new System.Drawing.Size(220, 66);
			// 
			// lRef
			// 
			this.lRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lRef.BackColor = System.Drawing.Color.LightSlateGray;
			this.lRef.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lRef.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lRef.Location = new System.Drawing.Point(109, 4);
			this.lRef.Name = "lRef";
			this.lRef.Size = new System.Drawing.Size(120, 15);
			this.lRef.Text = "Ref: 12345";
			this.lRef.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lCostValue
			// 
			this.lCostValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lCostValue.BackColor = System.Drawing.Color.LightSlateGray;
			this.lCostValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lCostValue.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lCostValue.Location = new System.Drawing.Point(162, 202);
			this.lCostValue.Name = "lCostValue";
			this.lCostValue.Size = new System.Drawing.Size(67, 19);
			this.lCostValue.Text = "0.00";
			this.lCostValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lStatus
			// 
			this.lStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lStatus.BackColor = System.Drawing.Color.LightSlateGray;
			this.lStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lStatus.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lStatus.Location = new System.Drawing.Point(9, 4);
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size(103, 15);
			this.lStatus.Text = "Not Completed";
			// 
			// lService
			// 
			this.lService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lService.BackColor = System.Drawing.Color.LightSlateGray;
			this.lService.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lService.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lService.Location = new System.Drawing.Point(9, 131);
			this.lService.Name = "lService";
			this.lService.Size = new System.Drawing.Size(217, 16);
			this.lService.Text = "Window Cleaning";
			// 
			// lLastDone
			// 
			this.lLastDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lLastDone.BackColor = System.Drawing.Color.LightSlateGray;
			this.lLastDone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lLastDone.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lLastDone.Location = new System.Drawing.Point(9, 163);
			this.lLastDone.Name = "lLastDone";
			this.lLastDone.Size = new System.Drawing.Size(110, 16);
			this.lLastDone.Text = "Last: 12 Jan 2009";
			// 
			// lDuration
			// 
			this.lDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lDuration.BackColor = System.Drawing.Color.LightSlateGray;
			this.lDuration.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lDuration.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDuration.Location = new System.Drawing.Point(153, 147);
			this.lDuration.Name = "lDuration";
			this.lDuration.Size = new System.Drawing.Size(74, 15);
			this.lDuration.Text = "420 Mins";
			this.lDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lDueDate
			// 
			this.lDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lDueDate.BackColor = System.Drawing.Color.LightSlateGray;
			this.lDueDate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lDueDate.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDueDate.Location = new System.Drawing.Point(141, 163);
			this.lDueDate.Name = "lDueDate";
			this.lDueDate.Size = new System.Drawing.Size(89, 16);
			this.lDueDate.Text = "12 Mar 2009";
			this.lDueDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.LightSlateGray;
			this.tabPage2.Controls.Add(this.panel10);
			this.tabPage2.Location = new System.Drawing.Point(0, 0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(232, 219);
			this.tabPage2.Text = "Notes/Equip";
			// 
			// panel10
			// 
			this.panel10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
			this.panel10.AutoScroll = true;
			this.panel10.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel10.Controls.Add(this.tvEquip);
			this.panel10.Controls.Add(this.button2);
			this.panel10.Controls.Add(this.bAddNote);
			this.panel10.Controls.Add(this.label20);
			this.panel10.Controls.Add(this.label19);
			this.panel10.Controls.Add(this.tvNotes);
			this.panel10.Location = new System.Drawing.Point(0, 0);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(232, 222);
			// 
			// tvEquip
			// 
			this.tvEquip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tvEquip.Location = new System.Drawing.Point(4, 148);
			this.tvEquip.Name = "tvEquip";
			this.tvEquip.Size = new System.Drawing.Size(224, 71);
			this.tvEquip.TabIndex = 14;
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.button2.BackColor = System.Drawing.Color.Gainsboro;
			this.button2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.button2.ForeColor = System.Drawing.Color.MidnightBlue;
			this.button2.Location = new System.Drawing.Point(128, 3);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(100, 20);
			this.button2.TabIndex = 11;
			this.button2.Text = "Remove Note";
			this.button2.Click += new System.EventHandler(this.removeNote_Click);
			// 
			// bAddNote
			// 
			this.bAddNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.bAddNote.BackColor = System.Drawing.Color.Gainsboro;
			this.bAddNote.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.bAddNote.ForeColor = System.Drawing.Color.MidnightBlue;
			this.bAddNote.Location = new System.Drawing.Point(59, 3);
			this.bAddNote.Name = "bAddNote";
			this.bAddNote.Size = new System.Drawing.Size(65, 20);
			this.bAddNote.TabIndex = 10;
			this.bAddNote.Text = "Add Note";
			this.bAddNote.Click += new System.EventHandler(this.bAddNote_Click);
			// 
			// label20
			// 
			this.label20.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label20.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label20.Location = new System.Drawing.Point(4, 133);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(100, 89);
			this.label20.Text = "Equipment";
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label19.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.label19.Location = new System.Drawing.Point(4, 10);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(100, 15);
			this.label19.Text = "Notes";
			// 
			// tvNotes
			// 
			this.tvNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tvNotes.Location = new System.Drawing.Point(4, 26);
			this.tvNotes.Name = "tvNotes";
			this.tvNotes.Size = new System.Drawing.Size(224, 105);
			this.tvNotes.TabIndex = 0;
			this.tvNotes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvNotes_AfterSelect);
			this.tvNotes.LostFocus += new System.EventHandler(this.tvNotes_LostFocus);
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.LightSlateGray;
			this.tabPage3.Controls.Add(this.panel6);
			this.tabPage3.Location = new System.Drawing.Point(0, 0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(240, 222);
			this.tabPage3.Text = "Maintain";
			// 
			// panel6
			// 
			this.panel6.AutoScroll = true;
			this.panel6.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel6.Controls.Add(this.lNewPrice);
			this.panel6.Controls.Add(this.cbNewPrice);
			this.panel6.Controls.Add(this.lTaskId);
			this.panel6.Controls.Add(this.lCustomerId);
			this.panel6.Controls.Add(this.lTid);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Controls.Add(this.lOutstanding);
			this.panel6.Controls.Add(this.lOutstandingValue);
			this.panel6.Controls.Add(this.tbReason);
			this.panel6.Controls.Add(this.lReason);
			this.panel6.Controls.Add(this.cbMissed);
			this.panel6.Controls.Add(this.cbDone);
			this.panel6.Controls.Add(this.lTips);
			this.panel6.Controls.Add(this.tbTips);
			this.panel6.Controls.Add(this.datePicker);
			this.panel6.Controls.Add(this.cbPayBy);
			this.panel6.Controls.Add(this.lAmountDue);
			this.panel6.Controls.Add(this.lCollected);
			this.panel6.Controls.Add(this.lDebtPrePaid1);
			this.panel6.Controls.Add(this.lCharge);
			this.panel6.Controls.Add(this.lAmountDueValue);
			this.panel6.Controls.Add(this.lDebtPrePaidValue1);
			this.panel6.Controls.Add(this.tbCharge);
			this.panel6.Controls.Add(this.tbRef);
			this.panel6.Controls.Add(this.lPayRef);
			this.panel6.Controls.Add(this.lPayBy);
			this.panel6.Controls.Add(this.tbCollected);
			this.panel6.Controls.Add(this.cbPaid);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(240, 222);
			// 
			// lNewPrice
			// 
			this.lNewPrice.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Underline);
			this.lNewPrice.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lNewPrice.Location = new System.Drawing.Point(170, 50);
			this.lNewPrice.Name = "lNewPrice";
			this.lNewPrice.Size = new System.Drawing.Size(55, 12);
			this.lNewPrice.TabIndex = 89;
			this.lNewPrice.Text = "New Price?";
			this.lNewPrice.Visible = false;
			this.lNewPrice.Click += new System.EventHandler(this.lNewPrice_Click);
			// 
			// cbNewPrice
			// 
			this.cbNewPrice.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbNewPrice.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.cbNewPrice.Location = new System.Drawing.Point(203, 63);
			this.cbNewPrice.Name = "cbNewPrice";
			this.cbNewPrice.Size = new System.Drawing.Size(20, 20);
			this.cbNewPrice.TabIndex = 72;
			this.cbNewPrice.Visible = false;
			this.cbNewPrice.CheckedChanged += new System.EventHandler(this.cbNewPrice_CheckStateChanged);
			// 
			// lTaskId
			// 
			this.lTaskId.Location = new System.Drawing.Point(7, 209);
			this.lTaskId.Name = "lTaskId";
			this.lTaskId.Size = new System.Drawing.Size(1, 1);
			this.lTaskId.Text = "label4";
			// 
			// lCustomerId
			// 
			this.lCustomerId.Location = new System.Drawing.Point(6, 203);
			this.lCustomerId.Name = "lCustomerId";
			this.lCustomerId.Size = new System.Drawing.Size(1, 1);
			this.lCustomerId.Text = "label3";
			// 
			// lTid
			// 
			this.lTid.Location = new System.Drawing.Point(6, 200);
			this.lTid.Name = "lTid";
			this.lTid.Size = new System.Drawing.Size(1, 1);
			this.lTid.Text = "label3";
			// 
			// panel7
			// 
			this.panel7.Location = new System.Drawing.Point(17, 192);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(202, 1);
			// 
			// lOutstanding
			// 
			this.lOutstanding.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lOutstanding.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lOutstanding.Location = new System.Drawing.Point(42, 198);
			this.lOutstanding.Name = "lOutstanding";
			this.lOutstanding.Size = new System.Drawing.Size(94, 19);
			this.lOutstanding.Text = "Outstanding:  ";
			this.lOutstanding.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lOutstandingValue
			// 
			this.lOutstandingValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lOutstandingValue.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lOutstandingValue.Location = new System.Drawing.Point(142, 198);
			this.lOutstandingValue.Name = "lOutstandingValue";
			this.lOutstandingValue.Size = new System.Drawing.Size(74, 13);
			this.lOutstandingValue.Text = "0.00";
			// 
			// tbReason
			// 
			this.tbReason.Location = new System.Drawing.Point(75, 29);
			this.tbReason.Name = "tbReason";
			this.tbReason.Size = new System.Drawing.Size(149, 21);
			this.tbReason.TabIndex = 61;
			this.tbReason.Visible = false;
			// 
			// lReason
			// 
			this.lReason.Enabled = false;
			this.lReason.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lReason.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lReason.Location = new System.Drawing.Point(68, 11);
			this.lReason.Name = "lReason";
			this.lReason.Size = new System.Drawing.Size(53, 19);
			this.lReason.Text = "Reason:  ";
			this.lReason.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lReason.Visible = false;
			// 
			// cbMissed
			// 
			this.cbMissed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbMissed.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.cbMissed.Location = new System.Drawing.Point(9, 29);
			this.cbMissed.Name = "cbMissed";
			this.cbMissed.Size = new System.Drawing.Size(68, 20);
			this.cbMissed.TabIndex = 60;
			this.cbMissed.Text = "Missed";
			this.cbMissed.CheckedChanged += new System.EventHandler(this.cbMissed_CheckStateChanged);
			// 
			// cbDone
			// 
			this.cbDone.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbDone.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.cbDone.Location = new System.Drawing.Point(9, 8);
			this.cbDone.Name = "cbDone";
			this.cbDone.Size = new System.Drawing.Size(68, 20);
			this.cbDone.TabIndex = 59;
			this.cbDone.Text = "Done";
			this.cbDone.CheckedChanged += new System.EventHandler(this.cbDone_CheckStateChanged);
			// 
			// lTips
			// 
			this.lTips.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lTips.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lTips.Location = new System.Drawing.Point(61, 127);
			this.lTips.Name = "lTips";
			this.lTips.Size = new System.Drawing.Size(75, 13);
			this.lTips.Text = "Tips:  ";
			this.lTips.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lTips.Visible = false;
			// 
			// tbTips
			// 
			this.tbTips.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbTips.Location = new System.Drawing.Point(140, 125);
			this.tbTips.Name = "tbTips";
			this.tbTips.Size = new System.Drawing.Size(84, 19);
			this.tbTips.TabIndex = 58;
			this.tbTips.Visible = false;
			// 
			// datePicker
			// 
			this.datePicker.CustomFormat = "dd/MMM/yyyy";
			this.datePicker.Enabled = false;
			this.datePicker.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.datePicker.Location = new System.Drawing.Point(140, 8);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(84, 20);
			this.datePicker.TabIndex = 57;
			this.datePicker.Visible = false;
			// 
			// cbPayBy
			// 
			this.cbPayBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPayBy.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbPayBy.Location = new System.Drawing.Point(73, 147);
			this.cbPayBy.Name = "cbPayBy";
			this.cbPayBy.Size = new System.Drawing.Size(151, 20);
			this.cbPayBy.TabIndex = 56;
			this.cbPayBy.Visible = false;
			// 
			// lAmountDue
			// 
			this.lAmountDue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lAmountDue.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lAmountDue.Location = new System.Drawing.Point(30, 83);
			this.lAmountDue.Name = "lAmountDue";
			this.lAmountDue.Size = new System.Drawing.Size(106, 15);
			this.lAmountDue.Text = "Amount Due:  ";
			this.lAmountDue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lCollected
			// 
			this.lCollected.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lCollected.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lCollected.Location = new System.Drawing.Point(61, 106);
			this.lCollected.Name = "lCollected";
			this.lCollected.Size = new System.Drawing.Size(75, 14);
			this.lCollected.Text = "Collected:  ";
			this.lCollected.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lCollected.Visible = false;
			// 
			// lDebtPrePaid1
			// 
			this.lDebtPrePaid1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lDebtPrePaid1.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDebtPrePaid1.Location = new System.Drawing.Point(30, 65);
			this.lDebtPrePaid1.Name = "lDebtPrePaid1";
			this.lDebtPrePaid1.Size = new System.Drawing.Size(106, 16);
			this.lDebtPrePaid1.Text = "Debt/Prepaid:  ";
			this.lDebtPrePaid1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lCharge
			// 
			this.lCharge.Enabled = false;
			this.lCharge.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lCharge.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lCharge.Location = new System.Drawing.Point(74, 32);
			this.lCharge.Name = "lCharge";
			this.lCharge.Size = new System.Drawing.Size(62, 19);
			this.lCharge.Text = "Charge:  ";
			this.lCharge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lCharge.Visible = false;
			// 
			// lAmountDueValue
			// 
			this.lAmountDueValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lAmountDueValue.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lAmountDueValue.Location = new System.Drawing.Point(142, 83);
			this.lAmountDueValue.Name = "lAmountDueValue";
			this.lAmountDueValue.Size = new System.Drawing.Size(80, 13);
			this.lAmountDueValue.Text = "0.00";
			// 
			// lDebtPrePaidValue1
			// 
			this.lDebtPrePaidValue1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lDebtPrePaidValue1.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lDebtPrePaidValue1.Location = new System.Drawing.Point(142, 65);
			this.lDebtPrePaidValue1.Name = "lDebtPrePaidValue1";
			this.lDebtPrePaidValue1.Size = new System.Drawing.Size(80, 13);
			this.lDebtPrePaidValue1.Text = "0.00";
			// 
			// tbCharge
			// 
			this.tbCharge.Enabled = false;
			this.tbCharge.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbCharge.Location = new System.Drawing.Point(140, 30);
			this.tbCharge.Name = "tbCharge";
			this.tbCharge.Size = new System.Drawing.Size(84, 19);
			this.tbCharge.TabIndex = 55;
			this.tbCharge.Visible = false;
			this.tbCharge.TextChanged += new System.EventHandler(this.tbCharge_TextChanged);
			// 
			// tbRef
			// 
			this.tbRef.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbRef.Location = new System.Drawing.Point(73, 170);
			this.tbRef.Name = "tbRef";
			this.tbRef.Size = new System.Drawing.Size(151, 19);
			this.tbRef.TabIndex = 54;
			this.tbRef.Visible = false;
			// 
			// lPayRef
			// 
			this.lPayRef.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lPayRef.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lPayRef.Location = new System.Drawing.Point(12, 173);
			this.lPayRef.Name = "lPayRef";
			this.lPayRef.Size = new System.Drawing.Size(68, 13);
			this.lPayRef.Text = "Reference: ";
			this.lPayRef.Visible = false;
			// 
			// lPayBy
			// 
			this.lPayBy.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lPayBy.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.lPayBy.Location = new System.Drawing.Point(12, 149);
			this.lPayBy.Name = "lPayBy";
			this.lPayBy.Size = new System.Drawing.Size(68, 14);
			this.lPayBy.Text = "Paid By: ";
			this.lPayBy.Visible = false;
			// 
			// tbCollected
			// 
			this.tbCollected.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tbCollected.Location = new System.Drawing.Point(140, 103);
			this.tbCollected.Name = "tbCollected";
			this.tbCollected.Size = new System.Drawing.Size(84, 19);
			this.tbCollected.TabIndex = 53;
			this.tbCollected.Visible = false;
			this.tbCollected.TextChanged += new System.EventHandler(this.tbCharge_TextChanged);
			// 
			// cbPaid
			// 
			this.cbPaid.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.cbPaid.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.cbPaid.Location = new System.Drawing.Point(9, 103);
			this.cbPaid.Name = "cbPaid";
			this.cbPaid.Size = new System.Drawing.Size(68, 20);
			this.cbPaid.TabIndex = 52;
			this.cbPaid.Text = "Paid";
			this.cbPaid.CheckedChanged += new System.EventHandler(this.cbPaid_CheckStateChanged);
			// 
			// JobDetailsSmall
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Firebrick;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lHeading);
			this.Controls.Add(this.tabControl1);
			this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.Menu = this.mainMenu1;
			this.Name = "JobDetailsSmall";
			this.Text = "WCPLite - Job Details";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.jd_Closing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Flips the input panel; the flip raises EnabledChanged, which resizes the tabs.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = !this.inputPanel1.Enabled;
		}

		/// <summary>
		/// The layout fields are nulled before the input panel is disabled. Disabling it raises
		/// EnabledChanged, and the null tabControl1 makes that handler return instead of resizing
		/// controls on a closing form.
		/// </summary>
		private void jd_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			tabControl1 = null;
			panel1 = null;
			panel2 = null;
			panel5 = null;
			panel6 = null;
			panel7 = null;
			panel10 = null;
			origTabHeight = 0;
			origPanelHeight = 0;
			inputPanel1.Enabled = false;
		}
		
		private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
		{
			//if some of the controls didn't initilise skip this method
			if(this.tabControl1 == null || this.inputPanel1 == null) {
				return;
			}
			//make the tab control and the panel on the maintain tab smaller
			if(this.inputPanel1.Enabled) {
				// Both the tab control and the maintain panel shrink by the input panel height,
				// e.g. 245 - 80 = 165, so the fields under the keyboard can still be scrolled into
				// view.
				this.tabControl1.Height = origTabHeight - inputPanel1.Bounds.Height;
				this.panel6.Height = origPanelHeight - inputPanel1.Bounds.Height;
			} else {
				this.tabControl1.Height = origTabHeight;
				this.panel6.Height = origPanelHeight;
			}
		}
		
		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			this.panel2.Visible = false;
		}


		/// <summary>
		/// Shows or hides every payment field together. When Paid is checked, the collected amount
		/// starts as the charge. Assigning tbCollected.Text already fires tbCharge_TextChanged, and
		/// the explicit call at the end covers the uncheck case.
		/// </summary>
		private void cbPaid_CheckStateChanged(object sender, System.EventArgs e)
		{
			//is checked
			lCollected.Visible = cbPaid.Checked;
			lTips.Visible = cbPaid.Checked;
			tbCollected.Visible = cbPaid.Checked;
			tbTips.Visible = cbPaid.Checked;
			lPayBy.Visible = cbPaid.Checked;
			lPayRef.Visible = cbPaid.Checked;
			cbPayBy.Visible= cbPaid.Checked;
			tbRef.Visible= cbPaid.Checked;

			if(cbPaid.Checked) {
				tbCollected.Text = tbCharge.Text;
			}

			workOutCharge();
		}


		/// <summary>
		/// Done and Missed exclude each other. Unchecking Missed here first runs its handler, which
		/// hides everything and unchecks Paid. The lines after it then re-show the done controls.
		/// </summary>
		private void cbDone_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(cbDone.Checked) {

				//done is checked then uncheck the missed box if it is checked
				if(cbMissed.Checked) cbMissed.Checked = false;
				datePicker.Visible = true;
				lCharge.Visible = true;
				// Each time Done is checked the charge resets to the job's price, using default
				// double formatting, e.g. 12.5 gives "12.5".
				tbCharge.Text = "" + originalCharge;
				tbCharge.Visible = true;
				lReason.Visible = false;
				tbReason.Visible = false;
				datePicker.Enabled = true;
				lCharge.Enabled = true;
				tbCharge.Enabled = true;
				lReason.Enabled = false;
				tbReason.Enabled = false;
				cbPaid.Visible = true;
			
			} else {
				//not done is checked
				
				//change state
				datePicker.Visible = false;
				lCharge.Visible = false;
				tbCharge.Visible = false;
				lReason.Visible = false;
				tbReason.Visible = false;
				datePicker.Enabled = false;
				lCharge.Enabled = false;
				tbCharge.Enabled = false;
				lReason.Enabled = false;
				tbReason.Enabled = false;
				cbPaid.Visible = false;
				// Unchecking Paid runs cbPaid_CheckStateChanged, which hides the payment fields
				// and recalculates.
				cbPaid.Checked = false;
				
			}

			workOutCharge();
		}

		/// <summary>
		/// Mirror of cbDone_CheckStateChanged. Missed shows the reason field instead of the date
		/// and charge, but Paid stays available, so a payment can be recorded on a missed visit.
		/// </summary>
		private void cbMissed_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(cbMissed.Checked) {

				//missed is checked then uncheck the done box if it is checked
				if(cbDone.Checked)
					cbDone.Checked = false;
				datePicker.Visible = false;
				lCharge.Visible = false;
				tbCharge.Visible = false;
				lReason.Visible = true;
				tbReason.Visible = true;
				datePicker.Enabled = false;
				lCharge.Enabled = false;
				tbCharge.Enabled = false;
				lReason.Enabled = true;
				tbReason.Enabled = true;
				cbPaid.Visible = true;

			} else {
				//missed is not checked
				
				//change state
				datePicker.Visible = false;
				lCharge.Visible = false;
				tbCharge.Visible = false;
				lReason.Visible = false;
				tbReason.Visible = false;
				datePicker.Enabled = false;
				lCharge.Enabled = false;
				tbCharge.Enabled = false;
				lReason.Enabled = false;
				tbReason.Enabled = false;
				cbPaid.Visible = false;
				cbPaid.Checked = false;
				
			}
			workOutCharge();
		}

		/// <summary>
		/// The whole try body is skipped when prices are hidden. A balance or an amount that cannot
		/// be parsed shows "#.##" in both result labels.
		/// </summary>
		private void workOutCharge() 
		{
			if(showPrice)
			try{
				// The balance label is negative for debt and positive for prepaid. The charge only
				// counts while Done is checked.
				double debt = double.Parse (lDebtPrePaidValue1.Text);
				double cost = cbDone.Checked ? double.Parse(tbCharge.Text) : 0;
				double left = debt - cost;
				// A positive remainder means prepaid credit covers the cost, so nothing is due.
				// For example, balance -5 and charge 20 give left -25 and a due of 25.00, while
				// balance 30 and charge 20 give 10, which is capped to 0.
				if(left > 0) left = 0;
				lAmountDueValue.Text = WcpConstants.formatNumber(Math.Abs(left));


				double outstanding = left;
				if (cbPaid.Checked) {
					// Collected money reduces what is owed. For example, left -25 with 10
					// collected gives -15, shown as 15.00 outstanding, and overpayment shows 0.00.
					outstanding = left + double.Parse(tbCollected.Text);
				}
				
				if (outstanding > 0) {
					lOutstandingValue.Text = "0.00";
				} else {
					lOutstandingValue.Text = WcpConstants.formatNumber(Math.Abs(outstanding));
				}

				// Exact double comparison against the job's charge. Any typed difference on a done
				// job offers the new-price checkbox, and disabling it otherwise makes saveDetails
				// store new_price as "0".
				if (cbDone.Checked && originalCharge != cost) {
					lNewPrice.Visible = true;
					cbNewPrice.Enabled = true;
					cbNewPrice.Visible = true;
				} else {
					lNewPrice.Visible = false;
					cbNewPrice.Enabled = false;
					cbNewPrice.Visible = false;
				}

			}catch(Exception e1) when (e1 is FormatException || e1 is OverflowException) {
				lAmountDueValue.Text = "#.##";
				lOutstandingValue.Text = "#.##";
			}
		}
		
		/// <summary>
		/// Shared by tbCharge and tbCollected, so it also fires while populateJob fills those
		/// boxes.
		/// </summary>
		private void tbCharge_TextChanged(object sender, System.EventArgs e)
		{
			workOutCharge();
		}

		#region MenuItems and Code

		/// <summary>
		/// Closes without writing the maintain fields. Note removals are already on disk because
		/// removeNote_Click saves immediately.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Stays on the form when validation fails. Otherwise the form closes if the setting asks
		/// to return to the job list, or if getNextUndoneJobId returns -1. Any other result reloads
		/// the form in place with the next job.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// save
			if(!saveDetails()) return;

			if(Meta.isJobListAfterSave()) {
				this.Close();				
			} else {
				// find the next id
				int nextId = this.listWindow.getNextUndoneJobId(this.currentId);
				
				if(nextId == -1) {
					// close the window
					this.Close();
				} else {
					this.currentId = nextId;
					populateJob();
				}
			}
		}

		#endregion
		#region Methods
		//enable this method to populate this form with a job
		private void populateJob()
		{
			// Resetting the checkboxes runs their handlers, which hides the maintain controls left
			// over from a previously shown job.
			cbDone.Checked = false;
			cbMissed.Checked = false;
			cbPaid.Checked = false;
			cbPaid.Visible = false;
			cbNewPrice.Checked = false;
			lDetails.Text = "";
			tbMobile.Text = "";
			tbReason.Text = "";
			pictureBox5.Visible = false;
			
			// grab the worksheet node
			node = worksheet.XmlDoc.DocumentElement.ChildNodes.Item(currentId);

			// check for null
			if(node != null)
			{
				
				// The attributes read without a null check (showprice, ref, customer, address,
				// phone, callahead, due_date and the rest) must exist. Only mobile and
				// callaheadreason are tested first.
				showPrice = (node.Attributes["showprice"].InnerText.Equals("1")?true:false);
				lRef.Text = "Ref:" + node.Attributes["ref"].InnerText;
				// The customer line, with its break, is added only when a customer name is
				// present, so lDetails may show the address alone.
				if (node.Attributes["customer"].InnerText != "")
				{
				    lDetails.Text = node.Attributes["customer"].InnerText + nl;
				}
				lDetails.Text += node.Attributes["address"].InnerText;
				lHeading.Text = node.Attributes["address"].InnerText + " - " + node.Attributes["customer"].InnerText;
				tbPhone.Text = node.Attributes["phone"].InnerText;
				if(node.Attributes["mobile"] != null) {
					tbMobile.Text = node.Attributes["mobile"].InnerText;	
				}
				// The call-ahead message pops up straight away, which on first load happens inside
				// the constructor before the form is shown.
				if(node.Attributes["callahead"].InnerText.Equals("1"))
				{
					this.pictureBox5.Visible = true;
					if(node.Attributes["callaheadreason"] != null)
					{
						this.lCallReason.Text = node.Attributes["callaheadreason"].InnerText;
					}
					else
					{
						this.lCallReason.Text = "This customer needs to be called ahead.";
					}
					alertCallAhead();
				}
				lDueDate.Text =  node.Attributes["due_date"].InnerText;
				lService.Text = node.Attributes["service"].InnerText;
				lLastDone.Text = "Last: " + node.Attributes["last_completed"].InnerText;
				lFreq.Text = node.Attributes["freq"].InnerText;
				lDuration.Text = node.Attributes["duration"].InnerText + " Mins";
				this.lCostValue.Text = "0.00";
				if(showPrice) {
					this.lCostValue.Text = WcpConstants.formatNumber(node.Attributes["charge"].InnerText);
				}

				lDebtPrePaidValue.Text = WcpConstants.formatNumber(node.Attributes["balance"].InnerText);
				lDebtPrePaidValue1.Text = WcpConstants.formatNumber(node.Attributes["balance"].InnerText);
				
				// Parsed from the raw charge even when prices are hidden, so the attribute must
				// parse as a double.
				this.originalCharge = double.Parse(node.Attributes["charge"].InnerText);
				lTid.Text = node.Attributes["tid"].InnerText;
				lTaskId.Text = node.Attributes["taskid"].InnerText;
				lCustomerId.Text = node.Attributes["customer_id"].InnerText;

				// prefill defaults
				bool done = false;
				bool newprice = false;
				bool missed = false;
				bool paid = false;
				// Without a saved maintain element, both the charge and the collected amount
				// default to the displayed job price.
				String charged = lCostValue.Text;
				String collected = lCostValue.Text;
				String gratuity = "0.00";
				int payId = -1;
				String payRef = "";
				String doneDate = "";

				// get the existing details for this job and overwrite any defaults
				System.Xml.XmlNode job = node.SelectSingleNode("child::maintain");

				// A maintain element left by an earlier save overrides the defaults, so reopening
				// a job shows what was recorded.
				if(job != null) {
					// workout done or missed
					newprice = (job.Attributes["new_price"] != null && job.Attributes["new_price"].InnerText.Equals("1") ? true : false);
					done = (job.Attributes["done"].InnerText.Equals("1")? true : false);
					missed = (job.Attributes["missed"].InnerText.Equals("1")? true : false);
					
					// Setting these runs the checkbox handlers, which put originalCharge into
					// tbCharge. The saved charged value is assigned afterwards, so it wins.
					cbDone.Checked = done;
					cbMissed.Checked = missed;
					cbNewPrice.Checked = newprice;
					
					// set charged
					if(done && showPrice) {
						charged = WcpConstants.formatNumber(job.Attributes["charged"].InnerText);
					} else {
						charged = "0.00";
					}
					
					// set reason
					if(job.Attributes["missed_reason"] != null) {
						tbReason.Text = job.Attributes["missed_reason"].InnerText;
					} else {
						tbReason.Text = "";
					}
					
					if(newprice && showPrice) {
						lNewPrice.Visible = true;
						cbNewPrice.Checked = true;
						cbNewPrice.Enabled = true;
						cbNewPrice.Visible = true;
					} else {
						lNewPrice.Visible = false;
						cbNewPrice.Checked = false;
						cbNewPrice.Enabled = false;
						cbNewPrice.Visible = false;
					}
					
					collected = WcpConstants.formatNumber(job.Attributes["collected"].InnerText);
					gratuity = WcpConstants.formatNumber(job.Attributes["tips"].InnerText);
					// An empty pay_id gives 0, and no maintain element leaves -1. In both cases
					// loadPaymentMethods falls back to the first payment method unless one has
					// that Id.
					payId = (job.Attributes["pay_id"].InnerText != "" ? int.Parse(job.Attributes["pay_id"].InnerText) : 0);
					payRef = job.Attributes["pay_ref"].InnerText;
					doneDate = job.Attributes["done_date"].InnerText;
					// Paid is inferred from the collected text. Only an empty string or exactly
					// "0.00" counts as unpaid, so "0" would count as paid.
					paid = (job.Attributes["collected"].InnerText != "" && job.Attributes["collected"].InnerText != "0.00");
				}
				
				// put the results in the form
				tbCharge.Text = charged;
				tbTips.Text = gratuity;
				tbRef.Text = payRef;
				cbPaid.Checked = paid;
				tbCollected.Text = collected;
				
				// set date time
				if(job != null && doneDate != "") datePicker.Value = System.DateTime.Parse(doneDate);
				loadPaymentMethods(payId);	
				
				// work out status
				if(!done)
					lStatus.Text = "Not Completed";
				else if(done) {
					lStatus.Text = "Done";
					cbPaid.Visible = true;
				}
				if (missed)
					lStatus.Text = "Missed";
				
				// is we don't show prices overwrite the values
				if(!showPrice) {
					lDebtPrePaidValue.Text = "0.00";
					lCostValue.Text = "0.00";
					tbCharge.Enabled = false;
					lDebtPrePaidValue1.Text = "0.00";
					lAmountDueValue.Text = "0.00";
					lOutstandingValue.Text = "0.00";
				}
				
				workOutCharge();	
				
				
				doNotesAndEquipment();
				
				// Returns to the first tab, which matters when Save advances to the next job.
				this.tabControl1.SelectedIndex = 0;
			} else {
				MessageBox.Show("Error reading job details.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				this.Close();
			}
		}
		
		/// <summary>
		/// Rebuilds the list on every load. It selects the method whose Id matches and otherwise
		/// selects index 0.
		/// </summary>
		public void loadPaymentMethods(int selectedId)
		{
			WcpLite.beans.MetaBean selectedBean = null;
			cbPayBy.Items.Clear();
			foreach( WcpLite.beans.MetaBean payMethodBean in Meta.PaymentMethods) {
				if (payMethodBean.Id == selectedId) selectedBean = payMethodBean;
				cbPayBy.Items.Add(payMethodBean);
			}
			if (selectedBean != null) cbPayBy.SelectedItem = selectedBean;
			else cbPayBy.SelectedIndex = 0;	
		}

		#endregion 


		/// <summary>
		/// Only fields in visible sections are checked; the parsed values are discarded, and
		/// parsing serves only to validate. An empty tips box is replaced by "0.00" before saving.
		/// With no errors, a fresh maintain element with thirteen attributes replaces any existing
		/// one and the whole file is rewritten. With errors, the user sees a message listing them.
		/// </summary>
		private bool saveDetails()
		{
			bool hasErrors = false;
			String errors = "";
			// check for errors in the form
			
			if(cbDone.Checked) {
				double a;
				try {
					a = double.Parse(tbCharge.Text);
				}catch (Exception e1) when (e1 is FormatException || e1 is OverflowException){
					tbCharge.BackColor = System.Drawing.Color.Pink;
					errors += "- Please enter only numbers for the amount charged.\n";
					hasErrors = true;
				}
			}
			
			// errors for collected amount
			if(cbPaid.Checked) {
				double a;
				try {
					a = double.Parse(tbCollected.Text);
				}catch (Exception e1) when (e1 is FormatException || e1 is OverflowException){
					tbCollected.BackColor = System.Drawing.Color.Pink;
					errors += "- Please enter only numbers for the amount collected.\n";
					hasErrors = true;
				}					
				
				//  tips amount
				try {
					if(tbTips.Text != null && tbTips.Text != "") {
						a = double.Parse(tbTips.Text);
					} else {
						tbTips.Text = "0.00";
					}
				}catch (Exception e1) when (e1 is FormatException || e1 is OverflowException){
					tbTips.BackColor = System.Drawing.Color.Pink;
					errors += "- Please enter only numbers for any tips.\n";
					hasErrors = true;
				}
			}
			
			
			if(!hasErrors) {
				// ok save this form
				System.Xml.XmlNode node = worksheet.XmlDoc.DocumentElement.ChildNodes.Item(currentId);
				XmlElement newNode = worksheet.XmlDoc.CreateElement("maintain");

				XmlAttribute tid = worksheet.XmlDoc.CreateAttribute("tid");
				XmlAttribute taskid = worksheet.XmlDoc.CreateAttribute("taskid");
				XmlAttribute customerid = worksheet.XmlDoc.CreateAttribute("customerid");
				XmlAttribute done = worksheet.XmlDoc.CreateAttribute("done");
				XmlAttribute missed = worksheet.XmlDoc.CreateAttribute("missed");
				XmlAttribute done_date = worksheet.XmlDoc.CreateAttribute("done_date");
				XmlAttribute charged = worksheet.XmlDoc.CreateAttribute("charged");
				XmlAttribute newPrice = worksheet.XmlDoc.CreateAttribute("new_price");
				
				XmlAttribute collected = worksheet.XmlDoc.CreateAttribute("collected");
				XmlAttribute gratuity = worksheet.XmlDoc.CreateAttribute("tips");
				XmlAttribute paid_id = worksheet.XmlDoc.CreateAttribute("pay_id");
				XmlAttribute paid_ref = worksheet.XmlDoc.CreateAttribute("pay_ref");
				XmlAttribute missed_reason = worksheet.XmlDoc.CreateAttribute("missed_reason");
				
				tid.Value = lTid.Text;
				taskid.Value = lTaskId.Text;
				customerid.Value = lCustomerId.Text;
				done.Value = (cbDone.Checked ? "1" : "0");
				missed.Value = (cbMissed.Checked ? "1" : "0");
				done_date.Value = this.datePicker.Text;
				// The charge is stored exactly as typed and is not reformatted. When the job is
				// not done, "0.00" is stored.
				charged.Value = (cbDone.Checked && tbCharge != null && tbCharge.Text != "" ? tbCharge.Text : "0.00");
				// Requires Enabled as well as Checked, because workOutCharge disables the box
				// whenever the charge equals the original price.
				newPrice.Value = (cbNewPrice.Enabled && cbNewPrice.Checked ? "1" : "0");
				collected.Value = (cbPaid.Checked && tbCollected != null && tbCollected.Text != "" ? tbCollected.Text : "0.00");
				
					// Overrides the earlier assignment so that jobs not marked done save an empty
					// date.
					if (cbDone.Checked) {
					    done_date.Value = this.datePicker.Text;
					}
					else {
						done_date.Value = "";
					}
					if(cbPaid.Checked){
						gratuity.Value = (tbTips != null && tbTips.Text != "" ? tbTips.Text : "0.00");
						// The selected combo item is a MetaBean, and its Id is what populateJob
						// later reads back as pay_id.
						paid_id.Value = ((WcpLite.beans.MetaBean)this.cbPayBy.SelectedItem).Id.ToString();
						paid_ref.Value = tbRef.Text;
					} else {
						gratuity.Value = "0.00";
						paid_id.Value = "0";
						paid_ref.Value = "";
					}

				missed_reason.Value = "";
				if(cbMissed.Checked) {
					missed_reason.Value = tbReason.Text;
				}

				newNode.SetAttributeNode(tid);
				newNode.SetAttributeNode(taskid);
				newNode.SetAttributeNode(customerid);
				newNode.SetAttributeNode(done);
				newNode.SetAttributeNode(missed);
				newNode.SetAttributeNode(done_date);
				newNode.SetAttributeNode(charged);
				newNode.SetAttributeNode(newPrice);
				newNode.SetAttributeNode(collected);
				newNode.SetAttributeNode(gratuity);
				newNode.SetAttributeNode(paid_id);
				newNode.SetAttributeNode(paid_ref);
				newNode.SetAttributeNode(missed_reason);

				//find the existing node
				System.Xml.XmlNode existing = node.SelectSingleNode("child::maintain");
				
				if(existing != null) {
					node.RemoveChild(existing);
				}
					
				// The new maintain element goes after all other children of the job element.
				node.InsertAfter(newNode, node.LastChild);

				//save the worksheet
				FileStream fs = new FileStream(WcpConstants.PATH + "\\" + worksheet.FileName, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
				worksheet.XmlDoc.Save(fs);
				fs.Close();

				//repopulate the joblist
				listWindow.populateTable(Meta.isJobListAfterSave());
				return true;
			} else {
				MessageBox.Show("There were some errors on the form.\n\n" + errors, "Errors", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				// Unchecking runs the handlers, which hide the entry controls; the user must
				// re-tick to correct the values.
				cbDone.Checked = false;
				cbMissed.Checked = false;
				cbPaid.Checked = false;
				return false;
			}
		}

		/// <summary>
		/// Opened non-modally with this form, the worksheet and the current index, so this form
		/// stays open behind it.
		/// </summary>
		private void bAddNote_Click(object sender, System.EventArgs e)
		{
			AddNote n = new AddNote(this, this.worksheet, this.currentId);
			n.Show();
		}

		/// <summary>
		/// Each note becomes a top-level tree node whose text is the note's first child value, with
		/// Notify, Print and Type child lines. Type maps "oneoff" to Reminder, "customer" to
		/// Customer and any other value to Task, and is blank when absent. Top-level order matches
		/// document order, which removeNote_Click relies on.
		/// </summary>
		public void doNotesAndEquipment() {
			// notes and equipment
			XmlNodeList nList = node.SelectNodes("child::notes/child::note");
			XmlNodeList eList = node.SelectNodes("child::equipment/child::piece");
			
			this.tvNotes.Nodes.Clear();
			this.tvEquip.Nodes.Clear();

			// add the nodes for the treeview
			foreach (XmlNode n in nList)
			{
				XmlElement noteEl = (XmlElement)n;
				String noteTxt = noteEl.FirstChild.Value;
				XmlAttribute noteType = noteEl.Attributes["type"];
				XmlAttribute noteAlert = noteEl.Attributes["alert"];
				XmlAttribute notePrint = noteEl.Attributes["printonws"];
				String nt = "";
				String na = "";
				String np = "";
				if(noteType != null) nt =  (noteType.Value == "oneoff")? "Reminder" : (noteType.Value == "customer") ? "Customer" : "Task";
				if(noteAlert != null) na = (noteAlert.Value == "true")? "Yes" : "No";
				if(notePrint != null) np = (notePrint.Value == "true")? "Yes" : "No";
				
				TreeNode alertNode = new TreeNode("Notify : " + na);
				TreeNode printNode = new TreeNode("Print   : " + np);
				TreeNode typeNode = new TreeNode("Type  : " + nt);

				TreeNode myNode = new TreeNode(noteTxt);
				myNode.Nodes.Add(alertNode);
				myNode.Nodes.Add(printNode);
				myNode.Nodes.Add(typeNode);
				tvNotes.Nodes.Add(myNode);
			}

			foreach (XmlNode n in eList)
			{
				XmlElement noteEl = (XmlElement)n;
				String noteTxt = noteEl.FirstChild.Value;

				TreeNode myNode = new TreeNode(noteTxt);
				tvEquip.Nodes.Add(myNode);
			}	
		}

		/// <summary>
		/// The tree index of the selected note is used as an index into the notes element's
		/// children. Selecting a detail line resolves to its parent note. The removal is written to
		/// disk immediately, without waiting for Save, and the trees are then rebuilt.
		/// </summary>
		private void removeNote_Click(object sender, System.EventArgs e)
		{
			if(this.tvNotes.SelectedNode != null) {
				if(MessageBox.Show("Are you sure you want to delete this note?", "Delete Note?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
					
					// delete the note from the xml file
					System.Xml.XmlNode node = worksheet.XmlDoc.DocumentElement.ChildNodes.Item(currentId);
					System.Xml.XmlNode notesNode = node.SelectSingleNode("notes");
					
					TreeNode noteNode = (this.tvNotes.SelectedNode.Parent != null ? this.tvNotes.SelectedNode.Parent : this.tvNotes.SelectedNode);
					XmlNode childNode = notesNode.ChildNodes.Item(noteNode.Index);
					notesNode.RemoveChild(childNode);

					//save the worksheet
					FileStream fs = new FileStream(WcpConstants.PATH + "\\" + worksheet.FileName, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
					worksheet.XmlDoc.Save(fs);
					fs.Close();
					
					doNotesAndEquipment();
				}
			}
		}

		/// <summary>
		/// Tints the selected node so the selection stays visible after the tree loses focus.
		/// </summary>
		private void tvNotes_LostFocus(object sender, System.EventArgs e)
		{
			TreeNode tn = this.tvNotes.SelectedNode;
			if (tn != null) {
				tn.BackColor = System.Drawing.Color.LightSteelBlue;
			}
		}

		/// <summary>
		/// Clears the tint from every node, both top-level and detail lines, after a new selection.
		/// </summary>
		private void tvNotes_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			foreach(TreeNode tn in this.tvNotes.Nodes) {
				if(tn.BackColor == System.Drawing.Color.LightSteelBlue)	
					tn.BackColor = System.Drawing.Color.Transparent;
				foreach(TreeNode child in tn.Nodes)
					if(child.BackColor == System.Drawing.Color.LightSteelBlue)
						child.BackColor = System.Drawing.Color.Transparent;
			}
		}

		/// <summary>
		/// Dials the phone number and reports any exception from the dialler in a message box.
		/// </summary>
		private void pictureBox1_Click(object sender, System.EventArgs e) {
			if (this.tbPhone.Text.Equals("")) {
				MessageBox.Show("You cannot call this customer as there is no phone number");
			} else {
				try {
					TruePhone.MakeCall(this.tbPhone.Text, true);
				} catch (System.Exception e1) {
					MessageBox.Show("We were unable to make a call from this device - " + e1.Message);
				} 
			}
		}
	
		private void pictureBox2_Click(object sender, System.EventArgs e) {
			if (this.tbMobile.Text.Equals("")) {
				MessageBox.Show("You cannot call this customer as there is no mobile number");
			} else {
				try {
					TruePhone.MakeCall(this.tbMobile.Text, true);
				} catch (System.Exception e1) {
					MessageBox.Show("We were unable to make a call from this device - " + e1.Message);
				} 
			}
		}

		/// <summary>
		/// Opens an SMS to the mobile number with an empty body.
		/// </summary>
		private void pictureBox4_Click(object sender, System.EventArgs e) {
			if (this.tbMobile.Text.Equals("")) {
				MessageBox.Show("You cannot send a message to this customer as there is no mobile number");
			} else {
				try {
					TruePhone.StartSms(this.tbMobile.Text, "");
				} catch (System.Exception e1) {
					MessageBox.Show("We were unable to make a send a message from this device - " + e1.Message);
				} 
			}
		}

		private void pictureBox5_Click(object sender, EventArgs e) {
			alertCallAhead();
		}

		/// <summary>
		/// Shows the reason stored in the hidden lCallReason label by populateJob, or the default
		/// call-ahead text.
		/// </summary>
		public void alertCallAhead() {
			MessageBox.Show(this.lCallReason.Text, "Call Ahead Reason");
		}

		private void lNewPrice_Click(object sender, EventArgs e) {
			showNewPriceInfo();
		}

		private void showNewPriceInfo() {
			MessageBox.Show("Please make sure this price includes any applicable tax.", "New Price Info");
		}
		/// <summary>
		/// The tax reminder appears only when the box is ticked, not when it is cleared.
		/// </summary>
		private void cbNewPrice_CheckStateChanged(object sender, EventArgs e) {
			if (cbNewPrice.Checked) {
				showNewPriceInfo();
			}
		}

	}
}
