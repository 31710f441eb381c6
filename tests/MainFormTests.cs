/*
 * Each test opens a MainForm on a fresh scratch folder and drives it through keys, menu items and
 * list selection. It then checks the list entries, their path tags, the preview and the status
 * bar. Together the tests cover listing order, browsing folders, preview scaling and image
 * release, where refresh puts the selection, deletion, and updates from the folder watcher.
 */
using System;
using System.IO;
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
			Directory.CreateDirectory(Path.Combine(folder, "zoo"));
			Directory.CreateDirectory(Path.Combine(folder, "album"));
			foreach(string name in new[] { "c.png", "a.png", "d.png", "b.png" })
				Ui.Picture(folder, name, 4, 4);

			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");

			// The entries are created as c, a, d, b and zoo, album, yet the list shows folders
			// first in parentheses, then files, each group sorted by name.
			Assert.Equal(new[] { "(album)", "(zoo)", "a.png", "b.png", "c.png", "d.png" }, Ui.Texts(list));
			// Each entry's Tag holds the full path, while its text holds only the name.
			Assert.Equal(Path.Combine(folder, "album"), list.Items[0].Tag);
			Assert.Equal(Path.Combine(folder, "b.png"), list.Items[3].Tag);
			Assert.True(list.Items[0].Selected);

			Ui.Get<MenuItem>(form, "exitItem").PerformClick();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void BrowseTypedPathFolderEntryAndBackspace()
		{
			string folder = Ui.NewFolder();
			string inner = Path.Combine(folder, "inner");
			Directory.CreateDirectory(inner);
			Ui.Picture(inner, "x.png", 4, 4);
			// The form starts on a different, empty folder, so only the typed path can fill the
			// list.
			MainForm form = Ui.Open(Ui.NewFolder());
			ComboBox folderBox = Ui.Get<ComboBox>(form, "folderCombo");
			ListView list = Ui.Get<ListView>(form, "fileListView");

			folderBox.Focus();
			folderBox.Text = folder;
			Ui.Press(folderBox, Keys.Return);
			// The typed folder has no pictures of its own, so its one subfolder is the only entry.
			Assert.Equal(new[] { "(inner)" }, Ui.Texts(list));

			// Return on the folder entry enters it and puts its path in the combo box.
			Ui.Press(list, Keys.Return);
			Assert.Equal(inner, folderBox.Text);
			Assert.Equal(new[] { "x.png" }, Ui.Texts(list));

			// Backspace goes back to the parent folder and lists it again.
			Ui.Press(list, Keys.Back);
			Assert.Equal(folder, folderBox.Text);
			Assert.Equal(new[] { "(inner)" }, Ui.Texts(list));

			folderBox.Focus();
			folderBox.Text = Path.Combine(folder, "missing");
			Ui.Press(folderBox, Keys.Return);
			// A missing folder only sets the status bar, and the list keeps the previous folder's
			// entry.
			Assert.Equal("Folder not found: " + folderBox.Text, Ui.Get<StatusBar>(form, "statusBar").Text);
			Assert.Equal(new[] { "(inner)" }, Ui.Texts(list));
			form.Close();
		}

		[Fact]
		public void PreviewScalesPictureClearsForFolderAndKeepsItOnError()
		{
			string folder = Ui.NewFolder();
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			Ui.Picture(folder, "a.png", 300, 100);
			Ui.Picture(folder, "b.png", 100, 100);
			string text = Path.Combine(folder, "c.txt");
			File.WriteAllText(text, "no picture");
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");
			PictureBox preview = Ui.Get<PictureBox>(form, "pictureBox");

			Ui.Click(list, 1);
			Assert.True(Ui.Pump(() => preview.Image != null));
			System.Drawing.Image shown = preview.Image;
			// Index 1 is a.png because the folder entry comes first. The 300x100 picture is scaled
			// to the preview's width with its 3:1 ratio kept, so a preview 240 pixels wide would
			// show it at 240 by 80.
			Assert.Equal(preview.Width, shown.Width);
			Assert.Equal(preview.Width / 3, shown.Height);

			// The next picture releases the one before.
			System.Drawing.Image source = Ui.Get<System.Drawing.Image>(form, "sourceImage");
			Ui.Click(list, 2);
			Assert.True(Ui.Pump(() => preview.Image != shown));
			// Reading Width of a disposed GDI+ image throws ArgumentException, which shows the
			// earlier source image was released.
			Assert.Throws<ArgumentException>(() => source.Width);
			shown = preview.Image;

			Ui.Click(list, 3);
			Assert.True(Ui.Pump(() => Ui.Get<StatusBar>(form, "statusBar").Text.StartsWith("Error loading " + text + ": ")));
			// c.txt fails to load, and the preview keeps b.png's picture instead of clearing.
			Assert.Same(shown, preview.Image);
			File.WriteAllText(text, "no picture either");

			Ui.Click(list, 0);
			// Selecting the folder entry clears the preview.
			Assert.True(Ui.Pump(() => preview.Image == null));
			form.Close();
		}

		[Fact]
		public void RefreshKeepsSamePathElseSameIndexElseFirst()
		{
			string folder = Ui.NewFolder();
			Ui.Picture(folder, "b.png", 4, 4);
			Ui.Picture(folder, "d.png", 4, 4);
			Ui.Picture(folder, "f.png", 4, 4);
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");

			Ui.Click(list, 1);
			Ui.Picture(folder, "a.png", 4, 4);
			Assert.True(Ui.Pump(() => list.Items.Count == 4));
			Ui.Press(list, Keys.F5);
			// The watcher appends a.png, and F5 then re-sorts the list. d.png, the entry focused
			// before, stays focused and selected because it is found by path.
			Assert.Equal(new[] { "a.png", "b.png", "d.png", "f.png" }, Ui.Texts(list));
			Assert.Equal("d.png", list.FocusedItem.Text);
			Assert.True(list.FocusedItem.Selected);

			// F5 comes before the watcher has dropped the deleted entries.
			File.Delete(Path.Combine(folder, "d.png"));
			Ui.Press(list, Keys.F5);
			// d.png is gone, so the old index 2 is used, and in a, b, f that is f.png.
			Assert.Equal("f.png", list.FocusedItem.Text);

			File.Delete(Path.Combine(folder, "b.png"));
			File.Delete(Path.Combine(folder, "f.png"));
			Ui.Press(list, Keys.F5);
			// With only a.png left, index 2 is past the end, so the first entry takes focus.
			Assert.Equal("a.png", list.FocusedItem.Text);
			form.Close();
		}

		[Fact]
		public void EditDeleteRemovesFilesKeepsFoldersAndSelectsSamePosition()
		{
			string folder = Ui.NewFolder();
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			Ui.Picture(folder, "a.png", 4, 4);
			Ui.Picture(folder, "b.png", 4, 4);
			Ui.Picture(folder, "c.png", 4, 4);
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");
			MenuItem delete = Ui.Get<MenuItem>(form, "deleteItem");

			Ui.Click(list, 2);
			list.Items[0].Selected = true;
			delete.PerformClick();
			Assert.False(File.Exists(Path.Combine(folder, "b.png")));
			// The selected folder entry is skipped, and only b.png is deleted.
			Assert.Equal(new[] { "(sub)", "a.png", "c.png" }, Ui.Texts(list));

			Ui.Click(list, 1);
			delete.PerformClick();
			Assert.Equal(new[] { "(sub)", "c.png" }, Ui.Texts(list));
			// After a.png at index 1 is deleted, c.png has moved into that position and is
			// selected.
			Assert.True(list.Items[1].Selected);

			Ui.Click(list, 1);
			delete.PerformClick();
			Assert.Equal(new[] { "(sub)" }, Ui.Texts(list));
			// No entry is left at index 1, so the selection falls to the folder entry at index 0,
			// which is still on disk.
			Assert.True(list.Items[0].Selected);
			Assert.True(Directory.Exists(Path.Combine(folder, "sub")));
			form.Close();
		}

		[Fact]
		public void WatcherAppendsRemovesAndRenamesInPlace()
		{
			string folder = Ui.NewFolder();
			Ui.Picture(folder, "b.png", 4, 4);
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");

			Ui.Picture(folder, "a.png", 4, 4);
			Assert.True(Ui.Pump(() => Ui.Texts(list).Length == 2));
			// A file the watcher reports is appended at the end rather than sorted in.
			Assert.Equal(new[] { "b.png", "a.png" }, Ui.Texts(list));

			// Mono's File.Move links and unlinks; another program's rename is one rename(2) call.
			System.Diagnostics.Process.Start("mv", Path.Combine(folder, "b.png") + " " + Path.Combine(folder, "c.png")).WaitForExit();
			// The rename updates the entry's text and Tag at index 0 instead of removing it and
			// appending a new one.
			Assert.True(Ui.Pump(() => Ui.Texts(list)[0] == "c.png"));
			Assert.Equal(Path.Combine(folder, "c.png"), list.Items[0].Tag);

			File.Delete(Path.Combine(folder, "a.png"));
			Assert.True(Ui.Pump(() => list.Items.Count == 1));
			// A deleted file's entry is removed by the watcher without F5.
			Assert.Equal(new[] { "c.png" }, Ui.Texts(list));
			form.Close();
		}
	}
}
