/*
 * A dialog asking for a destination folder, whose combo lists earlier destinations loaded from a
 * per-user registry key. OK creates the folder if needed, records it at the top of that list and
 * closes with DialogResult.OK, leaving the path in SelectedPath for the caller. If creating the
 * folder throws, the message is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PictureViewer
{
	public class MoveForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private MRUComboBox folderCombo;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cancelButton;
		public string SelectedPath;

		public MoveForm()
		{
			InitializeComponent();

			// Loading in the constructor fills the list before the dialog is shown.
			folderCombo.LoadMRU (Microsoft.Win32.Registry.CurrentUser,@"Software\sample-vendor.example\PictureViewer\MoveToMRU");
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
		private void InitializeComponent()
		{
			this.folderCombo = new MRUComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// folderCombo
			// 
			this.folderCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.folderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.folderCombo.Location = new System.Drawing.Point(16, 24);
			this.folderCombo.Name = "folderCombo";
			this.folderCombo.Size = new System.Drawing.Size(256, 200);
			this.folderCombo.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(288, 24);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Destination folder:";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(288, 56);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// MoveForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(376, 238);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.folderCombo);
			this.Name = "MoveForm";
			this.Text = "MoveForm";
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// SelectedPath is set before the check, so it holds the typed text even when creation
			// fails.
			SelectedPath = folderCombo.Text;
			try
			{
				if(!System.IO.Directory.Exists(SelectedPath))
					System.IO.Directory.CreateDirectory (SelectedPath);
			}
			catch(Exception x)
			{
				MessageBox.Show(x.Message);
				return;
			}

			// Uses the same key as the constructor, so this entry is listed first next time.
			folderCombo.AddToMRU (Microsoft.Win32.Registry.CurrentUser,@"Software\sample-vendor.example\PictureViewer\MoveToMRU", folderCombo.Text);
			// Setting DialogResult is what makes ShowDialog return OK to the caller.
			this.DialogResult = DialogResult.OK;
			this.Close ();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close ();
		}
	}
}
