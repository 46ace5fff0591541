/*
 * Implements the ribbon callbacks that Office calls by the names in the embedded
 * OutlookRibbon.xml. Each callback passes the clicked control's Id or text on to ThisAddIn, which
 * holds the state. After any callback that changes state, it calls Invalidate so the ribbon asks
 * the getters again. Ribbon_Load must come before those callbacks, because they use the stored
 * IRibbonUI.
 */
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace CalveZa
{
    /// <summary>
    /// Office reaches these callbacks through COM.
    /// </summary>
    [ComVisible(true)]
    public class OutlookRibbon : IRibbonExtensibility
    {
        private ThisAddIn addIn;
        private IRibbonUI ribbon;

        //Startupのツールバー作成より前に読込
        public OutlookRibbon(ThisAddIn addIn)
        {
            this.addIn = addIn;
            // Dictionaries are read in the constructor, so they exist before the first getter asks
            // for names.
            addIn.InitializeLookupDictionary();
            addIn.LoadSettings();
        }

        public string GetCustomUI(string ribbonID)
        {
            // A wrong resource name gives a null stream, and StreamReader then throws
            // ArgumentNullException.
            using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream("CalveZa.OutlookRibbon.xml")))
            {
                return reader.ReadToEnd();
            }
        }

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            // This stays null until Office calls it, and the Invalidate calls below depend on it.
            ribbon = ribbonUI;
        }

        public stdole.IPictureDisp LoadImage(string imageName)
        {
            return addIn.getImages(imageName);
        }

        public string RALLERIX_searchSTR_GetText(IRibbonControl control)
        {
            return addIn.RALLERIX_searchSTR_GetText();
        }

        public void searchSTR_OnChange(IRibbonControl control, string text)
        {
            addIn.searchSTR_OnChange(text);
            ribbon.Invalidate();
        }

        public int GetsearchSTR_ItemCount(IRibbonControl control)
        {
            // ThisAddIn returns a long, but Office expects an int here.
            return (int)addIn.GetsearchSTR_ItemCount();
        }

        public string GetsearchSTR_ItemLabel(IRibbonControl control, int index)
        {
            return addIn.GetsearchSTR_ItemLabel(index);
        }

        public void OnDictionaryLookup(IRibbonControl control)
        {
            addIn.OnDictionaryLookup();
            ribbon.Invalidate();
        }

        public string GetCurrentLookupDictionaryName(IRibbonControl control)
        {
            return addIn.GetCurrentLookupDictionaryName();
        }

        public string GetLookupDynamicMenuString(IRibbonControl control)
        {
            return addIn.GetLookupDynamicMenuString();
        }

        public string GetCurrentLookupName(IRibbonControl control)
        {
            return addIn.GetCurrentLookupName();
        }

        public string GetLookupDicDynamicMenuString(IRibbonControl control)
        {
            return addIn.GetLookupDicDynamicMenuString();
        }

        public bool GetLookupDictionaryToggleButtonPressed(IRibbonControl control)
        {
            return addIn.GetLookupDictionaryToggleButtonPressed(control.Id);
        }

        public void OnLookupDictionaryToggleButtonClicked(IRibbonControl control, bool pressed)
        {
            // The pressed argument is ignored, and the library decides from its own state whether
            // to hide or switch.
            addIn.OnLookupDictionaryToggleButtonClicked(control.Id);
            ribbon.Invalidate();
        }

        public bool GetLookupToggleButtonPressed(IRibbonControl control)
        {
            return addIn.GetLookupToggleButtonPressed(control.Id);
        }

        public void OnLookupToggleButtonClicked(IRibbonControl control, bool pressed)
        {
            addIn.OnLookupToggleButtonClicked(control.Id);
            ribbon.Invalidate();
        }

        public void LaunchHtmlHelp(IRibbonControl control)
        {
            addIn.LaunchHtmlHelp();
        }
    }
}
