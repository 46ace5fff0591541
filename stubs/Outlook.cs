// Stand-in for Windows Outlook's Microsoft.Office.Interop.Outlook: one explorer window.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlObjectClass { olMail }

    public class Application
    {
        public Explorer Explorer = new Explorer();
        /// <summary>
        /// Always returns the one explorer, whereas Outlook returns null when no explorer is open.
        /// </summary>
        public Explorer ActiveExplorer() { return Explorer; }
    }

    public class Explorer
    {
        public Selection Selection = new Selection();
        public CommandBars CommandBars = new CommandBars();
    }

    public class Selection : List<MailItem>
    {
        public new MailItem this[int Index] { get { return base[Index - 1]; } }
    }

    public class MailItem
    {
        public OlObjectClass Class = OlObjectClass.olMail;
        public Inspector GetInspector = new Inspector();
    }

    public class Inspector { public object WordEditor = new Word.Document(); }
}
