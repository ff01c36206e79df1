/*
 * Checks game rules on forms and objects built directly, without the setup window: how the stone
 * count and the score change after a toss, which states are skipped when the click and time
 * options are off, and how the edit tools change faces and stones. Also checks that HighscoreList
 * keeps ten entries and handles ties, and that records and options survive a save and a reload.
 * Generated data sits in the table's private tableData and stoneData, read by reflection. The
 * player's version is tableDataU and stoneDataU.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KoreanTable;
using Xunit;

/// <summary>The rules of the states, the records and the saved options.</summary>
public class RuleTests
{
    [Fact]
    public void StoneCountRisesOnAPerfectTossFallsOtherwiseAndStaysAboveZero()
    {
        using (var f = new TableForm(Ui.Options(), 3))
        {
            f.Table.RandomTable();
            f.Table.RandomStones(0);
            // One toss: copies the generated faces so that the two arrays are not shared, and
            // gives either all generated stones or none. ResultState.Begin then scores the toss
            // and adjusts CurStones.
            Func<bool, int> toss = perfect =>
            {
                f.Table.tableDataU = (int[])Ui.Field<int[]>(f.Table, "tableData").Clone();
                f.Table.stoneDataU = perfect ? new ArrayList(Ui.Field<ArrayList>(f.Table, "stoneData")) : new ArrayList();
                new ResultState(f).Begin();
                return f.Table.CurStones;
            };
            // 3 stones rebuilt perfectly raise the count to 4 and add 3 × 3 = 9 points. A failed
            // toss adds nothing and lowers the count by one.
            Assert.Equal(4, toss(true));
            Assert.Equal(9, f.Score);
            Assert.Equal(3, toss(false));
            f.Table.CurStones = 1;
            // At 1 stone, a failed toss leaves the count at 1, never 0.
            Assert.Equal(1, toss(false));
            f.Table.o.changing = false;
            // With changing off, the count stays at 1. The three copied stones still score 9,
            // bringing the total to 18, because scoring counts the given stones, not CurStones.
            Assert.Equal(1, toss(true));
            Assert.Equal(18, f.Score);
        }
    }

    [Fact]
    public void WithoutClickOptionsOrTimeThePromptsAreSkippedAndTheViewWaitsForAClick()
    {
        var o = Ui.Options();
        o.clickBefore = false;
        o.clickAfter = false;
        o.isTime = false;
        using (var f = new TableForm(o, 3))
        {
            // With no prompts, showing the form goes straight to the opening move. Without time,
            // the view leaves the timer off and waits for a click. The closing then runs straight
            // into edit.
            f.Show();
            Assert.IsType<MoveState>(f.State);
            for (int i = 0; i < 5; i++) f.State.Tick();
            Assert.IsType<ViewState>(f.State);
            Assert.False(f.timer.Enabled);
            f.State.MouseDown(Ui.Mouse(0, 0));
            for (int i = 0; i < 5; i++) f.State.Tick();
            Assert.IsType<EditState>(f.State);
        }
    }

    [Fact]
    public void EditPlacesAndClearsFacesAndStonesWithTheSelectedTool()
    {
        using (var f = new TableForm(Ui.Options(), 3))
        {
            f.Show();
            f.State.ChangeState(new EditState(f));
            var t = f.Table;
            // Both points lie in the first cell: 10 px in falls on face 0, and a quarter cell in
            // is stone spot (1, 1).
            var face = Ui.Mouse(t.x + 10, t.y + 10);
            var spot = Ui.Mouse(t.x + t.cellSize / 4, t.y + t.cellSize / 4);

            // With no swatch picked, a left click puts colour 0. A right click clears the face to
            // -1.
            f.State.MouseDown(face);
            Assert.Equal(0, t.tableDataU[0]);
            f.State.MouseDown(Ui.Mouse(face.X, face.Y, MouseButtons.Right));
            Assert.Equal(-1, t.tableDataU[0]);
            f.State.MouseDown(Ui.Centre(t.GetEditFace(2)));
            f.State.MouseDown(face);
            Assert.Equal(2, t.tableDataU[0]);
            Assert.Empty(t.stoneDataU);

            f.State.MouseDown(Ui.Centre(t.GetEditStone(1)));
            f.State.MouseDown(spot);
            // Picking stone colour 3 and clicking the same spot replaces the stone, so one stone
            // remains and the face under it is unchanged.
            f.State.MouseDown(Ui.Centre(t.GetEditStone(3)));
            f.State.MouseDown(spot);
            var stone = t.stoneDataU.Cast<Stone>().Single();
            Assert.Equal(new[] { 1, 1, 3 }, new[] { stone.X, stone.Y, stone.Color });
            Assert.Equal(2, t.tableDataU[0]);
            f.State.MouseDown(Ui.Mouse(spot.X, spot.Y, MouseButtons.Right));
            Assert.Empty(t.stoneDataU);

            // Clearing the table empties every face but keeps the stone just placed. Only the
            // second button removes stones.
            f.State.MouseDown(spot);
            Ui.ClickText(f, "Очистить стол");
            Assert.All(t.tableDataU, c => Assert.Equal(-1, c));
            Assert.Single(t.stoneDataU);
            Ui.ClickText(f, "Очистить камни");
            Assert.Empty(t.stoneDataU);
        }
    }

    [Fact]
    public void RecordsKeepTenBestInOrderAndATieDoesNotQualify()
    {
        var hl = new HighscoreList();
        // An empty list still rejects a score of 0.
        Assert.False(hl.Check(0));
        hl.Add("a", 5);
        hl.Add("b", 9);
        hl.Add("c", 5);
        // Eleven entries are added, so the list is cut to ten and one of the 2s drops out. A score
        // equal to the lowest kept entry does not qualify; 3 does.
        for (int i = 0; i < 8; i++) hl.Add("x", 2);
        Assert.False(hl.Check(2));
        Assert.True(hl.Check(3));
        hl.Add("z", 3);
        Assert.Equal(10, hl.list.Length);
        // a comes before c: equal scores keep the order they were added in.
        Assert.Equal("b a c z x x x x x x".Split(' '), hl.list.Select(h => h.name));
        Assert.Equal(new[] { 9, 5, 5, 3, 2, 2, 2, 2, 2, 2 }, hl.list.Select(h => h.score));
    }

    [Fact]
    public void RecordsAndOptionsSaveAndLoadEveryField()
    {
        var file = Path.GetTempFileName();
        try
        {
            var hl = new HighscoreList();
            hl.Add("Имя", 7);
            hl.SaveToXml(file);
            var back = HighscoreList.LoadFromXml(file);
            Assert.Equal(hl.list, back.list);

            var o = new TableOptions();
            int n = 2;
            // Each public field gets a different value: bools alternate, ints count up from 2, and
            // any other field is set to Rect. A field saved or loaded under the wrong name
            // therefore shows up as a mismatch.
            foreach (var field in typeof(TableOptions).GetFields())
            {
                if (field.FieldType == typeof(bool)) field.SetValue(o, n % 2 == 0);
                else if (field.FieldType == typeof(int)) field.SetValue(o, n);
                else field.SetValue(o, HeapMode.Rect);
                n++;
            }
            o.SaveToXml(file);
            var loaded = TableOptions.LoadFromXml(file);
            foreach (var field in typeof(TableOptions).GetFields())
                Assert.Equal(field.GetValue(o), field.GetValue(loaded));
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void RecordFileNameDependsOnHeapMode()
    {
        var chain = Ui.Options(HeapMode.Chain);
        // Equal options give equal hashes. Since the record file is named by this hash, each heap
        // mode keeps its own records.
        Assert.Equal(chain.GetHashCode(), Ui.Options(HeapMode.Chain).GetHashCode());
        Assert.NotEqual(chain.GetHashCode(), Ui.Options(HeapMode.Random).GetHashCode());
        Assert.NotEqual(chain.GetHashCode(), Ui.Options(HeapMode.Rect).GetHashCode());
    }
}
