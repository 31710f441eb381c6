using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PictureViewer.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void StartListsPicturesFolderFoldersFirstAndExitCloses()
		{
			string folder = Ui.NewFolder();
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "zoo"));
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "album"));
			Ui.Picture(folder, "b.png", 4, 4);
			Ui.Picture(folder, "a.png", 4, 4);

			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");

			Assert.Equal(new[] { "(album)", "(zoo)", "a.png", "b.png" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(System.IO.Path.Combine(folder, "album"), list.Items[0].Tag);
			Assert.Equal(System.IO.Path.Combine(folder, "b.png"), list.Items[3].Tag);
			Assert.True(list.Items[0].Selected);

			Ui.Get<MenuItem>(form, "exitItem").PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
