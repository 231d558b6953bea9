/*
 * Picks a file adapter by extension and builds the filters for the file dialogs. The static
 * constructor fills a registry of adapters once. OpenFile and SaveFile take the first adapter
 * whose extension matches and delegate to it, showing any exception in a message box instead of
 * throwing it. The dialog helpers list the extensions of the adapters that fit the requested
 * capabilities and build the filter strings in that same order. SaveDialog relies on that order to
 * turn the chosen filter back into an extension.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using melteNor.IO;
using melteNor.HE2.IO;
using melteNor.HE2.Data;

namespace melteNor.HE2.IO
{
    /// <summary>
    /// Flags for what a format can hold; All sets both bits.
    /// </summary>
    [Flags]
    public enum AdapterCaps { Curves = 1, Pages = 2, All = Curves | Pages}
    
    public static class IOManager
    {
        /// <summary>
        /// Registration order sets the order of the dialog filter entries and, if an extension
        /// repeats, which adapter FindAdapter returns.
        /// </summary>
        static IOManager()
        {
            _adapters = new List<FileAdapter>();
            _adapters.Add(new HlxAdapter());
            _adapters.Add(new HleAdapter());
            _adapters.Add(new TxtAdapter());
            _adapters.Add(new CsvAdapter());
            _adapters.Add(new LasAdapter());
        }

        #region Простые методы

        public static Document OpenFile(string path)
        {
            try
            {
                // GetExtension keeps the leading dot, matching adapter extensions such as .hlx.
                string ext = Path.GetExtension(path).ToLower();
                FileAdapter adp = FindAdapter(ext);
                // An unknown extension returns null with no message, and a failure inside the
                // adapter also ends in null after a message box; callers see null in both cases.
                if (adp == null) return null;
                return adp.OpenFile(path);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return null;
            }
        }

        public static bool SaveFile(string path, Document doc)
        {
            try
            {
                string ext = Path.GetExtension(path).ToLower();
                FileAdapter adp = FindAdapter(ext);
                // Unlike OpenFile, an unknown extension is raised here, so it reaches the message
                // box and the method returns false.
                if (adp == null) throw new Exception("Данный тип файла не поддерживается");

                adp.SaveFile(path, doc);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
        #endregion

        #region Работа с диалогами
        public static string SaveDialog(AdapterCaps caps, string folder, string defaultfilename)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            string[] ext = GetExtensions(caps);
            dlg.Filter = GetSaveFilter(ext);
            dlg.FileName = Path.GetFileNameWithoutExtension(defaultfilename);
            dlg.InitialDirectory = folder;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string result = dlg.FileName;
                // FilterIndex is 1-based and the save filter has one entry per extension in ext's
                // order, so subtracting one picks the chosen extension. ChangeExtension then
                // applies it even if the user typed a different one.
                int extIndex = dlg.FilterIndex - 1;
                result = Path.ChangeExtension(result, ext[extIndex]);
                return result;
            }
            return null;
        }

        public static string OpenFileDialog(AdapterCaps caps, string folder)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            string[] ext = GetExtensions(caps);
            dlg.Filter = GetOpenFilter(ext);
            dlg.InitialDirectory = folder;
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.FileName;

            return null;
        }

        public static string[] GetExtensions(AdapterCaps caps)
        {
            List<string> ext = new List<string>();
            foreach (FileAdapter fa in _adapters)
            {
                // Keeps an adapter only when its caps are a subset of the requested ones. Example:
                // caps Curves keeps the text adapters, whose caps are Curves, but drops Hlx and
                // Hle, because All | Curves is All, not Curves.
                if ((fa.Caps | caps) == caps) ext.Add(fa.Extension);
            }
            return ext.ToArray();
        }

        private static string GetOpenFilter(string[] ext)
        {
            // The open filter starts with one entry covering every listed extension, then one
            // entry per format, then all files. For {.txt, .csv} the first pattern is *.txt;*.csv.
            StringBuilder ret = new StringBuilder("Все форматы|");
            int i = 0;
            foreach (string s in ext)
            {
                if (i > 0) ret.Append(";");
                ret.AppendFormat("*{0}", s);
                i++;
            }
            ret.Append("|");
            ret.Append(GetSaveFilter(ext));
            ret.Append("|Все файлы|*.*");
            return ret.ToString();
        }

        private static string GetSaveFilter(string[] ext)
        {
            StringBuilder ret = new StringBuilder();
            int i = 0;
            FileAdapter adapter;
            foreach (string s in ext)
            {
                adapter = FindAdapter(s);
                if (i > 0) ret.Append("|");
                // Each entry shows the description with the upper-cased extension and filters by
                // that same upper-cased pattern. FindAdapter finds a match here because ext always
                // comes from GetExtensions over the registered adapters.
                ret.AppendFormat("{0} ({1})|*{1}", adapter.Description, s.ToUpper());
                i++;
            }
            return ret.ToString();
        }

        #endregion

        private static FileAdapter FindAdapter(string ext)
        {
            foreach (FileAdapter fa in _adapters)
            {
                // Both sides are lower-cased, so the case of the extension does not matter.
                if (fa.Extension.ToLower() == ext.ToLower()) return fa;
            }
            return null;
        }

        private static List<FileAdapter> _adapters;

    }
}
