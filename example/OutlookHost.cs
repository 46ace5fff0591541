// Stand-in for Outlook: loads the add-in and drives it from typed commands (see README).
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    /// <summary>
    /// The host passes itself both as the IRibbonUI given to onLoad and as the IRibbonControl of
    /// every callback, setting its Id to the control being called.
    /// </summary>
    public class Host : IRibbonUI, IRibbonControl
    {
        public Outlook.Application Application = new Outlook.Application();
        public CalveZa.ThisAddIn AddIn = new CalveZa.ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory());
        public IRibbonExtensibility Ribbon;
        public XElement CustomUI;
        public string Id { get; set; }

        public Host()
        {
            Ribbon = AddIn.Load(Application);
            // The XML is parsed once, so any element it names is found from this tree on every
            // later command.
            CustomUI = XElement.Parse(Ribbon.GetCustomUI("Microsoft.Outlook.Explorer"));
            // The root's onLoad attribute names the method to invoke by reflection; if the name
            // matches no public method, GetMethod gives null and the Invoke call throws.
            Ribbon.GetType().GetMethod(CustomUI.Attribute("onLoad").Value).Invoke(Ribbon, new object[] { this });
        }

        /// <summary>
        /// Nothing is cached, because every show and ribbon command calls the getters again.
        /// </summary>
        public void Invalidate() { }

        // Calls back as Office does, the host standing for the control; null where the XML names none.
        private object Call(XElement element, string callback, params object[] more)
        {
            if (element.Attribute(callback) == null) return null;
            // Id is set before the call because the ribbon callbacks read control.Id to find the
            // button.
            Id = element.Attribute("id").Value;
            // The host goes first, followed by any extra arguments, such as the text for onChange
            // or the pressed state and index for other callbacks.
            return Ribbon.GetType().GetMethod(element.Attribute(callback).Value).Invoke(Ribbon, new object[] { this }.Concat(more).ToArray());
        }

        // Each dynamic menu is followed by its content.
        public XElement[] Controls()
        {
            // Elements without getContent parse as an empty menu and add nothing, so each dynamic
            // menu is followed directly by its generated toggle buttons.
            return CustomUI.Descendants().Where(e => e.Attribute("id") != null)
                .SelectMany(e => new[] { e }.Concat(XElement.Parse((string)Call(e, "getContent") ?? "<menu/>").Elements())).ToArray();
        }

        // Returns what "show" prints, else "".
        public string Do(string line)
        {
            // Splitting into at most three parts keeps spaces in the text, so "ribbon searchSTR a
            // b" gives the text "a b".
            string[] words = line.Split(new[] { ' ' }, 3);
            string text = words.Length > 2 ? words[2] : "";
            string output = "";
            Outlook.Explorer explorer = Application.Explorer;
            if (words[0] == "mail" || words[0] == "nomail") explorer.Selection.Clear();
            if (words[0] == "mail")
            {
                // The rest of the line after "mail " becomes the editor's selected text, so "mail
                // 本" selects 本 and a bare "mail" selects an empty string.
                Outlook.MailItem mail = new Outlook.MailItem();
                ((Microsoft.Office.Interop.Word.Document)mail.GetInspector.WordEditor).Application.Selection.Text = line.Length > 5 ? line.Substring(5) : "";
                explorer.Selection.Add(mail);
            }
            if (words[0] == "ribbon")
            {
                // First throws if no control has that id, including the buttons that come from a
                // dynamic menu.
                XElement element = Controls().First(e => e.Attribute("id").Value == words[1]);
                // A toggle button receives the opposite of its current getPressed value, as it
                // would when clicked.
                if (element.Name.LocalName == "comboBox") Call(element, "onChange", text);
                else if (element.Name.LocalName == "toggleButton") Call(element, "onAction", !(bool)Call(element, "getPressed"));
                else Call(element, "onAction");
            }
            if (words[0] == "toolbar")
            {
                // Toolbar numbers in commands start at 1.
                CommandBarControl control = explorer.CommandBars[0].Controls[int.Parse(words[1]) - 1];
                // The type is checked first because a dropdown is also a CommandBarComboBox; it
                // takes a 1-based item number, while an editable box takes the text.
                if (control.Type == MsoControlType.msoControlDropdown) ((CommandBarComboBox)control).ListIndex = int.Parse(text);
                else if (control is CommandBarComboBox) ((CommandBarComboBox)control).Text = text;
                control.Execute();
            }
            if (words[0] == "show")
            {
                foreach (XElement element in Controls())
                {
                    // true.Equals is false for the null returned when a control has no getPressed,
                    // so only pressed toggles get the "*".
                    output += "ribbon " + element.Attribute("id").Value + (true.Equals(Call(element, "getPressed")) ? "*: " : ": ")
                        + (Call(element, "getLabel") ?? (string)element.Attribute("label"));
                    if (element.Attribute("getText") != null) output += " [" + Call(element, "getText") + "]";
                    // A control without getItemCount lists no items.
                    for (int i = 0; i < (int)(Call(element, "getItemCount") ?? 0); i++) output += " " + Call(element, "getItemLabel", i);
                    output += "\n";
                }
                int number = 1;
                foreach (CommandBarControl control in explorer.CommandBars[0].Controls)
                {
                    CommandBarComboBox box = control as CommandBarComboBox;
                    output += "toolbar " + number++ + ": " + (box == null ? control.Caption : "[" + box.Text + "] " + string.Join(" ", box.Items)) + "\n";
                }
                foreach (Form form in System.Windows.Forms.Application.OpenForms)
                {
                    // Only visible forms print, so a hidden viewer does not appear; Controls[0] is
                    // the viewer's text box.
                    if (form.Visible) output += "viewer " + form.Text + ":\n" + form.Controls[0].Text + "\n";
                }
            }
            // Handles queued window messages before the next command.
            System.Windows.Forms.Application.DoEvents();
            return output;
        }

        public static void Main()
        {
            Host host = new Host();
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit") Console.Write(host.Do(line));
            // Raises Shutdown after "quit" or at the end of input, so the add-in can run its
            // shutdown work.
            host.AddIn.Unload();
        }
    }
}
