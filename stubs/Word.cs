// Stand-in for Windows Word's Microsoft.Office.Interop.Word: the mail editor's selection.
namespace Microsoft.Office.Interop.Word
{
    public class Document { public Application Application = new Application(); }
    public class Application { public Selection Selection = new Selection(); }
    public class Selection { public string Text; }
}
