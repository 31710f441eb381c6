using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PictureViewer.Tests
{
	/// <summary>
	/// What the tests share: a scratch folder of pictures, a MainForm opened on it, a pump for the
	/// message loop and reach into the forms' private members.
	/// </summary>
	internal static class Ui
	{
		/// <summary>
		/// A new empty folder under the system's temp folder.
		/// </summary>
		public static string NewFolder()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pv-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Writes a red PNG of the given size.
		/// </summary>
		public static string Picture(string folder, string name, int width, int height)
		{
			string path = System.IO.Path.Combine(folder, name);
			using(Bitmap bitmap = new Bitmap(width, height))
			using(Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.Red);
				bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			}
			return path;
		}

		/// <summary>
		/// Shows a MainForm that starts in folder, which Mono takes as the Pictures folder from the
		/// XDG user dirs.
		/// </summary>
		public static MainForm Open(string folder)
		{
			string config = NewFolder();
			System.IO.File.WriteAllText(System.IO.Path.Combine(config, "user-dirs.dirs"), "XDG_PICTURES_DIR=\"" + folder + "\"\n");
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			MainForm form = new MainForm();
			form.Show();
			Pump(() => false, 300);
			return form;
		}

		/// <summary>
		/// Runs the message loop until the condition holds or the time is up, and returns the condition.
		/// </summary>
		public static bool Pump(Func<bool> until, int milliseconds = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while(!until() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return until();
		}

		/// <summary>
		/// Delivers a key press to control as the message loop does: command and dialog keys
		/// first, then the control's own window procedure.
		/// </summary>
		public static void Press(Control control, Keys key)
		{
			Message message = Message.Create(control.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
			if(!control.PreProcessMessage(ref message))
				Call(control, "WndProc", message);
		}

		/// <summary>
		/// Runs step on the next form of the named type once it is the newest one shown, from
		/// inside the modal loop that shows it.
		/// </summary>
		public static void Answer(string formType, Action<Form> step)
		{
			EventHandler idle = null;
			idle = delegate
			{
				Form newest = Application.OpenForms[Application.OpenForms.Count - 1];
				if(newest.GetType().Name == formType && newest.Visible)
				{
					Application.Idle -= idle;
					step(newest);
				}
			};
			Application.Idle += idle;
		}

		/// <summary>
		/// Selects one entry alone, as a click in the list does.
		/// </summary>
		public static void Click(ListView list, int index)
		{
			list.SelectedItems.Clear();
			list.Items[index].Selected = true;
			list.Items[index].Focused = true;
		}

		public static string[] Texts(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
		}

		public static T Get<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}
	}
}
