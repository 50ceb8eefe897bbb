/*
 * Keeps recently opened file paths, newest first, as items of a menu's drop-down. They are stored
 * as values File0 to File9 under a key in HKEY_CURRENT_USER. The constructor loads the stored list
 * through AddFile, and later AddFile calls with save set write the whole list back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GameWizard.SpriteUI
{
    public class MRU
    {
        private ToolStripMenuItem menuItem;
        private List<string> fileList = new List<string>();
        private string regKeyName;
        private int size = 10;
        private string mruKeyName = "File";

        public MRU(string regKeyName, ToolStripMenuItem item)
        {
            menuItem = item;
            // Appends \MRU and then adds a leading backslash if missing, so Editor becomes
            // \Editor\MRU; a null or empty name leaves \MRU.
            this.regKeyName = regKeyName + @"\MRU";

            if (regKeyName != null && regKeyName != "" && this.regKeyName[0] != '\\')
                this.regKeyName = this.regKeyName.Insert(0, @"\");

            LoadMRUFiles();            
        }

        public void AddFile(string filename, bool save)
        {
            // Moves an existing path to the front instead of duplicating it. Since each call adds
            // exactly one entry, removing the entry at index size keeps list and menu at most size
            // long.
            fileList.Remove(filename);

            ToolStripMenuItem item = new ToolStripMenuItem(filename);
            
            fileList.Insert(0, filename);

            foreach (ToolStripMenuItem it in menuItem.DropDownItems)
            {
                if (it.Text.Equals(filename))
                {
                    menuItem.DropDownItems.Remove(it);
                    // Leaving the loop right after the removal avoids continuing to enumerate a
                    // collection that was just changed.
                    break;
                }
            }

            menuItem.DropDownItems.Insert(0, item);

            if (fileList.Count > size)
            {
                fileList.RemoveAt(size);

                // we do not want more than 10 items in the MRU
                menuItem.DropDownItems.RemoveAt(size);
            }                

            if (save)
                SaveMRUFiles();
        }

        // Saves or creates MRU settings.
        // Uses registry to store settings.

        private void SaveMRUFiles()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(SpriteUI.RegistryKeyPath + regKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            
            if (key == null)
                return;
            
            // Every slot up to size is written, with empty strings past the list's end, so entries
            // left from a longer earlier list are cleared.
            for (int i=0; i<size; i++)
            {
                if (i < fileList.Count)
                {
                    key.SetValue(mruKeyName + i, fileList[i]);
                }
                else
                {
                    key.SetValue(mruKeyName + i, "");
                }
            }
            key.Close();
        }

        // Loads MRU settings from the registry.
        // Fills the menu with filenames.

        private void LoadMRUFiles()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(SpriteUI.RegistryKeyPath + regKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            
            if (key == null)
                return;
            
            // Reads from the oldest slot down to File0 because each AddFile inserts at the front,
            // which leaves File0 on top. Passing false stops loading from writing the registry
            // back.
            for (int i=size - 1; i >= 0; i--)
            {
                string val = (string)key.GetValue(mruKeyName + i);

                if (val != null)
                    if (!val.Equals(""))
                        AddFile(val, false);
            }
            key.Close();
        }
    }
}
