/*
 * Drives Edit > Move to Folder... by answering the MoveForm dialog from inside its modal loop.
 * Each test then checks where the files went, what the list still shows and which folders the
 * dialog's combo box remembers. The second test uses a destination that cannot be created, where
 * an error box appears over the dialog, which stays open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PictureViewer.Tests
{
	public class MoveFormTests
	{
		/// <summary>
		/// Chooses Edit > Move to Folder... and answers the dialog with destination and OK.
		/// </summary>
		static void MoveTo(MainForm form, string destination)
		{
			// The answer is queued before the click because PerformClick does not return until the
			// modal dialog closes.
			Ui.Answer("MoveForm", dialog =>
			{
				Ui.Get<MRUComboBox>(dialog, "folderCombo").Text = destination;
				Ui.Get<Button>(dialog, "okButton").PerformClick();
			});
			Ui.Get<MenuItem>(form, "moveItem").PerformClick();
		}

		[Fact]
		public void MoveCreatesFolderMovesSelectedFilesAndRemembersFolder()
		{
			string folder = Ui.NewFolder();
			Ui.Picture(folder, "a.png", 4, 4);
			Ui.Picture(folder, "b.png", 4, 4);
			Ui.Picture(folder, "c.png", 4, 4);
			// first does not exist yet, so the move has to create it.
			string first = Path.Combine(Ui.NewFolder(), "new");
			string second = Ui.NewFolder();
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");

			Ui.Click(list, 0);
			list.Items[2].Selected = true;
			MoveTo(form, first);
			Assert.Equal(new[] { "a.png", "c.png" }, Directory.GetFiles(first).Select(Path.GetFileName).OrderBy(name => name));
			Assert.Equal(new[] { "b.png" }, Ui.Texts(list));

			Ui.Click(list, 0);
			MoveTo(form, second);
			Assert.True(File.Exists(Path.Combine(second, "b.png")));
			Ui.Picture(folder, "d.png", 4, 4);
			// The list is empty after b.png moves, so the watcher's append of d.png brings the
			// count back to 1.
			Assert.True(Ui.Pump(() => list.Items.Count == 1));
			Ui.Click(list, 0);
			MoveTo(form, first);

			using(MoveForm next = new MoveForm())
			{
				string[] remembered = Ui.Get<MRUComboBox>(next, "folderCombo").Items.Cast<string>().ToArray();
				// A fresh MoveForm lists the most recent folder first, and first, used twice,
				// appears only once.
				Assert.Equal(new[] { first, second }, remembered.Take(2));
				Assert.Single(remembered, first);
			}
			form.Close();
		}

		[Fact]
		public void FolderThatCannotBeMadeShowsErrorAndCancelChangesNothing()
		{
			string folder = Ui.NewFolder();
			string file = Ui.Picture(folder, "a.png", 4, 4);
			MainForm form = Ui.Open(folder);
			ListView list = Ui.Get<ListView>(form, "fileListView");
			Ui.Click(list, 0);
			bool errorShown = false;
			bool dialogStayed = false;

			Ui.Answer("MoveForm", dialog =>
			{
				// The error box's answer is queued inside the dialog step, before OK opens the
				// box.
				Ui.Answer("MessageBoxForm", box =>
				{
					errorShown = true;
					box.Close();
					Ui.Answer("MoveForm", same =>
					{
						// After the box closes, the newest form must be the same MoveForm
						// instance, which shows the dialog stayed open.
						dialogStayed = same == dialog;
						Ui.Get<Button>(same, "cancelButton").PerformClick();
					});
				});
				// A folder under an existing file's path cannot be created.
				Ui.Get<MRUComboBox>(dialog, "folderCombo").Text = Path.Combine(file, "sub");
				Ui.Get<Button>(dialog, "okButton").PerformClick();
			});
			Ui.Get<MenuItem>(form, "moveItem").PerformClick();

			Assert.True(errorShown);
			Assert.True(dialogStayed);
			Assert.True(File.Exists(file));
			// Cancel leaves the file in place and the list unchanged.
			Assert.Equal(new[] { "a.png" }, Ui.Texts(list));
			form.Close();
		}
	}
}
