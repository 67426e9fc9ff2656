namespace MameCompiler64
{
	partial class frmMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblUrl = new System.Windows.Forms.Label();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.lblExtract = new System.Windows.Forms.Label();
			this.txtExtract = new System.Windows.Forms.TextBox();
			this.btnDownload = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblCopyFrom = new System.Windows.Forms.Label();
			this.txtCopyFrom = new System.Windows.Forms.TextBox();
			this.lblCopyTo = new System.Windows.Forms.Label();
			this.txtCopyTo = new System.Windows.Forms.TextBox();
			this.btnCopy = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblUrl
			// 
			this.lblUrl.Location = new System.Drawing.Point(12, 15);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size(80, 20);
			this.lblUrl.Text = "URL:";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(100, 12);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(400, 20);
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(12, 41);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(80, 20);
			this.lblFile.Text = "Save as:";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(100, 38);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(400, 20);
			// 
			// lblExtract
			// 
			this.lblExtract.Location = new System.Drawing.Point(12, 67);
			this.lblExtract.Name = "lblExtract";
			this.lblExtract.Size = new System.Drawing.Size(80, 20);
			this.lblExtract.Text = "Extract to:";
			// 
			// txtExtract
			// 
			this.txtExtract.Location = new System.Drawing.Point(100, 64);
			this.txtExtract.Name = "txtExtract";
			this.txtExtract.Size = new System.Drawing.Size(400, 20);
			// 
			// btnDownload
			// 
			this.btnDownload.Location = new System.Drawing.Point(100, 90);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(80, 23);
			this.btnDownload.Text = "Download";
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(186, 90);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(80, 23);
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(100, 119);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(400, 23);
			// 
			// lblCopyFrom
			// 
			this.lblCopyFrom.Location = new System.Drawing.Point(12, 163);
			this.lblCopyFrom.Name = "lblCopyFrom";
			this.lblCopyFrom.Size = new System.Drawing.Size(80, 20);
			this.lblCopyFrom.Text = "Copy from:";
			// 
			// txtCopyFrom
			// 
			this.txtCopyFrom.Location = new System.Drawing.Point(100, 160);
			this.txtCopyFrom.Name = "txtCopyFrom";
			this.txtCopyFrom.Size = new System.Drawing.Size(400, 20);
			// 
			// lblCopyTo
			// 
			this.lblCopyTo.Location = new System.Drawing.Point(12, 189);
			this.lblCopyTo.Name = "lblCopyTo";
			this.lblCopyTo.Size = new System.Drawing.Size(80, 20);
			this.lblCopyTo.Text = "Copy to:";
			// 
			// txtCopyTo
			// 
			this.txtCopyTo.Location = new System.Drawing.Point(100, 186);
			this.txtCopyTo.Name = "txtCopyTo";
			this.txtCopyTo.Size = new System.Drawing.Size(400, 20);
			// 
			// btnCopy
			// 
			this.btnCopy.Location = new System.Drawing.Point(100, 212);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(80, 23);
			this.btnCopy.Text = "Copy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 250);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(488, 40);
			// 
			// frmMain
			// 
			this.ClientSize = new System.Drawing.Size(512, 300);
			this.Controls.Add(this.lblUrl);
			this.Controls.Add(this.txtUrl);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.lblExtract);
			this.Controls.Add(this.txtExtract);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblCopyFrom);
			this.Controls.Add(this.txtCopyFrom);
			this.Controls.Add(this.lblCopyTo);
			this.Controls.Add(this.txtCopyTo);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.lblStatus);
			this.Name = "frmMain";
			this.Text = "MameCompiler64";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblUrl;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Label lblExtract;
		private System.Windows.Forms.TextBox txtExtract;
		private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblCopyFrom;
		private System.Windows.Forms.TextBox txtCopyFrom;
		private System.Windows.Forms.Label lblCopyTo;
		private System.Windows.Forms.TextBox txtCopyTo;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Label lblStatus;
	}
}
