/*
 * These xUnit tests drive the add-in through Host's text commands and check the text that "show"
 * prints. The constructor deletes the saved registry state before building a fresh host, and
 * Dispose removes every open form, so neither saved settings nor a leftover viewer carry over
 * between tests. The assertions expect two dictionaries, 和英辞典 and 英和辞典, holding the entries they
 * name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AddinCommonLibrary;
using CalveZa;
using Microsoft.Win32;
using OutlookHost;
using Xunit;

public class AddInTests : IDisposable
{
    private Host host;

    public AddInTests()
    {
        // Passing false means the call does not throw when no state was saved.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\CalveZa", false);
        host = new Host();
    }

    public void Dispose()
    {
        // The forms are copied first because disposing them changes OpenForms during the loop.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
    }

    private string Show(params string[] lines)
    {
        foreach (string line in lines) host.Do(line);
        return host.Do("show");
    }

    [Fact]
    public void StartNamesOnlyRibbonCallbacksWithOfficeParametersAndBuildsToolbar()
    {
        // The root element is included so its onLoad and loadImage callbacks are checked too.
        foreach (XElement element in host.Controls().Concat(new[] { host.CustomUI }))
        {
            foreach (XAttribute callback in element.Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get") || a.Name == "loadImage"))
            {
                string name = callback.Name.LocalName;
                // onChange adds the text, getItemLabel adds the index, and onAction on a toggle
                // button adds the pressed state.
                string office = name == "onLoad" ? "IRibbonUI" : name == "loadImage" ? "String" : "IRibbonControl" + (name == "onChange" ? " String"
                    : name == "getItemLabel" ? " Int32" : name == "onAction" && element.Name.LocalName == "toggleButton" ? " Boolean" : "");
                Assert.Equal(office, string.Join(" ", typeof(OutlookRibbon).GetMethod(callback.Value).GetParameters().Select(p => p.ParameterType.Name)));
            }
        }
        Assert.Contains("toolbar 3: [和英辞典] 和英辞典 英和辞典\ntoolbar 4: [前方一致] 前方一致 後方一致 完全一致", Show());
    }

    [Fact]
    public void RibbonButtonLooksUpMailSelectionElseSearchBoxText()
    {
        Assert.Contains("本棚", Show("mail 本", "ribbon DictionaryViewer"));
        // With exact mode set and no selection, the button falls back to the search box's word 本,
        // which no longer matches 本棚.
        Assert.DoesNotContain("本棚", Show("ribbon LVDicSrch_02", "nomail", "ribbon DictionaryViewer"));
        Assert.Contains("本棚", Show("ribbon LVDicSrch_00", "mail \r", "ribbon DictionaryViewer"));
    }

    [Fact]
    public void RibbonSearchBoxLooksUpAndListsNewestFirst()
    {
        // The repeated 本 moves to the front, giving the list 本 見る with 本 as the current text.
        Assert.Contains("[本] 本 見る\n", Show("ribbon searchSTR 本", "ribbon searchSTR 見る", "ribbon searchSTR 本"));
        Assert.Contains(":\n本\tbook\r\n本棚\tbookcase\n", Show());
    }

    [Fact]
    public void DictionaryMenuShowsSwitchesAndHidesViewer()
    {
        Assert.Contains("Menu: 英和辞典\nribbon LVDictionary_00: 和英辞典\nribbon LVDictionary_01*:", Show("ribbon LVDictionary_01"));
        Assert.Contains("viewer 和英辞典:", Show("ribbon LVDictionary_00"));
        // Pressing the dictionary being shown a second time hides the viewer.
        Assert.DoesNotContain("viewer", Show("ribbon LVDictionary_00"));
    }

    [Fact]
    public void SearchModesGiveTheirOwnEntries()
    {
        Assert.Contains(":\nbook\t本\r\nbookcase\t本棚\n", Show("ribbon LVDictionary_01", "ribbon searchSTR book"));
        Assert.Contains(":\nbook\t本\r\nnotebook\tノート\n", Show("ribbon LVDicSrch_01", "ribbon searchSTR book"));
        // Exact mode leaves only "book"; the lines above find "bookcase" by prefix and "notebook"
        // by suffix.
        Assert.Contains(":\nbook\t本\n", Show("ribbon LVDicSrch_02", "ribbon searchSTR book"));
        Assert.Contains("LookupMenu: 完全一致", Show());
        Assert.Contains("「books」は見つかりません", Show("ribbon searchSTR books"));
    }

    [Fact]
    public void ToolbarSearchBoxKeepsThreeMostRecentWords()
    {
        // Of six entries, the toolbar list keeps the last three distinct words in oldest-first
        // order: 見る 本棚 本.
        string shown = Show("toolbar 1 本", "toolbar 1 見る", "toolbar 1 辞書", "toolbar 1 見る", "toolbar 1 本棚", "toolbar 1 本");
        Assert.Contains("toolbar 1: [本] 見る 本棚 本\n", shown);
        Assert.Contains(":\n本\tbook\r\n本棚\tbookcase\n", shown);
    }

    [Fact]
    public void ToolbarButtonLooksUpSelectionElseTypedText()
    {
        Assert.Contains("\n見る\tlook\n", Show("toolbar 1 本", "mail 見る", "toolbar 2"));
        // "toolbar 4 3" picks exact mode, so the typed 本 no longer brings up 本棚.
        Assert.Contains("\n本\tbook\n", Show("toolbar 4 3", "nomail", "toolbar 2"));
    }

    [Fact]
    public void ToolbarDropdownsSetDictionaryAndMode()
    {
        Assert.Contains("viewer 英和辞典:\nbook\t本\r\nnotebook\tノート\n", Show("toolbar 3 2", "toolbar 4 2", "toolbar 1 book"));
    }

    [Fact]
    public void HelpOpensShippedPageOnly()
    {
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "true");
        Assert.True(host.AddIn.LaunchHtmlHelp());
        Assert.False(new CommonLibrary().LaunchHtmlHelp("Missing.html"));
    }

    [Fact]
    public void ShutdownSavesDictionaryAndViewerForNextStart()
    {
        host.Do("ribbon LVDictionary_01");
        host.AddIn.Unload();
        // Closing the first run's viewer means any viewer shown afterwards comes only from the
        // saved state.
        Dispose();
        host = new Host();
        Assert.Contains("viewer 英和辞典:", Show());
        host.Do("ribbon LVDictionary_01");
        host.AddIn.Unload();
        // The second press hid the viewer, so Visible was saved as 0 and the next start shows no
        // viewer.
        host = new Host();
        Assert.DoesNotContain("viewer", Show());
    }

    [Fact]
    public void GetImagesGivesNullForOtherNames()
    {
        Assert.Null(host.AddIn.getImages("Other"));
    }
}
