/*
 * Form that starts a synchronisation and shows its progress. Its button checks that the shared
 * worker is connected, resets it, prepares data files and queues one TcpQueueBean task each for
 * user meta data, expenses and every ws_*.xml worksheet, then starts the queue. The form registers
 * itself as the worker's observer. The worker's updates go through update, which marshals them to
 * the form's thread so UpdateDisplay can append them to the read-only log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WcpLite;
using WcpLite.beans;
using System.Xml;
using System.IO;


namespace WcpLite
{
	/// <summary>
	/// Displays tcp commnicaton which the user sends and recives
	/// </summary>
	public class Sync : System.Windows.Forms.Form , Observer
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox tSync;
		
		public Sync()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Registration lasts until an Invoke in update fails, at which point the form removes
			// itself.
			SharedServcies.getWorker().addObserver(this);
			
		}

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
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.button1 = new System.Windows.Forms.Button();
			this.tSync = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackColor = System.Drawing.Color.Gainsboro;
			this.button1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.button1.ForeColor = System.Drawing.Color.MidnightBlue;
			this.button1.Location = new System.Drawing.Point(140, 5);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(97, 20);
			this.button1.TabIndex = 2;
			this.button1.Text = "Start Sync";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tSync
			// 
			this.tSync.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tSync.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.tSync.Location = new System.Drawing.Point(4, 29);
			this.tSync.Multiline = true;
			this.tSync.Name = "tSync";
			this.tSync.ReadOnly = true;
			this.tSync.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tSync.Size = new System.Drawing.Size(233, 262);
			this.tSync.TabIndex = 3;
			// 
			// Sync
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.LightSlateGray;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.tSync);
			this.Controls.Add(this.button1);
			this.Name = "Sync";
			this.Text = "WCPLite - Synchronise";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Sync_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void Sync_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
	
		}



		private void bClose_Click(object sender, System.EventArgs e)
		{
			Hide();
		}
		 /// <summary>
		 /// The signature matches update, so Invoke can pass reason and msg as an object array.
		 /// </summary>
		 private delegate void UpdateDisplayDel(TcpMessage reason, String msg);
        public void UpdateDisplay(TcpMessage reason, String  msg)
        {
      
            // Only UPDATE reasons are shown and all other reasons are ignored; each message gets
            // its own line.
            if(TcpMessage.UPDATE==(reason))
            {
                tSync.Text= tSync.Text+msg+ System.Environment.NewLine;
            }
           

        }
		public void update(TcpMessage reason, String msg)
        {
            //replies must be handled on the window thread which is why its needed
            try
            {
                UpdateDisplayDel del = new UpdateDisplayDel(UpdateDisplay);
                // Invoke blocks the caller until UpdateDisplay has run on the form's thread.
                this.Invoke(del, new object[] { reason, msg });
            }
            catch (System.InvalidOperationException)
            {
                // Invoke throws this when the form has no usable window handle; the message is
                // then dropped and no further updates arrive.
                SharedServcies.getWorker().removeObserver(this);
            }

        }
		private void button1_Click(object sender, System.EventArgs e)
		{ 
			// The null check comes first so isConnected is never called on a null worker.
			if(!(SharedServcies.getWorker()!=null&&SharedServcies.getWorker().isConnected()))
			{
		
				MessageBox.Show("You must be connected before starting to synchronise.","Not connected.",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
				return;
			}
            // Clears the log and resets the worker before anything new is queued.
            tSync.Text="";
            SharedServcies.getWorker().reset();
			tSync.Text= "Starting to Synchronise"+ System.Environment.NewLine;
			Meta.setUpDataFiles();

			// Arguments are name, full path, two flags, and success and failure texts; worksheets
			// below pass false as the first flag where these two pass true.
			FileStatus userDataFs = new FileStatus(WcpConstants.USER_META_DATA_FILE_NAME, 
			WcpConstants.PATH+@"\" +WcpConstants.USER_META_DATA_FILE_NAME,true,false, 
				"User data sent successfully",	"Failed to send user data.");

			TcpQueueBean tqbUserData = new TcpQueueBean("Sending meta data.", userDataFs);//object which encapsulates the task
			SharedServcies.getWorker().addToQueue(tqbUserData); //adds the task to the queue



			FileStatus expFs = new FileStatus(WcpConstants.EXPENSES_FILE, 
				WcpConstants.PATH + @"\" + WcpConstants.EXPENSES_FILE, true,false, 
				"Expenses sent successfully",
				"Failed to send expenses.");

			TcpQueueBean tqbExp = new TcpQueueBean("Sending expenses.", expFs);//object which encapsulates the task
			SharedServcies.getWorker().addToQueue(tqbExp); //adds the task to the queue



			DirectoryInfo d = new DirectoryInfo(WcpConstants.PATH);
			// Each matching worksheet becomes its own task, queued in the order GetFiles returns.
			FileInfo[] files = d.GetFiles("ws_*.xml");
			foreach (FileInfo file in files)
			{
				try
				{
					String wsName="";

					// FileShare.ReadWrite lets the file be read while another handle has it open
					// for writing.
					System.IO.FileStream f= 
					new System.IO.FileStream(WcpConstants.PATH+@"\"+ file.Name , FileMode.Open,FileAccess.Read, FileShare.ReadWrite);
					XmlDocument doc = new XmlDocument();
					// A null resolver stops Load from fetching external DTDs or entities.
					doc.XmlResolver = null;
					try { doc.Load(f); }
					finally { f.Close(); }
					XmlElement wsNode = doc.DocumentElement;
			
					// If the root has no name attribute, the indexer yields null and InnerText
					// throws, so the catch below skips this file.
					wsName= wsNode.Attributes["name"].InnerText;
					FileStatus wsFs = new FileStatus(file.Name, 
						WcpConstants.PATH + @"\" + file.Name, false, false,
						"Worksheet "+wsName+" sent successfully",
						"Failed to send worksheet "+wsName+".");
					TcpQueueBean tqbWs = new 
						TcpQueueBean("Sending worksheet "+wsName+".", wsFs);//object which encapsulates the task
						SharedServcies.getWorker().addToQueue(tqbWs); //adds the task to the queue
					
				}
				catch (Exception ex)
				{
					// Runs on the UI thread already, so no Invoke is needed; the loop continues
					// with the next file.
					UpdateDisplay(TcpMessage.UPDATE, "Could not send worksheet "+file.Name +"("+ex.Message+")");
				}
			}
			        // Starts sending only after all tasks are queued: user data, then expenses,
			        // then worksheets.
			        SharedServcies.getWorker().processQueue();

		}

	}
}
