/*
 * Shows expenses stored in an XML file as a tree. Each expense element becomes a top-level node
 * labelled with its date, cost plus VAT and expense type name. Each such node has four children:
 * account, payment method, reference/details, and cost with VAT. populateTable rebuilds the whole
 * tree from the file; the constructor calls it, and bRemove_Click calls it again after deleting an
 * expense and saving. Adding opens an AddExpense form that is given this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace WcpLite
{
	/// <summary>
	/// Summary description for ExpensesListTree.
	/// </summary>
	public class ExpensesListTree: Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Button bAdd;
		private System.Windows.Forms.Button bRemove;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.bAdd = new System.Windows.Forms.Button();
			this.bRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.treeView1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(240, 264);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView1.LostFocus += new System.EventHandler(this.treeView_LostFocus);
			// 
			// bAdd
			// 
			this.bAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bAdd.BackColor = System.Drawing.Color.Gainsboro;
			this.bAdd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.bAdd.ForeColor = System.Drawing.Color.MidnightBlue;
			this.bAdd.Location = new System.Drawing.Point(3, 270);
			this.bAdd.Name = "bAdd";
			this.bAdd.Size = new System.Drawing.Size(102, 20);
			this.bAdd.TabIndex = 41;
			this.bAdd.Text = "Add Expense";
			this.bAdd.Click += new System.EventHandler(this.bAddExpense_Click);
			// 
			// bRemove
			// 
			this.bRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bRemove.BackColor = System.Drawing.Color.Gainsboro;
			this.bRemove.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.bRemove.ForeColor = System.Drawing.Color.MidnightBlue;
			this.bRemove.Location = new System.Drawing.Point(113, 270);
			this.bRemove.Name = "bRemove";
			this.bRemove.Size = new System.Drawing.Size(124, 20);
			this.bRemove.TabIndex = 40;
			this.bRemove.Text = "Remove Expense";
			this.bRemove.Click += new System.EventHandler(this.bRemove_Click);
			// 
			// ExpensesListTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.LightSlateGray;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.bAdd);
			this.Controls.Add(this.bRemove);
			this.Controls.Add(this.treeView1);
			this.MinimizeBox = false;
			this.Name = "ExpensesListTree";
			this.Text = "WCPLite - Expenses";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Full path of the expenses file, used only when saving after a removal; loading goes
		/// through Meta.loadFile with the bare file name.
		/// </summary>
		private string path =  WcpConstants.PATH + "\\" + WcpConstants.EXPENSES_FILE;


		public ExpensesListTree()
		{
			InitializeComponent();
	
			Meta.checkExpensesFileExists();
			populateTable();
		}


		public void populateTable ()
		{
			//	load xml file
			XmlDocument doc = Meta.loadFile(WcpConstants.EXPENSES_FILE);

			// Clearing first makes each call a full rebuild, so repeated calls never duplicate
			// nodes.
			treeView1.Nodes.Clear();

			XmlNodeList nodes = doc.GetElementsByTagName("expense");

			foreach(XmlNode node in nodes)
			{
				XmlElement element = (XmlElement) node;
				
				TreeNode tNodeAccount = new TreeNode("Account: " + Meta.getNameById(int.Parse(element.Attributes["account_id"].InnerText), Meta.ACCOUNT_TYPE));
				TreeNode tNodePayment = new TreeNode("Payment: " + Meta.getNameById(int.Parse(element.Attributes["payment_method"].InnerText), Meta.PAYMENT_TYPE));
				TreeNode tNodeDetails = new TreeNode(element.Attributes["reference"].InnerText + "/" + element.Attributes["details"].InnerText);
				TreeNode tNodeCost = new TreeNode("Cost: " + Meta.getCurrenySymbol()
					+ WcpConstants.formatNumber(element.Attributes["cost"].InnerText)
					+ "    VAT:" + Meta.getCurrenySymbol()
					+ WcpConstants.formatNumber(element.Attributes["vat"].InnerText));

				// The label total sums the parsed cost and VAT, e.g. cost "10" and vat "2.5" give
				// "date - <symbol>12.50 (type)".
				TreeNode tNode = new TreeNode(element.Attributes["date"].InnerText + " - "
					+ Meta.getCurrenySymbol()
					+ WcpConstants.formatNumber((double.Parse(element.Attributes["cost"].InnerText) + double.Parse(element.Attributes["vat"].InnerText))) + " ("
					+ Meta.getNameById(int.Parse(element.Attributes["expense_type"].InnerText), Meta.EXPENSES_TYPE) + ")");

				tNode.Nodes.Add(tNodeAccount);
				tNode.Nodes.Add(tNodePayment);
				tNode.Nodes.Add(tNodeDetails);
				tNode.Nodes.Add(tNodeCost);


				treeView1.Nodes.Add(tNode);
			}
		}

		

		private void bRemove_Click(object sender, System.EventArgs e)
		{
			TreeNode sNode = treeView1.SelectedNode;

			if (sNode == null)
			{
				return;
			}

			// A child row belongs to an expense, so selecting it climbs to the top-level node and
			// the whole expense is removed.
			if (sNode.Parent != null)
			{
				sNode = treeView1.SelectedNode.Parent;
			}

			if (MessageBox.Show("Are you sure you want to remove this expense?", "Remove Expense?", MessageBoxButtons.YesNo,  MessageBoxIcon.Question,  MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				//	read xml file
				XmlDocument doc = Meta.loadFile(WcpConstants.EXPENSES_FILE);

				//	remove selected item			
				XmlNode aNode = doc.DocumentElement.ChildNodes.Item(sNode.Index);
				// The top-level node's Index is used as the position among the root's child nodes,
				// so this relies on the root holding only expense elements, in the same order
				// populateTable listed them.
				doc.DocumentElement.RemoveChild(aNode);
				

				//	write new xml file
				FileStream fsNew = new System.IO.FileStream(path, System.IO.FileMode.Truncate, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
				// Truncate empties the existing file before writing, so a shorter document leaves
				// no stale bytes at the end.
				doc.Save(fsNew);
				fsNew.Close();
				populateTable();
			}	


		}

		private void bAddExpense_Click(object sender, System.EventArgs e)
		{
			AddExpense ad = new AddExpense(this);
			ad.Show();
		}

		private void treeView_LostFocus(object sender, System.EventArgs e)
		{
			TreeNode node = treeView1.SelectedNode;

			if (node != null)
			{
				// Marks the selected node when the tree loses focus, so the selection stays
				// visible.
				node.BackColor = Color.LightSteelBlue;
			}

		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Clears that mark on top-level and child nodes; the tree built here has only these
			// two levels.
			foreach (TreeNode node in treeView1.Nodes)
			{
				if (node.BackColor == Color.LightSteelBlue)
					node.BackColor = Color.Transparent;
				foreach (TreeNode child in node.Nodes)
					if (child.BackColor == Color.LightSteelBlue)
						child.BackColor = Color.Transparent;

			}

		}

	}
}
