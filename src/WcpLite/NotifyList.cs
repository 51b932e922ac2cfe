/*
 * Shows reminder entries from the notify XML file in a grid and lets the user delete one. The
 * constructor makes sure the file exists, fills the grid, then adds a table style, which needs the
 * data source already set. Each removal reloads the file, deletes the chosen node, rewrites the
 * file and refills the grid.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using WcpLite.beans;
using System.Drawing;
using System.IO;
using System.Xml;
namespace WcpLite {
	public class NotifyList:Form {
		private MainMenu mainMenu1;
		private DataGrid notifyGrid;
		private string path = WcpConstants.PATH + "\\" + WcpConstants.NOTIFY_FILE;
		private Button bAdd;
		private Button bRemove;
		private System.ComponentModel.IContainer components = null;
		public NotifyList() {
			InitializeComponent();
			Meta.checkNotifyFileExists();
			populateTable();
			setUpTableHeaders();
		}

		/// <summary>
		/// Builds a new list with one bean per alert element in document order, holding the
		/// element's text as Details; setting DataSource redraws the grid.
		/// </summary>
		public void populateTable() {
			XmlDocument doc = Meta.loadFile(WcpConstants.NOTIFY_FILE);
			ArrayList notifyItems = new ArrayList();
			XmlNodeList nl = doc.GetElementsByTagName("alert");
			foreach(XmlNode node in nl) {
				XmlElement element = (XmlElement)node;
				NotifyListBean notifyItem = new NotifyListBean();
				notifyItem.Details = element.InnerText;
				notifyItems.Add(notifyItem);
			}
			notifyGrid.DataSource = notifyItems;
		}

		private void setUpTableHeaders() {
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// The style applies only when its mapping name equals the list type's name, so the
			// data source must be bound first.
			tableStyle.MappingName = notifyGrid.DataSource.GetType().Name;
			tableStyle.GridColumnStyles.Add(WcpUtility.getColumnStyle(400, "Details", "Details"));
			notifyGrid.TableStyles.Add(tableStyle);
			notifyGrid.Focus();
		}

		private void notifyGrid_CurrentCellChanged(object sender, EventArgs e) {
			notifyGrid.Select(notifyGrid.CurrentRowIndex);
		}

		private void bRemove_Click(object sender, EventArgs e) {
			if(notifyGrid.CurrentRowIndex>=0) {
				if(MessageBox.Show("Are you sure you want to remove this expense?","Remove Expense?",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)==DialogResult.Yes) {
					XmlDocument doc = Meta.loadFile(WcpConstants.NOTIFY_FILE);
					// The selected row index is used as the child node index, so grid rows must
					// follow the root's child order.
					XmlNode remNode=doc.DocumentElement.ChildNodes.Item(notifyGrid.CurrentRowIndex);
					doc.DocumentElement.RemoveChild(remNode);
					// Truncate empties the existing file before the whole document is written
					// back.
					FileStream fs2 = new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
					doc.Save(fs2);
					fs2.Close();
					populateTable();
				}
			}
		}

		private void notifyGrid_GotFocus(object sender, System.EventArgs e) {
			if(notifyGrid.CurrentRowIndex>0)
				notifyGrid.Select(notifyGrid.CurrentRowIndex);
		}

		private void bAdd_Click(object sender, System.EventArgs e) {
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components!=null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.mainMenu1 = new MainMenu();
			this.notifyGrid = new DataGrid();
			this.bAdd = new Button();
			this.bRemove = new Button();
			this.SuspendLayout();
			// 
			// notifyGrid
			// 
			this.notifyGrid.BackgroundColor = Color.White;
			this.notifyGrid.Location = new Point(2, 2);
			this.notifyGrid.Name = "notifyGrid";
			this.notifyGrid.RowHeadersVisible = false;
			this.notifyGrid.Size = new Size(236, 264);
			this.notifyGrid.TabIndex = 2;
			this.notifyGrid.GotFocus += new EventHandler(this.notifyGrid_GotFocus);
			// 
			// bAdd
			// 
			this.bAdd.BackColor = Color.Gainsboro;
			this.bAdd.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bAdd.ForeColor = Color.MidnightBlue;
			this.bAdd.Location = new Point(3, 271);
			this.bAdd.Name = "bAdd";
			this.bAdd.Size = new Size(102, 20);
			this.bAdd.TabIndex = 39;
			this.bAdd.Text = "Add Expense";
			this.bAdd.Click += new EventHandler(this.bAdd_Click);
			// 
			// bRemove
			// 
			this.bRemove.BackColor = Color.Gainsboro;
			this.bRemove.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bRemove.ForeColor = Color.MidnightBlue;
			this.bRemove.Location = new Point(113, 271);
			this.bRemove.Name = "bRemove";
			this.bRemove.Size = new Size(124, 20);
			this.bRemove.TabIndex = 38;
			this.bRemove.Text = "Remove Expense";
			this.bRemove.Click += new EventHandler(this.bRemove_Click);
			// 
			// NotifyList
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.FromArgb(99, 117, 214);
			this.ClientSize = new Size(240, 294);
			this.Controls.Add(this.bAdd);
			this.Controls.Add(this.bRemove);
			this.Controls.Add(this.notifyGrid);
			this.Name = "NotifyList";
			this.Text = "WcpLite - Reminders";
			this.ResumeLayout(false);
		}

	}
}
