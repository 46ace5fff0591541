// Stand-in for Windows Office's office.dll (ribbon, CommandBar). Execute() acts as the user: it raises Click or Change.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }
    public interface IRibbonControl { string Id { get; } }
    public interface IRibbonUI { void Invalidate(); }
    public enum MsoControlType { msoControlButton, msoControlDropdown, msoControlComboBox }
    public enum MsoBarPosition { msoBarTop }
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
    public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);

    public class CommandBars : List<CommandBar>
    {
        /// <summary>
        /// The name, position and flags are ignored here and every bar is simply appended, whereas
        /// Office creates a named bar at the given position.
        /// </summary>
        public CommandBar Add(string Name, MsoBarPosition Position, bool MenuBar, bool Temporary)
        {
            Add(new CommandBar());
            return this[Count - 1];
        }
    }

    public class CommandBar
    {
        public CommandBarControls Controls = new CommandBarControls();
        public bool Visible;
    }

    /// <summary>
    /// Indexing here starts at 0, as List does, while Office command bar collections start at 1;
    /// the host subtracts one for this.
    /// </summary>
    public class CommandBarControls : List<CommandBarControl>
    {
        public CommandBarControl Add(MsoControlType Type)
        {
            Add(Type == MsoControlType.msoControlButton ? (CommandBarControl)new CommandBarButton() : new CommandBarComboBox());
            this[Count - 1].Type = Type;
            return this[Count - 1];
        }
    }

    public abstract class CommandBarControl
    {
        public MsoControlType Type;
        public string Caption;
        public abstract void Execute();
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public override void Execute()
        {
            bool cancel = false;
            Click(this, ref cancel);
        }
    }

    public class CommandBarComboBox : CommandBarControl
    {
        public List<string> Items = new List<string>();
        public string Text = "";
        public event _CommandBarComboBoxEvents_ChangeEventHandler Change;

        public int ListIndex
        {
            get { return Items.IndexOf(Text) + 1; }
            set { if (value > 0) Text = Items[value - 1]; }
        }

        public void AddItem(string Text) { Items.Add(Text); }
        public void RemoveItem(int Index) { Items.RemoveAt(Index - 1); }
        public override void Execute() { Change(this); }
    }
}
