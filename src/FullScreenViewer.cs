/*
 * A borderless, maximized, topmost window that shows one image through a docked ImageViewer.
 * MainForm creates it, sets mainForm and passes images through the write-only Image property.
 * Closing it calls mainForm.FullViewClosed so the main window drops its reference. While
 * scrollTimer runs, each tick scrolls the viewer by scrollDelta; releasing a key or leaving the
 * form stops the timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PictureViewer
{
	public partial class FullScreenViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer scrollTimer;
		private System.ComponentModel.IContainer components;
		private ImageViewer imageViewer;
		public MainForm mainForm;

		public FullScreenViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public Image Image
		{
			set
			{
				imageViewer.Image = value;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.scrollTimer = new System.Windows.Forms.Timer(this.components);
			this.imageViewer = new ImageViewer();
			this.SuspendLayout();
			// 
			// scrollTimer
			// 
			this.scrollTimer.Tick += new System.EventHandler(this.scrollTimer_Tick);
			// 
			// imageViewer
			// 
			this.imageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageViewer.Location = new System.Drawing.Point(0, 0);
			this.imageViewer.Name = "imageViewer";
			this.imageViewer.Size = new System.Drawing.Size(292, 266);
			this.imageViewer.TabIndex = 0;
			// 
			// FullScreenViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.imageViewer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "FullScreenViewer";
			this.ShowInTaskbar = false;
			this.Text = "FullScreenViewer";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FullScreenViewer_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FullScreenViewer_KeyUp);
			this.Closed += new System.EventHandler(this.FullScreenViewer_Closed);
			this.Activated += new System.EventHandler(this.FullScreenViewer_Activated);
			this.Leave += new System.EventHandler(this.FullScreenViewer_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		private void FullScreenViewer_Activated(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Relies on mainForm having been set by whoever created the window.
		/// </summary>
		private void FullScreenViewer_Closed(object sender, System.EventArgs e)
		{
			mainForm.FullViewClosed();
		}

		private void FullScreenViewer_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			scrollTimer.Enabled = false;
		}

		/// <summary>
		/// Offset passed to the viewer on every timer tick.
		/// </summary>
		Size scrollDelta;

		private void scrollTimer_Tick(object sender, System.EventArgs e)
		{
			imageViewer.Scroll(scrollDelta);
		}

		private void FullScreenViewer_Leave(object sender, System.EventArgs e)
		{
			scrollTimer.Enabled = false;
		}

	}
}
