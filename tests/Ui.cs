using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KoreanTable;
using Xunit;

// Forms share one display and the current folder, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
    public static SetupForm ShowSetup()
    {
        var form = new SetupForm();
        form.Show();
        return form;
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    public static void Click(Control parent, string name)
    {
        Find<Button>(parent, name).PerformClick();
    }

    public static void ClickText(Control parent, string text)
    {
        parent.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
    }

    /// <summary>Answers a Yes/No message box; Yes stands left of No.</summary>
    public static void Answer(Form question, bool yes)
    {
        var buttons = question.Controls.OfType<Button>().OrderBy(b => b.Left);
        (yes ? buttons.First() : buttons.Last()).PerformClick();
    }

    public static MouseEventArgs Mouse(int x, int y, MouseButtons button = MouseButtons.Left)
    {
        return new MouseEventArgs(button, 1, x, y, 0);
    }

    public static MouseEventArgs Centre(System.Drawing.Rectangle r)
    {
        return Mouse(r.X + r.Width / 2, r.Y + r.Height / 2);
    }

    public static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// Runs trigger and hands each form that opens meanwhile, a modal dialog, to the next
    /// handler. A failing handler or an unexpected dialog closes that dialog and fails the test.
    /// </summary>
    public static void WithDialogs(Action trigger, params Action<Form>[] handlers)
    {
        var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        int next = 0;
        Exception error = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !seen.Contains(f));
            if (form == null) return;
            seen.Add(form);
            timer.Stop();
            try
            {
                if (next >= handlers.Length) throw new InvalidOperationException("unexpected dialog: " + form.Text);
                handlers[next++](form);
            }
            catch (Exception ex)
            {
                error = error ?? ex;
                form.Close();
            }
            timer.Start();
        };
        timer.Start();
        try { trigger(); }
        finally { timer.Dispose(); }
        if (error != null) throw new Exception("in a dialog: " + error.Message, error);
        Assert.Equal(handlers.Length, next);
    }

    /// <summary>
    /// Takes a table form from its first prompt through the opening, the timed view and the
    /// closing to the rebuild.
    /// </summary>
    public static void PlayToEdit(TableForm f)
    {
        Assert.IsType<PrepareState>(f.State);
        f.State.MouseDown(Mouse(0, 0));
        Assert.IsType<MoveState>(f.State);
        for (int i = 0; i < 5; i++) f.State.Tick();
        Assert.IsType<ViewState>(f.State);
        Assert.True(f.timer.Enabled);
        Assert.Equal(f.Table.o.timeCount, f.timer.Interval);
        f.State.Tick();
        Assert.IsType<MoveState>(f.State);
        for (int i = 0; i < 5; i++) f.State.Tick();
        Assert.IsType<PrepareState>(f.State);
        f.State.MouseDown(Mouse(0, 0));
        Assert.IsType<EditState>(f.State);
    }

    /// <summary>
    /// Rebuilds every generated stone and the face under it with palette and board clicks;
    /// returns the number of stones.
    /// </summary>
    public static int Rebuild(TableForm f)
    {
        var t = f.Table;
        var faces = Field<int[]>(t, "tableData");
        var stones = Field<ArrayList>(t, "stoneData");
        foreach (Stone s in stones)
        {
            var spot = Mouse(t.x + s.X * t.cellSize / 4, t.y + s.Y * t.cellSize / 4);
            f.State.MouseDown(Centre(t.GetEditFace(faces[t.GetFaceNum(spot.X, spot.Y)])));
            f.State.MouseDown(spot);
            f.State.MouseDown(Centre(t.GetEditStone(s.Color)));
            f.State.MouseDown(spot);
        }
        return stones.Count;
    }

    public static TableOptions Options(HeapMode mode = HeapMode.Random, int stones = 3)
    {
        return new TableOptions
        {
            percentSize = 90, width = 8, height = 6, faceColors = 7, checkFaces = true, checkSquares = true,
            stoneCount = stones, stoneColors = 7, heapMode = mode, changing = true,
            isTime = true, timeCount = 10000, clickBefore = true, clickAfter = true, showResultBack = true, tosses = 20
        };
    }

    /// <summary>Runs body with the current folder set to a new empty folder.</summary>
    public static void InTempFolder(Action<string> body)
    {
        var old = Environment.CurrentDirectory;
        var dir = Path.Combine(Path.GetTempPath(), "kt-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
        try { body(dir); }
        finally
        {
            Environment.CurrentDirectory = old;
            Directory.Delete(dir, true);
        }
    }
}
