/*
 * Shows one image at its natural size, drawn at an origin point on a black control. Setting Image
 * centres that origin for the current control size and repaints at once. Scroll moves the origin
 * by an offset. The Paint handler blacks out the four margins around the image, then draws it.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PictureViewer
{
	public class ImageViewer : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		private Point origin;
		private Image _Image;

		public ImageViewer()
		{
			InitializeComponent();
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeControl
		private void InitializeComponent()
		{
			this.BackColor=Color.Black;
			this.Name = "ImageViewer";
            this.Paint+=new PaintEventHandler(this.ImageViewer_Paint);
		}
		#endregion

		/// <summary>
		/// Picture to display
		/// </summary>
		public Image Image
		{
			get
			{
				return _Image;
			}
			set
			{
				// Save picture
				_Image=value;
				// Center the picture
				if( _Image!=null )
					this.origin = new Point(Width/2-_Image.Width/2,Height/2-_Image.Height/2);
                this.Invalidate();
                // Update forces the queued repaint to run now.
                this.Update();
			}
		}
		/// <summary>
		/// The arrows are input keys, so they reach the form's KeyDown instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}
		#region Paint
		private void ImageViewer_Paint(object sender, PaintEventArgs e)
		{
			if( _Image!=null )
			{
				e.Graphics.FillRectangle(Brushes.Black, 0, 0, this.Width, origin.Y);				// top
				e.Graphics.FillRectangle(Brushes.Black, 0, 0, origin.X, this.Height);				// left
				// The right and bottom fills use full control width or height, so they overshoot
				// and are clipped to the control.
				e.Graphics.FillRectangle(Brushes.Black, origin.X + _Image.Width, 0, this.Width, this.Height);	// right
				e.Graphics.FillRectangle(Brushes.Black, 0, origin.Y + _Image.Height, this.Width, this.Height);	// bottom
                e.Graphics.DrawImage(_Image, origin.X, origin.Y, _Image.Width, _Image.Height);
			}
		}
		#endregion

        public void Scroll(System.Drawing.Size sz)
		{
            origin.X += sz.Width;
            origin.Y += sz.Height;
            // This only queues a repaint, unlike the Image setter, which also calls Update.
            Invalidate();
        }
	}
}
