/*
 * Builds the add-in's Outlook UI: a ribbon object and a toolbar whose combo boxes, dropdowns and
 * buttons pass their events to a CommonLibrary instance, AddinLib, which holds the dictionary
 * state. CreateRibbonExtensibilityObject creates AddinLib and the ribbon. The Startup handler
 * registered in InternalStartup then builds the toolbar, filling it from AddinLib's dictionary
 * names and current choices. A lookup uses the text selected in the single selected mail when
 * there is any; otherwise the toolbar uses its search box. Most public methods hand their work
 * straight to AddinLib, and Shutdown saves the dictionary display state under the registry subkey.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using System.Windows.Forms;
using AddinCommonLibrary; 

namespace CalveZa
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Holds three search-mode labels whose order sets the toolbar dropdown's positions; a
        /// position's zero-based index becomes the numeric suffix of the key sent to AddinLib.
        /// </summary>
        private static readonly string[] DicSrch;
        private static readonly string fLookupDictionaryKeyBase;
        /// <summary>
        /// This one subkey is used both by LoadDicStatus in LoadSettings and by SaveDicStatus at
        /// shutdown.
        /// </summary>
        private const string fRegistrySubkey = @"Software\CalveZa\Outlook";
        private const string fHtmlHelpFile = "Help.html";
        private CommonLibrary AddinLib;
        private OutlookRibbon ribbon;

        private CommandBarComboBox LV_searchSTR;
        private CommandBarButton LV_DictionaryViewer;
        private CommandBarComboBox RALLERIX_SelectDic;
        private CommandBarComboBox RALLERIX_SelectSearch;
        private CommandBarButton LV_Help;
        /// <summary>
        /// Keeps the same entries, in the same order, as the LV_searchSTR combo; combo items are
        /// 1-based, so list index i is combo item i + 1.
        /// </summary>
        private List<string> searchSTRList = new List<string>();

        static ThisAddIn()
        {
            DicSrch = new string[] { "前方一致", "後方一致", "完全一致" };
            fLookupDictionaryKeyBase = "LVDictionary_";
        }

        //アドインリボンオブジェクト作成
        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            // Creates AddinLib and the ribbon only once. AddToolbar uses AddinLib without creating
            // it, so the toolbar depends on this having run first.
            if (ribbon == null)
            {
                // Any exception during construction is discarded. The ribbon stays null, so null
                // is returned, and AddinLib may also be null, which ThisAddIn_Shutdown checks for.
                try
                {
                    AddinLib = new CommonLibrary();
                    ribbon = new OutlookRibbon(this);
                }
                catch (Exception)
                {
                }
            }
            return ribbon;
        }
        
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            AddToolbar();
        }

        //ツールバー作成
        private void AddToolbar()
        {
            // With no active explorer window, no toolbar is built and every toolbar field stays
            // null.
            if (IsDocumentOpen() == false) return;
            // The last two arguments make this a toolbar rather than a menu bar, and a temporary
            // one, so Office does not keep it after Outlook closes.
            CommandBar toolbar = Application.ActiveExplorer().CommandBars.Add("CalveZa", MsoBarPosition.msoBarTop, false, true);

            LV_searchSTR = (CommandBarComboBox)toolbar.Controls.Add(MsoControlType.msoControlComboBox);
            LV_searchSTR.Change += LV_searchSTR_Change;

            LV_DictionaryViewer = (CommandBarButton)toolbar.Controls.Add(MsoControlType.msoControlButton);
            LV_DictionaryViewer.Caption = "辞書引き";
            LV_DictionaryViewer.Click += LV_DictionaryViewer_Click;

            RALLERIX_SelectDic = (CommandBarComboBox)toolbar.Controls.Add(MsoControlType.msoControlDropdown);
            foreach (string name in AddinLib.GetLookupDictionaryNames()) RALLERIX_SelectDic.AddItem(name);
            // ListIndex is 1-based, so the zero-based IndexOf result is shifted by one. A current
            // name missing from the list gives -1 + 1 = 0, which selects no item.
            RALLERIX_SelectDic.ListIndex = AddinLib.GetLookupDictionaryNames().IndexOf(AddinLib.GetCurrentLookupDictionaryName()) + 1;
            RALLERIX_SelectDic.Change += RALLERIX_SelectDic_Change;

            RALLERIX_SelectSearch = (CommandBarComboBox)toolbar.Controls.Add(MsoControlType.msoControlDropdown);
            foreach (string name in DicSrch) RALLERIX_SelectSearch.AddItem(name);
            // Uses the same 1-based shift, matching the current lookup name against the DicSrch
            // labels.
            RALLERIX_SelectSearch.ListIndex = Array.IndexOf(DicSrch, AddinLib.GetCurrentLookupName()) + 1;
            RALLERIX_SelectSearch.Change += RALLERIX_SelectSearch_Change;

            LV_Help = (CommandBarButton)toolbar.Controls.Add(MsoControlType.msoControlButton);
            LV_Help.Caption = "ヘルプ";
            LV_Help.Click += LV_Help_Click;

            toolbar.Visible = true;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            //辞書表示/非表示状態保存のため、レジストリを更新
            if(AddinLib != null)AddinLib.SaveDicStatus(fRegistrySubkey);

        }

        public stdole.IPictureDisp getImages(string resourceName)
        {
            // Only these two resource names map to images; any other name returns null.
            if(resourceName == "DictionaryViewer")return ConvertImage.Convert(CalveZa.Properties.Resources.RALLERIX);
            if(resourceName == "AddinHelp")return ConvertImage.Convert(CalveZa.Properties.Resources.AddinHelp);
            return null;
        }

        void RALLERIX_SelectSearch_Change(Microsoft.Office.Core.CommandBarComboBox Ctrl)
        {
            // Example: picking the second label gives ListIndex 2, so the index is 1 and the key
            // is LVDicSrch_01.
            int iIndex = RALLERIX_SelectSearch.ListIndex-1;
            AddinLib.SetCurrentDicSrch_TooBar("LVDicSrch_"+iIndex.ToString("d2"));
        }

       void RALLERIX_SelectDic_Change(Microsoft.Office.Core.CommandBarComboBox Ctrl)
       {
             // Uses the same scheme with the dictionary prefix: ListIndex 1 gives index 0 and the
             // key LVDictionary_00.
             int iIndex = RALLERIX_SelectDic.ListIndex-1;
            AddinLib.SetCurrentDicName_ToolBar(fLookupDictionaryKeyBase + iIndex.ToString("d2"));
       }

        void LV_Help_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            LaunchHtmlHelp();
        }

       void LV_DictionaryViewer_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
       {
           try
           {
               // Text selected in the selected mail's body takes precedence over the search box
               // text. A selection holding only a carriage return counts as empty, so the box text
               // is used.
               string strsearchSTR = LV_searchSTR.Text;
               string str = GetSelectedText();
               if (str == "\r") str = "";
               if (str.Length > 0) strsearchSTR = str;
               AddinLib.OnDictionaryLookup(strsearchSTR, 1);

               AddinLib.searchSTR_AddItem(strsearchSTR);

           }
           catch (System.Exception ex)
           {
               // Any failure during the lookup is shown to the user as the full exception text and
               // is not rethrown.
               System.Windows.Forms.MessageBox.Show(ex.ToString());
           }
      }

        void LV_searchSTR_Change(Microsoft.Office.Core.CommandBarComboBox Ctrl)
        {
            String strsearchSTR = LV_searchSTR.Text;

            //辞書表示
            AddinLib.OnDictionaryLookup(strsearchSTR, 1);

            //サーチ文字列リスト最新状態にする
            if (!searchSTRList.Contains(strsearchSTR))
            {
                // searchSTRList holds at most three entries. When it is full, the oldest is dropped
                // from both: [a,b,c] plus d becomes [b,c,d].
                if (searchSTRList.Count < 1)
                {
                    searchSTRList.Add(strsearchSTR);
                    LV_searchSTR.AddItem(strsearchSTR);
                }
                else
                {
                    if (searchSTRList.Count == 3)
                    {
                        searchSTRList.RemoveAt(0);
                        LV_searchSTR.RemoveItem(1);
                    }
                    searchSTRList.Add(strsearchSTR);
                    LV_searchSTR.AddItem(strsearchSTR);
                }
            }
            else
            {    
                // An entry that is already present moves to the end. It is removed from the combo
                // at its list index + 1 before the list changes, then appended to both. Example:
                // [a,b,c] with b entered becomes [a,c,b].
                LV_searchSTR.RemoveItem(searchSTRList.IndexOf(strsearchSTR) + 1);
                searchSTRList.Remove(strsearchSTR);
                searchSTRList.Add(strsearchSTR);
                LV_searchSTR.AddItem(strsearchSTR);
            }
            // Sets ListIndex to 0 after every change, leaving no list item selected.
            LV_searchSTR.ListIndex = 0 ;
        }

        private Boolean IsDocumentOpen()
        {
            if (Application.ActiveExplorer() == null) return false;
            return true;
        }

        private Boolean IsTranslateItem(Microsoft.Office.Interop.Outlook.OlObjectClass type)
        {
            if (type != Microsoft.Office.Interop.Outlook.OlObjectClass.olMail) return false;
            return true;
        }

       private String GetSelectedText()
       {
            if (IsDocumentOpen() == false)
            {
               return "";
            }

            Microsoft.Office.Interop.Outlook.Selection sel = Application.ActiveExplorer().Selection;

            // Text is read only when exactly one item is selected and that item is a mail item;
            // any other selection yields an empty string.
            if ((sel.Count > 1) || (sel.Count == 0))
            {
                return "";
            }

            //選択したアイテムがメール文書かをチェック
            if (IsTranslateItem((Microsoft.Office.Interop.Outlook.OlObjectClass)sel[1].Class) == false)
            {
                return "";
            }

            Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)sel[1];
            // The mail's body is edited through a Word document, so the text comes from the
            // Selection of the Word application behind that inspector's editor.
            Microsoft.Office.Interop.Outlook.Inspector insp = mailItem.GetInspector;
            Microsoft.Office.Interop.Word.Application app = ((Microsoft.Office.Interop.Word.Document)insp.WordEditor).Application;
            // A null selection text becomes an empty string, so callers can test its Length.
            if (app.Selection.Text == null)
            {
                return "";
            }
            return app.Selection.Text;
        }

       //辞書のローディング（辞書表示/非表示、辞書名）
       public Boolean LoadSettings()
       {
           AddinLib.LoadDicStatus(fRegistrySubkey);
           // Returns true once LoadDicStatus has returned.
           return true;
       }


        //Dictionary初期化
        public Boolean InitializeLookupDictionary()
        {
            return AddinLib.InitializeLookupDictionary();
        }

        //サーチエリア現在ストリングをリターン
        public String RALLERIX_searchSTR_GetText()
        {
            return AddinLib.GetCurrentsearchSTR();
        }

        //サーチテキストが変更されたら呼ばれる
        public void searchSTR_OnChange(String str)
        {
            AddinLib.searchSTR_OnChange(str);
        }

        //サーチテキストボックスリストアイテム数
        public long GetsearchSTR_ItemCount()
        {
            return AddinLib.GetsearchSTR_ItemCount();
        }

        //サーチテキストボックスリストアイテムキャプションリターン
        public string GetsearchSTR_ItemLabel(Int32 index)
        {
            return AddinLib.GetsearchSTR_ItemLabel(index);
        }

        public string GetCurrentLookupName()
        {
            return AddinLib.GetCurrentLookupName();
        }

        //現在の辞書名を返却
        public string GetCurrentLookupDictionaryName()
        {
            return AddinLib.GetCurrentLookupDictionaryName();
        }

        //辞書メニュー設定
        public string GetLookupDynamicMenuString()
        {
            return AddinLib.GetLookupDynamicMenuString();
        }

        //辞書検索メニュー設定
        public string GetLookupDicDynamicMenuString()
        {
            return AddinLib.GetLookupDicDynamicMenuString();
        }

        //辞書ビューを表示するかどうか（Ribunと連動）
        public bool GetLookupDictionaryToggleButtonPressed(string id)
        {
            return AddinLib.GetLookupDictionaryToggleButtonPressed(id);
        }


        //辞書表示＆非表示メニュー
        public void OnLookupDictionaryToggleButtonClicked(string id)
        {
            AddinLib.OnLookupDictionaryToggleButtonClicked(id);
        }
        
        //サーチ方法のコンボボックス連動
        public bool GetLookupToggleButtonPressed(string id)
        {
            return AddinLib.GetLookupToggleButtonPressed(id);
        }

        //サーチ方法設定
        public void OnLookupToggleButtonClicked(string id)
        {
            AddinLib.OnLookupToggleButtonClicked(id);
        }

        public void OnDictionaryLookup()
        {
            // Unlike the toolbar button, this path does not fall back to the search box: with
            // nothing selected, an empty string is looked up and added. It also passes 0 where the
            // toolbar handlers pass 1.
            String strsearchSTR = GetSelectedText();  //選択文字列を取得する;

            if (strsearchSTR == "\r") strsearchSTR = ""; //改行コードのみの場合は空欄と判定する     
            AddinLib.OnDictionaryLookup(strsearchSTR, 0);

            AddinLib.searchSTR_AddItem(strsearchSTR);

        }
       
        //ヘルプファイル表示
        public Boolean LaunchHtmlHelp()
        {
            return AddinLib.LaunchHtmlHelp(fHtmlHelpFile);
        }

        /// <summary>
        /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture. The
        /// private constructor keeps the class from being instantiated.
        /// </summary>
        internal sealed class ConvertImage : System.Windows.Forms.AxHost
        {
            private ConvertImage()
                : base(null) { }

            public static stdole.IPictureDisp Convert(System.Drawing.Image image)
            {
                return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
            }
        }

        #region VSTO で生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InternalStartup()
        {
            // FinishInitialization in the designer part calls this, so AddToolbar runs at Startup
            // and the dictionary state is saved at Shutdown.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        #endregion
    }
}
