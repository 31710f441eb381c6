/*
 * A picture browser window: the folder box names a directory, the list shows its subfolders and
 * files, and the picture box shows the focused file scaled to fit. A selection change only starts
 * selectTimer, and its tick loads the image through OnSelectChanged, so several changes before a
 * tick cause a single load. sourceImage holds the loaded image and is shared with the optional
 * FullScreenViewer. While fullView is set, images go there instead of to the preview, and
 * FullViewClosed clears it and reloads the preview. A FileSystemWatcher on the shown folder keeps
 * items in step with disk changes, matched by the full path in each item's Tag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PictureViewer
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox folderCombo;
		private System.Windows.Forms.ListView fileListView;
		private System.Windows.Forms.ColumnHeader fileNameColumn;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.StatusBar statusBar;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Full-size image of the focused file, owned here and disposed when replaced or before a
		/// delete.
		/// </summary>
		private System.Drawing.Image sourceImage;
		private int displayWidth;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem exitItem;
		private int displayHeight;
		/// <summary>
		/// Its first tick stops it and loads the focused file.
		/// </summary>
		System.Windows.Forms.Timer selectTimer;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem deleteItem;
		private System.Windows.Forms.MenuItem moveItem;
		private System.IO.FileSystemWatcher folderWatcher;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Non-null only while the full-screen window is open.
		/// </summary>
		public FullScreenViewer fullView;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The start folder is set before OnNewFolder, so the first listing shows the user's
			// pictures folder.
			folderCombo.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

			fileListView.Focus();

			OnNewFolder(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.folderCombo = new System.Windows.Forms.ComboBox();
			this.fileListView = new System.Windows.Forms.ListView();
			this.fileNameColumn = new System.Windows.Forms.ColumnHeader();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.deleteItem = new System.Windows.Forms.MenuItem();
			this.moveItem = new System.Windows.Forms.MenuItem();
			this.selectTimer = new System.Windows.Forms.Timer(this.components);
			this.folderWatcher = new System.IO.FileSystemWatcher();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.folderWatcher)).BeginInit();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(613, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 414);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(413, 392);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 2;
			this.pictureBox.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.folderCombo);
			this.panel1.Controls.Add(this.fileListView);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(413, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 392);
			this.panel1.TabIndex = 3;
			// 
			// folderCombo
			// 
			this.folderCombo.Dock = System.Windows.Forms.DockStyle.Top;
			this.folderCombo.Location = new System.Drawing.Point(0, 0);
			this.folderCombo.Name = "folderCombo";
			this.folderCombo.Size = new System.Drawing.Size(200, 21);
			this.folderCombo.TabIndex = 5;
			this.folderCombo.Text = "comboBox1";
			this.folderCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.folderCombo_KeyDown);
			this.folderCombo.Leave += new System.EventHandler(this.folderCombo_Leave);
			// 
			// fileListView
			// 
			this.fileListView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.fileNameColumn});
			this.fileListView.Location = new System.Drawing.Point(0, 24);
			this.fileListView.Name = "fileListView";
			this.fileListView.Size = new System.Drawing.Size(200, 368);
			this.fileListView.TabIndex = 1;
			this.fileListView.View = System.Windows.Forms.View.Details;
			this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileListView_KeyDown);
			this.fileListView.DoubleClick += new System.EventHandler(this.fileListView_DoubleClick);
			this.fileListView.SelectedIndexChanged += new System.EventHandler(this.fileListView_SelectedIndexChanged);
			this.fileListView.Leave += new System.EventHandler(this.fileListView_Leave);
			// 
			// fileNameColumn
			// 
			this.fileNameColumn.Text = "Name";
			this.fileNameColumn.Width = 195;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 392);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(613, 22);
			this.statusBar.TabIndex = 4;
			this.statusBar.Text = "Ready";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.pictureBox);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(613, 392);
			this.panel2.TabIndex = 5;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.exitItem});
			this.menuItem1.Text = "File";
			// 
			// exitItem
			// 
			this.exitItem.Index = 0;
			this.exitItem.Text = "E&xit";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.deleteItem,
																					   this.moveItem});
			this.menuItem2.Text = "&Edit";
			// 
			// deleteItem
			// 
			this.deleteItem.Index = 0;
			this.deleteItem.Text = "&Delete";
			this.deleteItem.Click += new System.EventHandler(this.deleteItem_Click);
			// 
			// moveItem
			// 
			this.moveItem.Index = 1;
			this.moveItem.Text = "&Move to Folder...";
			this.moveItem.Click += new System.EventHandler(this.moveItem_Click);
			// 
			// selectTimer
			// 
			this.selectTimer.Tick += new System.EventHandler(this.selectTimer_Tick);
			// 
			// folderWatcher
			// 
			this.folderWatcher.SynchronizingObject = this;
			this.folderWatcher.Deleted += new System.IO.FileSystemEventHandler(this.folderWatcher_Deleted);
			this.folderWatcher.Renamed += new System.IO.RenamedEventHandler(this.folderWatcher_Renamed);
			this.folderWatcher.Created += new System.IO.FileSystemEventHandler(this.folderWatcher_Created);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(616, 414);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.splitter1);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "PictureViewer, by Sample Author";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.folderWatcher)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void fileListView_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Leaving the folder box reloads the listing and selects the first item; Enter in the box
		/// leads here by moving focus to the list.
		/// </summary>
		private void folderCombo_Leave(object sender, System.EventArgs e)
		{
			OnNewFolder(true);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch(keyData)
			{
				// F5 reloads without selecting, then refocuses the item with the same path, else
				// the item at the old index, else the first item. Example: focused index 5 was
				// deleted and 4 items remain, so index 5 is out of range and the first item gets
				// focus.
				case Keys.F5:
					ListViewItem focusedItem = fileListView.FocusedItem;
					string selectedFullPath = focusedItem != null ? (string)focusedItem.Tag : null;
					// With nothing focused, the path stays null and the index defaults to 0, so
					// the first item is picked.
					int selectedIndex = focusedItem != null ? fileListView.Items.IndexOf(focusedItem) : 0;
					OnNewFolder(false);
					ListViewItem newFocusItem = null;
					bool found = false;
					foreach(ListViewItem item in fileListView.Items)
					{
						if(selectedFullPath != null && (string)item.Tag == selectedFullPath)
						{
							newFocusItem = item;
							found = true;
							break;
						}
					}
					if(!found)
					{
						if(selectedIndex < fileListView.Items.Count)
						{
							newFocusItem = fileListView.Items[selectedIndex];
						}
						else if(fileListView.Items.Count > 0)
						{
							newFocusItem = fileListView.Items[0];
						}
					}
					if(newFocusItem != null)
					{
						newFocusItem.Selected = true;
						newFocusItem.Focused = true;
					}
					break;
			}
			// Every key, F5 included, is still passed to the base handling.
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// A path that does not exist is named in the status bar and the list stays as it was.
		/// Folders come first in parentheses, then files, each sorted. Tag always holds the full
		/// path.
		/// </summary>
		private void OnNewFolder(bool selectSomething)
		{
			string path = folderCombo.Text;

			if(!System.IO.Directory.Exists(path))
			{
				statusBar.Text = string.Format("Folder not found: {0}", path);
				return;
			}

			fileListView.Items.Clear();

			ListViewItem item;

			string[] dirs = System.IO.Directory.GetDirectories(path);
			Array.Sort(dirs,0,dirs.Length);

			foreach(string dir in dirs)
			{
				// Parentheses only mark folders in the text; other code tells folders apart by
				// calling Directory.Exists on the Tag.
				item = fileListView.Items.Add("(" + System.IO.Path.GetFileName(dir) + ")");
				item.Tag = dir;
			}

			string[] files = System.IO.Directory.GetFiles (path);

			Array.Sort (files,0,files.Length);

			fileListView.BeginUpdate();
			foreach(string file in files)
			{
				item = fileListView.Items.Add(System.IO.Path.GetFileName(file));
				item.Tag = file;
			}
			fileListView.EndUpdate ();

			if (selectSomething && fileListView.Items.Count > 0)
				fileListView.Items[0].Selected = true;

			// No sorting keeps the folders-then-files order built above.
			fileListView.Sorting = SortOrder.None;

			// The watcher follows the shown folder; its events run on the UI thread because
			// SynchronizingObject is this form.
			folderWatcher.Path = path;
			folderWatcher.EnableRaisingEvents = true;
			
		}

		private void fileListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loading waits for the timer tick.
			selectTimer.Start();
		}
		/// <summary>
		/// A folder clears the preview. The new image is read before the old one is disposed, so a
		/// failed read keeps the old image and puts the error in the status bar. With the
		/// full-screen view open, the image goes there and the preview is emptied; otherwise the
		/// preview gets a scaled copy.
		/// </summary>
		private void OnSelectChanged()
		{
			if(fileListView.FocusedItem != null)
			{

				string fileName = (string)fileListView.FocusedItem.Tag;

				if(System.IO.Directory.Exists(fileName))
				{
					pictureBox.Image = null;
					return;
				}

				try
				{
					System.Drawing.Image oldImage = sourceImage;
					using(System.IO.Stream s = System.IO.File.OpenRead (fileName))
						sourceImage = System.Drawing.Image.FromStream (s);
					if(oldImage != null)
						oldImage.Dispose ();

					// The preview holds its own scaled bitmap, separate from sourceImage, so it is
					// disposed too.
					if(pictureBox.Image != null)
						pictureBox.Image.Dispose ();

					if(fullView != null)
					{
						fullView.Image = sourceImage;
						pictureBox.Image = null;
						return;
					}
					else
					{
						//maintain ratio
						displayWidth = pictureBox.Width;
						// Fit to width first, then to height if too tall. Example: a 400x300 box
						// and a 1600x1600 image give 400x400, taller than 300, so the size becomes
						// 300x300. Integer division truncates.
						displayHeight = pictureBox.Width*sourceImage.Height / sourceImage.Width;

						if(displayHeight > pictureBox.Height)
						{
							displayWidth = sourceImage.Width * pictureBox.Height / sourceImage.Height;
							displayHeight = pictureBox.Height;
						}

	
						Bitmap newBitmap = new Bitmap (sourceImage, new Size (displayWidth, displayHeight));

						Graphics newBitmapGraph = Graphics.FromImage (newBitmap);

						newBitmapGraph.DrawImage(sourceImage, 0,0,displayWidth,displayHeight);
						newBitmapGraph.Dispose ();

						pictureBox.Image = newBitmap;

					}
				}
				catch(Exception e)
				{
					statusBar.Text = string.Format("Error loading {0}: {1}", fileName, e.Message);
				}
			}
		}

		private void folderCombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
				fileListView.Focus();	
		}

		private void fileListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Back)
			{
				string newPath = folderCombo.Text;

				// A trailing separator is dropped so the last separator marks the parent.
				if(newPath.EndsWith (new string (System.IO.Path.DirectorySeparatorChar,1)))
					newPath = newPath.Substring (0,newPath.Length - 1);

				int index = newPath.LastIndexOf (	System.IO.Path.DirectorySeparatorChar);

				// Only separators past index 2 count, so C:\Pics\Trip becomes C:\Pics, but nothing
				// happens in C:\Pics, whose separator sits at 2.
				if(index > 2)
				{
					newPath = newPath.Substring (0,index);
					folderCombo.Text = newPath;
					// Reuses the folder box's Leave handling to reload the listing.
					folderCombo_Leave(this,null);
				}
			}
			if(e.KeyCode == Keys.Delete)
			{
				OnDeleteSelected();
			}
			if(e.KeyCode == Keys.Return)
			{
				ToggleFullScreenViewer();
			}
		}

		/// <summary>
		/// Deletes the selected items that are existing files; folders are skipped. Only items
		/// whose file is gone afterwards leave the list. Then the item at the first selected index,
		/// or the last item if fewer remain, is selected.
		/// </summary>
		private void OnDeleteSelected()
		{
			if(fileListView.SelectedItems.Count > 0)
			{
				// Example: deleting items 3 and 4 of 6 leaves 4, and Min(3, 3) selects the new
				// item 3.
				int selectIndex = fileListView.SelectedIndices[0];

				// The full-screen view is cleared before sourceImage is disposed, so it never
				// keeps a disposed image.
				if(sourceImage != null)
				{
					if(fullView != null)
						fullView.Image = null;
					sourceImage.Dispose ();
					sourceImage = null;
				}
				ArrayList removeItems = new ArrayList();

				foreach(ListViewItem item in fileListView.SelectedItems)
				{
					string path = (string)item.Tag;
					try
					{

						if(System.IO.File.Exists(path))
						{
							System.IO.File.Delete(path);
						
							if(!System.IO.File.Exists(path))
							{
								removeItems.Add(item);
							}

						}
					}
					catch(Exception){}
				}
				foreach(ListViewItem item in removeItems)
				{
					fileListView.Items.Remove(item);
				}
				// While the full-screen view is open, focus is left there.
				if(fullView == null)
					fileListView.Focus();
				if(fileListView.Items.Count > 0)
					fileListView.Items[Math.Min(fileListView.Items.Count-1,selectIndex)].Selected = true;
			}
		}

		/// <summary>
		/// Acts only when exactly one item is selected. A folder is opened in the list. A file
		/// closes an open full-screen view, or else opens a new one linked back to this form.
		/// </summary>
		private void ToggleFullScreenViewer()
		{
			if(fileListView.SelectedItems.Count == 1)
			{
				string fileName = (string)fileListView.SelectedItems[0].Tag;

				if(System.IO.Directory.Exists(fileName))
				{
					folderCombo.Text = System.IO.Path.Combine(folderCombo.Text, System.IO.Path.GetFileName(fileName));
					OnNewFolder(true);
					return;
				}

				if(fullView != null)
				{
					fullView.Close();
					return;
				}

				fullView = new FullScreenViewer();
				fullView.mainForm = this;

				fullView.Show();

				// Shows whatever the last timer-driven load put in sourceImage, which may be null.
				fullView.Image = sourceImage;
			}
		}

		private void fileListView_DoubleClick(object sender, System.EventArgs e)
		{
			ToggleFullScreenViewer();
		}

		private void deleteItem_Click(object sender, System.EventArgs e)
		{
			OnDeleteSelected();
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		public void FocusFromViewer()
		{
			fileListView.Focus();
		}

		/// <summary>
		/// Selects the item after the first selected one, clearing the rest, and loads it at once
		/// instead of waiting for the timer. At the last item nothing changes; with no selection
		/// the first item is picked.
		/// </summary>
		private void OnNextImage()
		{
			if(fileListView.SelectedIndices.Count > 0)
			{
				int nextIndex = fileListView.SelectedIndices[0] + 1;

				if(nextIndex < fileListView.Items.Count)
				{
					foreach(ListViewItem item in fileListView.SelectedItems)
						item.Selected = false;
					fileListView.Items[nextIndex].Selected = true;
					fileListView.Items[nextIndex].Focused = true;
					OnSelectChanged();
				}
			}
			else if(fileListView.Items.Count > 0)
			{
				fileListView.Items[0].Selected = true;
				fileListView.Items[0].Focused = true;
				OnSelectChanged();
			}
		}
		/// <summary>
		/// Mirror of OnNextImage: stops at index 0, and with no selection starts from the last
		/// item.
		/// </summary>
		private void OnPrevImage()
		{
			if(fileListView.SelectedIndices.Count > 0)
			{
				int prevIndex = fileListView.SelectedIndices[0] - 1;

				if(prevIndex >= 0)
				{
					foreach(ListViewItem item in fileListView.SelectedItems)
						item.Selected = false;
					fileListView.Items[prevIndex].Selected = true;
					fileListView.Items[prevIndex].Focused = true;
					OnSelectChanged();
				}
			}
			else if(fileListView.Items.Count > 0)
			{
				fileListView.Items[fileListView.Items.Count-1].Selected = true;
				fileListView.Items[fileListView.Items.Count-1].Focused = true;
				OnSelectChanged();
			}
		}

		/// <summary>
		/// Enter and Escape close the full-screen view if it is open; Up and PageUp step back;
		/// Down, PageDown and Space step forward; Delete deletes.
		/// </summary>
		public void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Enter:
				case Keys.Escape:
					if(fullView != null)
					{
						fullView.Close ();
					}
					break;
				case Keys.Up:
				case Keys.PageUp:
					OnPrevImage ();
					break;
				case Keys.Down:
				case Keys.PageDown:
				case Keys.Space:
					OnNextImage ();
					break;
				case Keys.Delete:
					OnDeleteSelected ();
					break;
			}
		}

		public void FullViewClosed()
		{
			// fullView is cleared first so OnSelectChanged draws into the preview again.
			fullView = null;
			OnSelectChanged();
		}

		private void selectTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping here makes each Start yield exactly one load.
			selectTimer.Stop ();
			OnSelectChanged();
		}

		/// <summary>
		/// Moves each selected item into the dialog's folder under the same name. Items whose move
		/// throws stay listed; the rest are removed.
		/// </summary>
		private void moveItem_Click(object sender, System.EventArgs e)
		{
			MoveForm form = new MoveForm ();

			if(form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				ArrayList removeItems = new ArrayList ();
				foreach(ListViewItem item in fileListView.SelectedItems)
				{
					try
					{
						string oldPath = (string)item.Tag;
						string newPath =System.IO.Path.Combine(form.SelectedPath,System.IO.Path.GetFileName(oldPath));
						System.IO.File.Move(oldPath,newPath);
						removeItems.Add(item);
					}
					catch(Exception)
					{

					}
				}
				foreach(ListViewItem item in removeItems)
				{
					fileListView.Items.Remove(item);
				}
			}
		}

		private void folderWatcher_Created(object sender, System.IO.FileSystemEventArgs e)
		{
			// Uses the same parentheses rule as OnNewFolder, but the new item is appended at the
			// end rather than sorted in.
			ListViewItem item = new ListViewItem(System.IO.Directory.Exists(e.FullPath) ? "(" + System.IO.Path.GetFileName(e.FullPath) + ")" : System.IO.Path.GetFileName(e.FullPath));
				item.Tag = e.FullPath;
			fileListView.Items.Add(item);
		}

		private void folderWatcher_Deleted(object sender, System.IO.FileSystemEventArgs e)
		{
			// Only the first item whose Tag matches the full path is removed.
			foreach(ListViewItem item in fileListView.Items)
			{
				if((string)item.Tag == e.FullPath)
				{
					fileListView.Items.Remove(item);
					break;
				}
			}
		}

		private void folderWatcher_Renamed(object sender, System.IO.RenamedEventArgs e)
		{
			// The item keeps its place; Tag and text are replaced, with the text as the bare name.
			foreach(ListViewItem item in fileListView.Items)
			{
				if((string)item.Tag == e.OldFullPath)
				{
					item.Tag = e.FullPath;
					item.Text = System.IO.Path.GetFileName(e.FullPath);
					break;
				}
			}
		}
	}
}
