/*
 * Tests the tool object's open and save calls by answering their dialogs from a Windows Forms
 * timer. Answer must be called before each blocking call. Once a dialog is open, the tick records
 * that dialog's combo box items and then types a name and accepts, or closes the dialog.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalreMex;
using Xunit;

public class MeteorToolsObjectTests
{
    static readonly string[] Filters = { "Text files|*.txt", "All files|*.*" };
    string shownItems; // the combo box items of the last dialog answered

    // Answers the next dialog: types the name and clicks Open or Save, or closes it when name is null.
    Timer Answer(string name)
    {
        // The tick keeps firing every 200 ms until a form exists, and the modal dialog's message
        // loop runs it.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (form == null) return;
            // Stopping first lets each timer answer exactly one dialog.
            timer.Stop();
            var boxes = form.Controls.OfType<ComboBox>();
            shownItems = string.Join(";", boxes.SelectMany(b => b.Items.Cast<object>()));
            if (name == null) { form.Close(); return; }
            // The first combo box that accepts typing is treated as the file name box.
            boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
            form.AcceptButton.PerformClick();
        };
        timer.Start();
        return timer;
    }

    static string NewFolderWithATxt()
    {
        // A random folder name gives each test its own folder.
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllText(Path.Combine(dir, "a.txt"), "");
        return dir;
    }

    [Fact]
    public void OpenReturnsPickKeepsItOnCancelAndSkipsEmptyFolder()
    {
        string dir = NewFolderWithATxt();
        using (MeteorToolsObject tools = new MeteorToolsObject())
        {
            Answer("a.txt");
            Assert.Equal(Path.Combine(dir, "a.txt"), tools.GetFileNameWithPathToOpen(dir, Filters));
            Assert.Contains("Text files", shownItems);
            Assert.Contains("All files", shownItems);
            Answer(null);
            // Closing the dialog still returns the earlier pick.
            Assert.Equal(Path.Combine(dir, "a.txt"), tools.GetFileNameWithPathToOpen(dir, Filters));
            shownItems = null;
            // With an empty folder, no dialog should appear and shownItems stays null; disposing
            // the timer keeps it from answering a later dialog.
            using (Answer(null)) Assert.Equal("", tools.GetFileNameWithPathToOpen("", Filters));
            Assert.Null(shownItems);
        }
    }

    [Fact]
    public void SaveReturnsTypedNameInFolderOrEmptyOnCancel()
    {
        string dir = NewFolderWithATxt();
        using (MeteorToolsObject tools = new MeteorToolsObject())
        {
            Answer("b.txt");
            Assert.Equal(Path.Combine(dir, "b.txt"), tools.GetFileNameWithPathToSave(dir, Filters));
            Answer(null);
            // Cancelling a save gives an empty string.
            Assert.Equal("", tools.GetFileNameWithPathToSave(dir, Filters));
        }
    }

    [Fact]
    public void LastKnownDirectoryIsEmptyThenFolderOfPick()
    {
        string dir = NewFolderWithATxt();
        using (MeteorToolsObject tools = new MeteorToolsObject())
        {
            // Before any pick, no folder is known.
            Assert.Equal("", tools.LastKnownDirectory());
            Answer("a.txt");
            tools.GetFileNameWithPathToOpen(dir, Filters);
            Assert.Equal(dir, tools.LastKnownDirectory());
        }
    }
}
