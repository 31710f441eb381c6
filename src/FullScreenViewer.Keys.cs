using System.Drawing;
using System.Windows.Forms;

namespace PictureViewer
{
	public partial class FullScreenViewer
	{
		/// <summary>
		/// Ctrl with an arrow scrolls the picture 10 pixels a scrollTimer tick, so that Ctrl+Left
		/// shows more of its left side. Every other key goes to MainForm.OnKeyDown.
		/// </summary>
		private void FullScreenViewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
			{
				switch(e.KeyCode)
				{
					case Keys.Left:
						scrollDelta = new Size(10, 0);
						break;
					case Keys.Right:
						scrollDelta = new Size(-10, 0);
						break;
					case Keys.Up:
						scrollDelta = new Size(0, 10);
						break;
					case Keys.Down:
						scrollDelta = new Size(0, -10);
						break;
				}
				scrollTimer.Enabled = true;
				return;
			}
			mainForm.OnKeyDown(e);
		}
	}
}
