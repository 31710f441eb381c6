/*
 * Keeps a most-recently-used list in the combo items and mirrors it to a registry subkey, as
 * values named "0", "1" and so on in list order. AddToMRU moves the entry to the top and rewrites
 * the whole key. LoadMRU appends values from "0" upward until the first missing index.
 */
using System;
using System.Windows.Forms;

namespace PictureViewer
{
	public class MRUComboBox : System.Windows.Forms.ComboBox
	{
		public MRUComboBox()
		{
		}

		public void AddToMRU(Microsoft.Win32.RegistryKey rootKey, string keyName, string addValue)
		{
			// A duplicate is removed before inserting, so an entry appears once and moves to the
			// top.
			if(Items.IndexOf(addValue) != -1)
				Items.Remove(addValue);
			Items.Insert(0,addValue);

			Microsoft.Win32.RegistryKey mruKey = rootKey.CreateSubKey(keyName);

			// Old values are removed first so entries past the new count cannot linger.
			string[] names = mruKey.GetValueNames();
			foreach(string name in names)
			{
				mruKey.DeleteValue(name);
			}
			for(int i = 0; i < Items.Count; i++)
			{
				mruKey.SetValue(i.ToString(),Items[i].ToString());

			}
			mruKey.Close();
		}

		public void LoadMRU(Microsoft.Win32.RegistryKey rootKey, string keyName)
		{
			Microsoft.Win32.RegistryKey mruKey = rootKey.CreateSubKey(keyName);

			int mruIndex = 0;
			// A gap stops loading: with values 0, 1 and 3, only two items load.
			while(true)
			{
				object mruValue = mruKey.GetValue(mruIndex.ToString());
				if(mruValue == null)
					break;
				Items.Add(mruValue.ToString());
				mruIndex++;
			}
			mruKey.Close();

		}
	}
}
