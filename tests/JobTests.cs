/*
 * Drives the setup window the way a user would: each test opens a SetupForm with Ui.ShowSetup,
 * sets controls by name and presses buttons. Every window that opens meanwhile is handed, in
 * order, to the handlers given to Ui.WithDialogs. Scheme files (.kts) live in the program folder
 * and are deleted in finally blocks, so one test's scheme never shows up in another test's list.
 * Record files (.kth) go to the current folder, which Ui.InTempFolder points at a new empty
 * folder. Ui.PlayToEdit and Ui.Rebuild walk a TableForm from its first prompt to a perfectly
 * rebuilt table.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KoreanTable;
using Xunit;

/// <summary>One test a job, each from the setup window as the program starts it.</summary>
public class JobTests
{
    /// <summary>
    /// Writing and deleting both build the path here, so a saved scheme and the file removed
    /// afterwards are always the same one.
    /// </summary>
    static string SchemeFile(string name)
    {
        return Path.Combine(Application.StartupPath, name + ".kts");
    }

    /// <summary>
    /// Saves the options as a listed scheme and runs body. The finally block deletes the file even
    /// when an assertion in body throws, so no test leaves a scheme behind.
    /// </summary>
    static void WithScheme(string name, TableOptions o, Action body)
    {
        o.SaveToXml(SchemeFile(name));
        try { body(); }
        finally { File.Delete(SchemeFile(name)); }
    }

    [Fact]
    public void StartShowsTitleVersionAndSchemesOfTheProgramFolder()
    {
        // The scheme is written before the window opens, so the list must show schemes that were
        // already on disk when the window started.
        WithScheme("test-start", Ui.Options(), () =>
        {
            using (var setup = Ui.ShowSetup())
            {
                Assert.Equal("Корейский столик (v1.0)", setup.Text);
                Assert.NotNull(setup.Icon);
                Assert.Contains("test-start", Ui.Find<ListBox>(setup, "schemasListBox").Items.Cast<string>());
            }
        });
    }

    [Fact]
    public void RunPlaysATossFromPromptToResultAndOn()
    {
        using (var setup = Ui.ShowSetup())
        {
            Ui.Find<CheckBox>(setup, "randomCheckBox").Checked = false;
            Ui.Find<NumericUpDown>(setup, "seedNumericUpDown").Value = 42;
            // Each box at its lowest value must still give a playable toss.
            foreach (var name in new[] { "colorsNumericUpDown", "stoneColorsNumericUpDown", "timeNumericUpDown" })
            {
                var box = Ui.Find<NumericUpDown>(setup, name);
                box.Value = box.Minimum;
            }
            Ui.WithDialogs(() => Ui.Click(setup, "Run"), form =>
            {
                var f = Assert.IsType<TableForm>(form);
                Assert.Equal(42, f.Table.seed);
                // The heap box is not touched here, so Chain is what the window's own choice
                // yields. The time box at its minimum gives 1000 ms, since the box shows seconds:
                // timeCount 4000 appears as 4 in the select test.
                Assert.Equal(HeapMode.Chain, f.Table.o.heapMode);
                Assert.Equal(1000, f.Table.o.timeCount);
                // Walks prepare, opening, timed view, closing and the second prompt, and ends in
                // the edit state.
                Ui.PlayToEdit(f);
                // The edit state adds three buttons: "Дальше" and the two clear buttons used in
                // RuleTests.
                Assert.Equal(3, f.Controls.OfType<Button>().Count());

                int stones = Ui.Rebuild(f);
                Assert.Equal(3, stones);
                Ui.ClickText(f, "Дальше");
                Assert.IsType<ResultState>(f.State);
                Assert.Empty(f.Controls.OfType<Button>());
                // Three stones, each rebuilt right in place, colour and face, earn 3 points
                // apiece: 3 × 3 = 9.
                Assert.Equal(9, f.Score);
                Assert.All(f.Table.stoneDataU.Cast<Stone>(), s => Assert.Equal(3, s.Score));
                // A perfect toss raises the stone count by one, from 3 to 4.
                Assert.Equal(4, f.Table.CurStones);

                // Any click in the result state starts the next toss, counted from 0 to 1, and
                // goes back to the prompt.
                f.State.MouseDown(Ui.Mouse(0, 0));
                Assert.Equal(1, f.Toss);
                Assert.IsType<PrepareState>(f.State);
                // The table form runs as the dialog opened by Run. Closing it lets the click, and
                // with it WithDialogs, return.
                f.Close();
            });
        }
    }

    [Fact]
    public void EscapeAfterNextAsksAndNoGoesOnYesCloses()
    {
        using (var setup = Ui.ShowSetup())
        {
            Ui.WithDialogs(() => Ui.Click(setup, "Run"), form =>
            {
                var f = (TableForm)form;
                Ui.PlayToEdit(f);
                Ui.Rebuild(f);
                var next = f.Controls.OfType<Button>().Single(b => b.Text == "Дальше");
                next.Focus();
                next.PerformClick();
                Assert.True(f.ContainsFocus);
                var escape = new KeyEventArgs(Keys.Escape);
                Ui.WithDialogs(() => f.State.KeyDown(escape), question => Ui.Answer(question, false));
                Assert.True(f.Visible);
                Assert.IsType<ResultState>(f.State);
                Ui.WithDialogs(() => f.State.KeyDown(escape), question => Ui.Answer(question, true));
                Assert.False(f.Visible);
            });
        }
    }

    [Fact]
    public void LastTossAsksForANameAndShowsTheRecords()
    {
        Ui.InTempFolder(dir =>
        {
            using (var setup = Ui.ShowSetup())
            {
                // With one toss, the first result is also the last, which triggers the record
                // flow.
                Ui.Find<NumericUpDown>(setup, "tossNumericUpDown").Value = 1;
                Ui.WithDialogs(() => Ui.Click(setup, "Run"), form =>
                {
                    var f = (TableForm)form;
                    Ui.PlayToEdit(f);
                    Ui.Rebuild(f);
                    Ui.ClickText(f, "Дальше");
                    // After the last result, three windows open one after another: a message
                    // titled "Результат", the name form and the records table. The handlers must
                    // match that order.
                    Ui.WithDialogs(() => f.State.MouseDown(Ui.Mouse(0, 0)),
                        message =>
                        {
                            Assert.Equal("Результат", message.Text);
                            message.Close();
                        },
                        name =>
                        {
                            ((NameForm)name).UserName = "Игрок";
                            Ui.Click(name, "okButton");
                        },
                        table =>
                        {
                            var row = Ui.Find<ListView>(table, "highscoreListView").Items.Cast<ListViewItem>().Single();
                            Assert.Equal("Игрок", row.Text);
                            Assert.Equal("9", row.SubItems[1].Text);
                            Ui.Click(table, "okButton");
                        });
                    Assert.False(f.Visible);
                });
                // The name and the score of 9 must also reach the file, not only the window.
                var file = Directory.GetFiles(dir, "*.kth").Single();
                var scores = HighscoreList.LoadFromXml(file);
                Assert.Equal("Игрок", scores.list[0].name);
                Assert.Equal(9, scores.list[0].score);
            }
        });
    }

    [Fact]
    public void SaveWritesASchemeToTheProgramFolderAndListsIt()
    {
        // The save dialog writes into the program folder, so the finally block removes the file
        // even when an assertion fails.
        try
        {
            using (var setup = Ui.ShowSetup())
            {
                Ui.Find<NumericUpDown>(setup, "widthNumericUpDown").Value = 11;
                Ui.WithDialogs(() => Ui.Click(setup, "saveSchemaButton"), dialog =>
                {
                    // Only the exact ComboBox type with an editable drop-down takes the name.
                    // Accepting the dialog saves under that name.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = "test-save";
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Assert.Contains("test-save", Ui.Find<ListBox>(setup, "schemasListBox").Items.Cast<string>());
                Assert.Equal(11, TableOptions.LoadFromXml(SchemeFile("test-save")).width);
            }
        }
        finally { File.Delete(SchemeFile("test-save")); }
    }

    [Fact]
    public void SelectLoadsAListedSchemeWhateverTheCurrentFolder()
    {
        var o = Ui.Options(HeapMode.Rect, 5);
        o.width = 12; o.timeCount = 4000; o.isTime = false; o.tosses = 3; o.changing = false;
        // The scheme sits in the program folder while the current folder is a new empty one, so
        // loading must go by the program folder. Every value differs from the defaults.
        WithScheme("test-load", o, () => Ui.InTempFolder(dir =>
        {
            using (var setup = Ui.ShowSetup())
            {
                Ui.Find<ListBox>(setup, "schemasListBox").SelectedItem = "test-load";
                Ui.Click(setup, "selectSchemaButton");
                Assert.Equal(12, Ui.Find<NumericUpDown>(setup, "widthNumericUpDown").Value);
                Assert.Equal(5, Ui.Find<NumericUpDown>(setup, "stonesNumericUpDown").Value);
                // Rect stands at index 2 in the heap box.
                Assert.Equal(2, Ui.Find<ComboBox>(setup, "heapComboBox").SelectedIndex);
                // timeCount 4000 appears as 4 in the box. With isTime false, the box is disabled.
                Assert.Equal(4, Ui.Find<NumericUpDown>(setup, "timeNumericUpDown").Value);
                Assert.False(Ui.Find<NumericUpDown>(setup, "timeNumericUpDown").Enabled);
                Assert.Equal(3, Ui.Find<NumericUpDown>(setup, "tossNumericUpDown").Value);
                Assert.False(Ui.Find<CheckBox>(setup, "changingCheckBox").Checked);
            }
        }));
    }

    [Fact]
    public void DeleteRemovesTheListedSchemeAfterYes()
    {
        WithScheme("test-delete", Ui.Options(), () => Ui.InTempFolder(dir =>
        {
            using (var setup = Ui.ShowSetup())
            {
                var list = Ui.Find<ListBox>(setup, "schemasListBox");
                list.SelectedItem = "test-delete";
                Ui.WithDialogs(() => Ui.Click(setup, "deleteSchemaButton"), question => Ui.Answer(question, true));
                Assert.False(File.Exists(SchemeFile("test-delete")));
                Assert.DoesNotContain("test-delete", list.Items.Cast<string>());
            }
        }));
    }

    [Fact]
    public void RecordsShowTheTableOfTheCurrentSettings()
    {
        Ui.InTempFolder(dir =>
        {
            using (var setup = Ui.ShowSetup())
            {
                // GetSchema is private and builds options from the current controls. Records are
                // looked up in a file named by those options' hash code in upper-case hex plus
                // ".kth" in the current folder, so the list saved here is the one scoreButton must
                // show.
                var current = (TableOptions)typeof(SetupForm).GetMethod("GetSchema", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(setup, null);
                var scores = new HighscoreList();
                scores.Add("Первый", 12);
                scores.SaveToXml(current.GetHashCode().ToString("X") + ".kth");
                Ui.WithDialogs(() => Ui.Click(setup, "scoreButton"), table =>
                {
                    var row = Ui.Find<ListView>(table, "highscoreListView").Items.Cast<ListViewItem>().Single();
                    Assert.Equal("Первый", row.Text);
                    Assert.Equal("12", row.SubItems[1].Text);
                    table.Close();
                });
            }
        });
    }

    [Fact]
    public void AboutAndHelpShowTheirMessages()
    {
        using (var setup = Ui.ShowSetup())
        {
            // Each button is paired with the title of the message box it must open.
            foreach (var (button, title) in new[] { ("aboutButton", "Автор"), ("helpButton", "Помощь") })
            {
                Ui.WithDialogs(() => Ui.Click(setup, button), message =>
                {
                    Assert.Equal(title, message.Text);
                    message.Close();
                });
            }
        }
    }

    [Fact]
    public void ExitClosesTheSetupWindow()
    {
        var setup = Ui.ShowSetup();
        Ui.Click(setup, "Exit");
        Assert.True(setup.IsDisposed);
    }
}
