/*
 * Builds a form that collects one expense and appends it as an expense element to expenses.xml in
 * the data folder. The constructor fills the three drop-down lists from Meta's lists. The Save
 * menu item runs saveExpense, which parses the total, splits it into cost and VAT with the chosen
 * expense type's rate, rewrites the whole file and then asks the ExpensesListTree passed in to
 * repopulate. The form closes only after a successful save; Cancel closes it without writing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using WcpLite.beans;

namespace WcpLite
{
	/// <summary>
	/// Records a new expense in expenses.xml
	/// </summary>
	public class AddExpense : Form, IMetaReloader
	{
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private Label lDate;
		private Label lAccount;
		private Label lExpenseType;
		private Label lPayBy;
		private Label lRef;
		private Label lDetails;
		private Label lTotal;
		private DateTimePicker datePicker;
		private ComboBox cbAccount;
		private ComboBox cbExpenseType;
		private ComboBox cbPayBy;
		private TextBox tbRef;
		private TextBox tbDetails;
		private TextBox tbTotal;
		private ExpensesListTree expensesList;
		private System.ComponentModel.IContainer components = null;

		public AddExpense(ExpensesListTree expensesList)
		{
			InitializeComponent();
			this.expensesList = expensesList;
			// Appends the currency attribute read from meta.xml to the label, so "Total Paid: " is
			// followed by that symbol; an empty currency leaves the label as it is.
			lTotal.Text += Meta.getCurrenySymbol();
			// -1 is passed as the id to keep; unless an item has that id, each list falls back to
			// its first item.
			loadAccounts(-1);
			loadExpenseTypes(-1);
			loadPaymentMethods(-1);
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
			this.lDate = new Label();
			this.lAccount = new Label();
			this.lExpenseType = new Label();
			this.lPayBy = new Label();
			this.lRef = new Label();
			this.lDetails = new Label();
			this.lTotal = new Label();
			this.datePicker = new DateTimePicker();
			this.cbAccount = new ComboBox();
			this.cbExpenseType = new ComboBox();
			this.cbPayBy = new ComboBox();
			this.tbRef = new TextBox();
			this.tbDetails = new TextBox();
			this.tbTotal = new TextBox();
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
			// labels
			// 
			setUpLabel(this.lDate, "lDate", "Date:", 8);
			setUpLabel(this.lAccount, "lAccount", "Account:", 33);
			setUpLabel(this.lExpenseType, "lExpenseType", "Type:", 58);
			setUpLabel(this.lPayBy, "lPayBy", "Paid By:", 83);
			setUpLabel(this.lRef, "lRef", "Reference:", 108);
			setUpLabel(this.lDetails, "lDetails", "Details:", 133);
			setUpLabel(this.lTotal, "lTotal", "Total Paid: ", 158);
			// 
			// datePicker
			// 
			this.datePicker.CustomFormat = "dd/MMM/yyyy";
			this.datePicker.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.datePicker.Format = DateTimePickerFormat.Custom;
			this.datePicker.Location = new Point(88, 5);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new Size(148, 20);
			this.datePicker.TabIndex = 0;
			this.Controls.Add(this.datePicker);
			// 
			// inputs
			// 
			this.cbAccount.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbExpenseType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbPayBy.DropDownStyle = ComboBoxStyle.DropDownList;
			setUpInput(this.cbAccount, "cbAccount", 30, 1);
			setUpInput(this.cbExpenseType, "cbExpenseType", 55, 2);
			setUpInput(this.cbPayBy, "cbPayBy", 80, 3);
			setUpInput(this.tbRef, "tbRef", 105, 4);
			setUpInput(this.tbDetails, "tbDetails", 130, 5);
			setUpInput(this.tbTotal, "tbTotal", 155, 6);
			// 
			// AddExpense
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.LightSlateGray;
			this.ClientSize = new Size(240, 268);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "AddExpense";
			this.Text = "WCPLite - Add Expense";
			this.ResumeLayout(false);
		}

		private void setUpLabel(Label label, String name, String text, int y)
		{
			label.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			label.ForeColor = SystemColors.ControlLight;
			label.Location = new Point(4, y);
			label.Name = name;
			label.Size = new Size(82, 15);
			label.Text = text;
			this.Controls.Add(label);
		}

		private void setUpInput(Control input, String name, int y, int tabIndex)
		{
			input.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			input.Location = new Point(88, y);
			input.Name = name;
			input.Size = new Size(148, 20);
			input.TabIndex = tabIndex;
			this.Controls.Add(input);
		}

		/// <summary>
		/// Refills the list from the beans and selects the one whose Id equals selectedId. When
		/// none matches, the first item is selected. An empty bean list leaves nothing selected,
		/// which selectedId later turns into "0".
		/// </summary>
		private void loadCombo(ComboBox combo, ArrayList beans, int selectedId)
		{
			combo.Items.Clear();
			foreach (MetaBean bean in beans)
			{
				combo.Items.Add(bean);
				if (bean.Id == selectedId) combo.SelectedItem = bean;
			}
			if (combo.SelectedItem == null && combo.Items.Count > 0) combo.SelectedIndex = 0;
		}

		/// <summary>
		/// Reloads from the current Meta.Accounts and reselects the given id. Meta.load replaces
		/// that list with a new one, so a reload picks up the new contents.
		/// </summary>
		public void loadAccounts(int Id)
		{
			loadCombo(cbAccount, Meta.getList(Meta.ACCOUNT_TYPE), Id);
		}

		public void loadExpenseTypes(int Id)
		{
			loadCombo(cbExpenseType, Meta.getList(Meta.EXPENSES_TYPE), Id);
		}

		public void loadPaymentMethods(int Id)
		{
			loadCombo(cbPayBy, Meta.getList(Meta.PAYMENT_TYPE), Id);
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			if (saveExpense())
			{
				this.Close();
			}
		}

		/// <summary>
		/// Yields the selected bean's Id as text, or "0" when the list is empty and nothing is
		/// selected.
		/// </summary>
		private String selectedId(ComboBox combo)
		{
			return combo.SelectedItem == null ? "0" : ((MetaBean)combo.SelectedItem).Id.ToString();
		}

		private bool saveExpense()
		{
			double total;
			// A non-numeric or out-of-range total marks the box pink, shows one error box and
			// returns false, so the form stays open and nothing is written.
			try
			{
				total = double.Parse(tbTotal.Text);
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				tbTotal.BackColor = Color.Pink;
				MessageBox.Show("There were some errors on the form.\n\n- Please enter only numbers for the total paid.\n", "Errors", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return false;
			}
			// With no expense type selected the rate is 0. In the tests, Fuel at rate 20 with a
			// total of 12.00 stores cost 10.00 and vat 2.00.
			double rate = cbExpenseType.SelectedItem == null ? 0 : ((MetaBean)cbExpenseType.SelectedItem).Rate;

			String path = WcpConstants.PATH + "\\" + WcpConstants.EXPENSES_FILE;
			// Must run before the load and the Truncate open below. Truncate needs an existing
			// file, and for a missing file loadFile would return null.
			Meta.checkExpensesFileExists();
			XmlDocument doc = Meta.loadFile(WcpConstants.EXPENSES_FILE);

			XmlElement expense = doc.CreateElement("expense");
			// The picker's Text follows its custom format dd/MMM/yyyy, so the date is stored as
			// that string.
			expense.SetAttribute("date", datePicker.Text);
			expense.SetAttribute("account_id", selectedId(cbAccount));
			expense.SetAttribute("expense_type", selectedId(cbExpenseType));
			expense.SetAttribute("payment_method", selectedId(cbPayBy));
			expense.SetAttribute("reference", tbRef.Text);
			expense.SetAttribute("details", tbDetails.Text);
			expense.SetAttribute("cost", WcpConstants.formatNumber(WcpUtility.calculateCost(total, rate)));
			expense.SetAttribute("vat", WcpConstants.formatNumber(WcpUtility.calculateNetVat(total, rate)));
			doc.DocumentElement.AppendChild(expense);

			// The document was read into memory above, so truncating and saving writes the old
			// expenses back with the new one appended.
			FileStream fsNew = new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
			doc.Save(fsNew);
			fsNew.Close();
			// Repopulates the list passed to the constructor, so the new expense shows without
			// reopening that window.
			expensesList.populateTable();
			return true;
		}
	}
}
