/*
 * Reads every .txt file in the Dictionary folder beside this assembly as one dictionary, where
 * each line is a headword, a tab and its translation. It then looks up the current search string
 * in the chosen dictionary using the chosen match mode, and shows the matching lines in a form
 * that is created once and reused. The current dictionary index, match mode index, search string
 * and search history are shared by the ribbon and toolbar callers, which read them back through
 * the getters. InitializeLookupDictionary must run before any method that indexes the dictionary
 * lists, and LoadDicStatus must run after it because it looks the saved dictionary up by name.
 * State is kept under a registry key of the caller's choosing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace AddinCommonLibrary
{
    public class CommonLibrary
    {
        /// <summary>
        /// Ids and names are paired by position, and that position is currentSrch, which Matches
        /// reads as 0 for prefix, 1 for suffix and anything else for exact.
        /// </summary>
        private static readonly string[] SrchIds = { "LVDicSrch_00", "LVDicSrch_01", "LVDicSrch_02" };
        private static readonly string[] SrchNames = { "前方一致", "後方一致", "完全一致" };

        /// <summary>
        /// CodeBase is a file URI, and LocalPath turns it into a path, so dictionaries and help
        /// pages are looked up next to the loaded assembly.
        /// </summary>
        private readonly string libraryFolder = Path.GetDirectoryName(new Uri(typeof(CommonLibrary).Assembly.CodeBase).LocalPath);
        private List<string> dicIds = new List<string>();
        private List<string> dicNames = new List<string>();
        /// <summary>
        /// Holds every line of one file, at the same index as its entry in dicIds and dicNames.
        /// </summary>
        private List<string[]> dicLines = new List<string[]>();
        private int currentDic;
        private int currentSrch;
        private string searchSTR = "";
        /// <summary>
        /// Newest first and without duplicates; nothing here limits its length.
        /// </summary>
        private List<string> searchSTRItems = new List<string>();
        /// <summary>
        /// Stays null until the first ShowViewer.
        /// </summary>
        private Form viewer;

        //Dictionary\*.txt：1行「見出し語<TAB>訳」
        public Boolean InitializeLookupDictionary()
        {
            // Ordinal sorting fixes the file order, so the numbered ids stay tied to the same
            // files between runs; for example, the second file in that order always gets
            // LVDictionary_01.
            foreach (string file in Directory.GetFiles(Path.Combine(libraryFolder, "Dictionary"), "*.txt").OrderBy(f => f, StringComparer.Ordinal))
            {
                dicIds.Add("LVDictionary_" + dicIds.Count.ToString("d2"));
                dicNames.Add(Path.GetFileNameWithoutExtension(file));
                dicLines.Add(File.ReadAllLines(file));
            }
            // False when the folder has no .txt files; the lists then stay empty, and
            // GetCurrentLookupDictionaryName or ShowViewer would throw.
            return dicNames.Count > 0;
        }

        public List<string> GetLookupDictionaryNames()
        {
            return dicNames;
        }

        public string GetCurrentLookupDictionaryName()
        {
            return dicNames[currentDic];
        }

        public string GetCurrentLookupName()
        {
            return SrchNames[currentSrch];
        }

        public void SetCurrentDicName_ToolBar(string id)
        {
            // An unknown id is ignored and the current dictionary stays as it is.
            if (dicIds.Contains(id)) currentDic = dicIds.IndexOf(id);
        }

        public void SetCurrentDicSrch_TooBar(string id)
        {
            if (SrchIds.Contains(id)) currentSrch = Array.IndexOf(SrchIds, id);
        }

        public bool GetLookupToggleButtonPressed(string id)
        {
            return id == SrchIds[currentSrch];
        }

        public void OnLookupToggleButtonClicked(string id)
        {
            SetCurrentDicSrch_TooBar(id);
        }

        public bool GetLookupDictionaryToggleButtonPressed(string id)
        {
            // A dictionary button counts as pressed only while the viewer is visible, so hiding
            // the viewer releases every dictionary button at once.
            return IsViewerShown() && id == dicIds[currentDic];
        }

        //押されている辞書なら非表示、それ以外はその辞書で表示
        public void OnLookupDictionaryToggleButtonClicked(string id)
        {
            // Clicking the button of the dictionary being shown hides the viewer; any other click,
            // including on the last dictionary after the viewer was hidden, switches to it and
            // shows results.
            if (GetLookupDictionaryToggleButtonPressed(id))
            {
                viewer.Hide();
                return;
            }
            SetCurrentDicName_ToolBar(id);
            ShowViewer();
        }

        //from 0：リボン（空欄ならサーチボックスの文字列）、1：ツールバー
        public void OnDictionaryLookup(string str, int from)
        {
            // An empty string from the ribbon re-runs the stored search, so with searchSTR "本",
            // OnDictionaryLookup("", 0) shows 本 again; from 1 an empty string just returns.
            if (from == 0 && str.Length == 0) str = searchSTR;
            if (str.Length == 0) return;
            searchSTR = str;
            ShowViewer();
        }

        public string GetCurrentsearchSTR()
        {
            return searchSTR;
        }

        public void searchSTR_OnChange(string str)
        {
            OnDictionaryLookup(str, 0);
            searchSTR_AddItem(str);
        }

        public void searchSTR_AddItem(string str)
        {
            if (str.Length == 0) return;
            // Remove and then Insert(0) moves a repeated word to the front: [見る, 本] plus 本 becomes
            // [本, 見る].
            searchSTRItems.Remove(str);
            searchSTRItems.Insert(0, str);
        }

        public long GetsearchSTR_ItemCount()
        {
            return searchSTRItems.Count;
        }

        public string GetsearchSTR_ItemLabel(Int32 index)
        {
            return searchSTRItems[index];
        }

        public string GetLookupDynamicMenuString()
        {
            // The callback names go into the menu XML as text, so they must match public methods
            // of the ribbon class exactly.
            return MenuString(dicIds, dicNames, "GetLookupDictionaryToggleButtonPressed", "OnLookupDictionaryToggleButtonClicked");
        }

        public string GetLookupDicDynamicMenuString()
        {
            return MenuString(SrchIds, SrchNames, "GetLookupToggleButtonPressed", "OnLookupToggleButtonClicked");
        }

        public void SaveDicStatus(string subkey)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subkey))
            {
                // The dictionary is stored by name rather than index, so it is still found if
                // files are added or reordered.
                key.SetValue("Dictionary", GetCurrentLookupDictionaryName());
                key.SetValue("Visible", IsViewerShown() ? 1 : 0);
            }
        }

        public void LoadDicStatus(string subkey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey))
            {
                if (key == null) return;
                // A missing value casts to a null string, IndexOf gives -1, and the current
                // dictionary is kept.
                int index = dicNames.IndexOf((string)key.GetValue("Dictionary"));
                if (index >= 0) currentDic = index;
                // SetValue stored an int, so the boxed value casts back to int; a missing value
                // defaults to 0 and the viewer stays hidden.
                if ((int)key.GetValue("Visible", 0) == 1) ShowViewer();
            }
        }

        public Boolean LaunchHtmlHelp(string file)
        {
            string path = Path.Combine(libraryFolder, file);
            if (!File.Exists(path)) return false;
            Help.ShowHelp(null, path);
            return true;
        }

        private static string MenuString(IList<string> ids, IList<string> labels, string getPressed, string onAction)
        {
            XNamespace ns = "http://schemas.microsoft.com/office/2009/07/customui";
            // The lambda's index pairs each id with the label at the same position, so labels must
            // be at least as long as ids.
            return new XElement(ns + "menu", ids.Select((id, i) => new XElement(ns + "toggleButton",
                new XAttribute("id", id), new XAttribute("label", labels[i]),
                new XAttribute("getPressed", getPressed), new XAttribute("onAction", onAction)))).ToString();
        }

        private bool IsViewerShown()
        {
            return viewer != null && viewer.Visible;
        }

        private void ShowViewer()
        {
            if (viewer == null)
            {
                viewer = new Form();
                viewer.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill });
                // Closing is cancelled and turned into Hide, so the single form survives to be
                // shown again and IsViewerShown sees it as hidden.
                viewer.FormClosing += (sender, e) => { e.Cancel = true; viewer.Hide(); };
            }
            // The headword is the text before the first tab, or the whole line if it has none.
            // With an empty search string, prefix and suffix mode list every line.
            string[] found = dicLines[currentDic].Where(line => Matches(line.Split('\t')[0])).ToArray();
            viewer.Text = GetCurrentLookupDictionaryName();
            // Matches are joined with CRLF so the multiline TextBox shows one entry per line.
            viewer.Controls[0].Text = found.Length > 0 ? string.Join("\r\n", found) : "「" + searchSTR + "」は見つかりません";
            viewer.Show();
        }

        private bool Matches(string headword)
        {
            // Ordinal and case-sensitive. For "book", mode 0 also finds "bookcase", mode 1 also
            // finds "notebook", and mode 2 finds only "book".
            return currentSrch == 0 ? headword.StartsWith(searchSTR, StringComparison.Ordinal)
                : currentSrch == 1 ? headword.EndsWith(searchSTR, StringComparison.Ordinal) : headword == searchSTR;
        }
    }
}
