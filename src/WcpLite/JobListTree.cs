/*
 * Lists each child of the worksheet root as a tree node titled by its address attribute, with
 * customer and status rows beneath it. Status comes from the done and missed attributes of the
 * job's maintain child. The same status drives getNextUndoneJobId. Opening any row shows job
 * details for the parent job's index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WcpLite.beans;

namespace WcpLite
{
	/// <summary>
	/// The jobs of a worksheet
	/// </summary>
	public class JobListTree : Form
	{
		private TreeView treeView1;
		private Button bOpen;
		private WorkSheetBean worksheet;
		private System.ComponentModel.IContainer components = null;

		public JobListTree(WorkSheetBean worksheet)
		{
			InitializeComponent();
			this.worksheet = worksheet;
			this.Text = "WCPLite - " + worksheet.Name;
			populateTable(false);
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
			this.treeView1 = new TreeView();
			this.bOpen = new Button();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.treeView1.Font = new Font("Tahoma", 8F, FontStyle.Regular);
			this.treeView1.Location = new Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new Size(240, 264);
			this.treeView1.TabIndex = 0;
			this.treeView1.DoubleClick += new EventHandler(this.bOpen_Click);
			// 
			// bOpen
			// 
			this.bOpen.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.bOpen.BackColor = Color.Gainsboro;
			this.bOpen.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			this.bOpen.ForeColor = Color.MidnightBlue;
			this.bOpen.Location = new Point(3, 270);
			this.bOpen.Name = "bOpen";
			this.bOpen.Size = new Size(234, 20);
			this.bOpen.TabIndex = 1;
			this.bOpen.Text = "Open Job";
			this.bOpen.Click += new EventHandler(this.bOpen_Click);
			// 
			// JobListTree
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.LightSlateGray;
			this.ClientSize = new Size(240, 294);
			this.Controls.Add(this.bOpen);
			this.Controls.Add(this.treeView1);
			this.MinimizeBox = false;
			this.Name = "JobListTree";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reads the jobs again; toFront brings the list to the front
		/// </summary>
		public void populateTable(bool toFront)
		{
			// Without clearing, each repeated call would add the jobs again.
			treeView1.Nodes.Clear();
			foreach (XmlNode node in worksheet.XmlDoc.DocumentElement.ChildNodes)
			{
				// Tree order follows document order, so a top-level node's Index equals the job
				// position used by JobDetailsSmall.
				TreeNode tNode = new TreeNode(node.Attributes["address"].InnerText);
				tNode.Nodes.Add(new TreeNode("Customer: " + node.Attributes["customer"].InnerText));
				tNode.Nodes.Add(new TreeNode("Status: " + getStatus(node)));
				treeView1.Nodes.Add(tNode);
			}
			if (toFront)
			{
				this.BringToFront();
			}
		}

		private static String getStatus(XmlNode node)
		{
			XmlNode job = node.SelectSingleNode("child::maintain");
			// Done is tested before missed, so a job with both flags reads "Done". A job with no
			// maintain child reads "Not Completed".
			if (job != null && job.Attributes["done"].InnerText.Equals("1")) return "Done";
			if (job != null && job.Attributes["missed"].InnerText.Equals("1")) return "Missed";
			return "Not Completed";
		}

		/// <summary>
		/// The index of the next job after id that is neither done nor missed, or -1
		/// </summary>
		public int getNextUndoneJobId(int id)
		{
			XmlNodeList jobs = worksheet.XmlDoc.DocumentElement.ChildNodes;
			// Starts just after id, so with id 2, job 3 done and job 4 unfinished, the result is
			// 4.
			for (int i = id + 1; i < jobs.Count; i++)
			{
				if (getStatus(jobs.Item(i)) == "Not Completed") return i;
			}
			return -1;
		}

		private void bOpen_Click(object sender, EventArgs e)
		{
			TreeNode sNode = treeView1.SelectedNode;
			if (sNode == null)
			{
				return;
			}
			// Choosing a customer or status row opens the job above it.
			if (sNode.Parent != null)
			{
				sNode = sNode.Parent;
			}
			new JobDetailsSmall(worksheet, sNode.Index, this).Show();
		}
	}
}
