/*
 * Opens the full-screen view with Return from the file list of a folder holding two red pictures,
 * then drives it by keys. Down and Up browse, Ctrl+Left scrolls, and Escape closes it back to the
 * preview. Delete removes the shown file while the view keeps focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PictureViewer.Tests
{
	public class FullScreenViewerTests
	{
		[Fact]
		public void KeysInTheViewerBrowseScrollAndClose()
		{
			string folder = Ui.NewFolder();
			Ui.Picture(folder, "a.png", 40, 20);
			Ui.Picture(folder, "b.png", 30, 60);
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");
			list.Items[0].Focused = true;
			Assert.True(Ui.Pump(() => Ui.Get<PictureBox>(form, "pictureBox").Image != null));

			Ui.Press(list, Keys.Return);
			ImageViewer viewer = Ui.Get<ImageViewer>(form.fullView, "imageViewer");
			Assert.Equal(new Size(40, 20), viewer.Image.Size);
			Assert.True(viewer.Focus());
			// The viewer is larger than the 40x20 picture, so its middle pixel is red while the
			// top-left corner shows the black background.
			using(Bitmap shown = new Bitmap(viewer.Width, viewer.Height))
			{
				viewer.DrawToBitmap(shown, new Rectangle(0, 0, viewer.Width, viewer.Height));
				Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(viewer.Width / 2, viewer.Height / 2).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(0, 0).ToArgb());
			}

			Ui.Press(viewer, Keys.Down);
			Assert.Equal(new Size(30, 60), viewer.Image.Size);
			Ui.Press(viewer, Keys.Up);
			Assert.Equal(new Size(40, 20), viewer.Image.Size);

			// Ctrl+Left is sent through the form's OnKeyDown rather than Press, and scrolls 10
			// pixels per scrollTimer tick. The pump waits until origin has moved by at least one
			// step.
			Point before = Ui.Get<Point>(viewer, "origin");
			Ui.Call(form.fullView, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Left));
			Assert.True(Ui.Pump(() => Ui.Get<Point>(viewer, "origin").X >= before.X + 10));

			Ui.Press(viewer, Keys.Escape);
			Assert.Null(form.fullView);
			Assert.NotNull(Ui.Get<PictureBox>(form, "pictureBox").Image);

			// Delete in the view keeps the keys there; the last file gone leaves it black.
			Ui.Press(list, Keys.Return);
			viewer = Ui.Get<ImageViewer>(form.fullView, "imageViewer");
			Assert.True(viewer.Focus());
			Ui.Press(viewer, Keys.Delete);
			// The first Delete moves on to b.png, the 30x60 picture, once it has loaded.
			Assert.True(Ui.Pump(() => viewer.Image != null && viewer.Image.Size == new Size(30, 60)));
			Ui.Press(viewer, Keys.Delete);
			Assert.Empty(list.Items);
			Assert.True(viewer.Focused);
			using(Bitmap shown = new Bitmap(viewer.Width, viewer.Height))
			{
				viewer.DrawToBitmap(shown, new Rectangle(0, 0, viewer.Width, viewer.Height));
				// With no file left, the view stays open and draws only black.
				Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(viewer.Width / 2, viewer.Height / 2).ToArgb());
			}
			Ui.Press(viewer, Keys.Escape);
			Assert.Null(form.fullView);
			form.Close();
		}
	}
}
