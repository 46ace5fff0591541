/*
 * Gives typed access to the ribbons of one Outlook window. Indexing by an Inspector or an Explorer
 * asks the base class for that window's ThisRibbonCollection.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Outlook;

namespace CalveZa
{
    /// <summary>
    /// ThisRibbonCollection クラスは、他のアドインでリボンが作成された場合に、
    /// すべてのリボンへのアクセスを提供します。
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get { return this.GetRibbonContextCollection<ThisRibbonCollection>(inspector); }
        }
        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get { return this.GetRibbonContextCollection<ThisRibbonCollection>(explorer); }
        }
    }
}
