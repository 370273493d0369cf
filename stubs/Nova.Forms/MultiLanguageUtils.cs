// Stand-in for the maker's language library (Nova.Resource.Language.MultiLanguageUtils). A
// language file is a .resources file of strings: "<section>.<key>" entries are read as a section,
// "<form name>.<control name>" entries (and "<form name>" for the title) name a form's controls;
// a tool-strip item's tool tip that repeats its text is translated with it.
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Nova.Resource.Language
{
    public static class MultiLanguageUtils
    {
        private static Hashtable ReadAll(string fileName)
        {
            var all = new Hashtable();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return null;
            using (var reader = new ResourceReader(fileName))
            {
                foreach (DictionaryEntry entry in reader)
                    all[(string)entry.Key] = entry.Value as string;
            }
            return all;
        }

        /// <summary>
        /// The entries of one section ("section" + separator + key), keyed without the prefix;
        /// false when the file is missing.
        /// </summary>
        public static bool ReadLanguageResource(string fileName, string section, out Hashtable table, string separator = ".")
        {
            table = new Hashtable();
            Hashtable all;
            try
            {
                all = ReadAll(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            if (all == null)
                return false;
            string prefix = section + separator;
            foreach (DictionaryEntry entry in all)
            {
                string key = (string)entry.Key;
                if (key.StartsWith(prefix, StringComparison.Ordinal))
                    table[key.Substring(prefix.Length)] = entry.Value;
            }
            return true;
        }

        /// <summary>
        /// Replaces the table with the section's entries (empty when the file is missing), so a
        /// table kept across a language switch holds only the last language read.
        /// </summary>
        public static bool ReadLanguageResource(string fileName, string section, ref Hashtable table)
        {
            return ReadLanguageResource(fileName, section, out table);
        }

        /// <summary>Sets the texts of a form (or user control), its controls and menu items from the file.</summary>
        public static bool UpdateLanguage(string fileName, System.Windows.Forms.Control form)
        {
            Hashtable all;
            try
            {
                all = ReadAll(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            if (all == null || form == null)
                return false;
            string name = form.Name;
            if (all.ContainsKey(name))
                form.Text = (string)all[name];
            Update(all, name, form.Controls);
            return true;
        }

        private static void Update(Hashtable all, string formName, System.Windows.Forms.Control.ControlCollection controls)
        {
            foreach (System.Windows.Forms.Control control in controls)
            {
                string key = formName + "." + control.Name;
                if (all.ContainsKey(key))
                    control.Text = (string)all[key];
                var strip = control as ToolStrip;
                if (strip != null)
                    Update(all, formName, strip.Items);
                Update(all, formName, control.Controls);
            }
        }

        private static void Update(Hashtable all, string formName, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                string key = formName + "." + item.Name;
                if (all.ContainsKey(key))
                {
                    // a tool tip that repeats the item's text follows it
                    if (item.ToolTipText == item.Text)
                        item.ToolTipText = (string)all[key];
                    item.Text = (string)all[key];
                }
                var menu = item as ToolStripDropDownItem;
                if (menu != null)
                    Update(all, formName, menu.DropDownItems);
            }
        }
    }
}
