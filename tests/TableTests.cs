/*
 * Checks the table's generation, scoring and geometry, without any form state. Generate makes a
 * Table from options and a seed, then fills its private answer arrays with RandomTable and
 * RandomStones. Faces and Stones read those arrays by reflection. Each cell has two faces, stored
 * at (row × width + column) × 2 + face, and stone positions are counted in quarter cells. Geometry
 * tests first size the table with FitToForm on an 800 by 600 form and then check the
 * pixel-to-index mappings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using KoreanTable;
using Xunit;

/// <summary>The rules of the generated layout, the scoring and the click geometry.</summary>
public class TableTests
{
    static Table Generate(TableOptions o, int seed, int toss = 0)
    {
        var t = new Table(o, seed);
        t.RandomTable();
        t.RandomStones(toss);
        return t;
    }

    static int[] Faces(Table t) { return Ui.Field<int[]>(t, "tableData"); }

    static Stone[] Stones(Table t) { return Ui.Field<ArrayList>(t, "stoneData").Cast<Stone>().ToArray(); }

    /// <summary>
    /// A stone's cell is X / 4, Y / 4. It sits on face 1 when X % 4 is 3, otherwise on face 0.
    /// Example: stone (1, 1) gives index 0, stone (3, 3) gives index 1, and stone (5, 1) gives
    /// index 2.
    /// </summary>
    static int FaceUnder(Table t, Stone s)
    {
        return ((s.Y / 4) * t.o.width + s.X / 4) * 2 + (s.X % 4 == 3 ? 1 : 0);
    }

    [Fact]
    public void RandomTableKeepsNeighbouringFacesAndCellsApart()
    {
        var o = Ui.Options();
        o.faceColors = 4;
        for (int seed = 1; seed <= 30; seed++)
        {
            var d = Faces(Generate(o, seed));
            Func<int, int, int, int> at = (i, j, face) => d[(i * o.width + j) * 2 + face];
            for (int i = 0; i < o.height; i++)
                for (int j = 0; j < o.width; j++)
                {
                    // In every cell, both faces differ. Face 1 of the cell above, or to the left,
                    // must differ from face 0 of this cell, and no neighbouring cell may repeat
                    // both faces.
                    Assert.NotEqual(at(i, j, 0), at(i, j, 1));
                    if (i > 0)
                    {
                        Assert.NotEqual(at(i - 1, j, 1), at(i, j, 0));
                        Assert.False(at(i - 1, j, 0) == at(i, j, 0) && at(i - 1, j, 1) == at(i, j, 1));
                    }
                    if (j > 0)
                    {
                        Assert.NotEqual(at(i, j - 1, 1), at(i, j, 0));
                        Assert.False(at(i, j - 1, 0) == at(i, j, 0) && at(i, j - 1, 1) == at(i, j, 1));
                    }
                }
        }
    }

    [Fact]
    public void RandomTableIsAllZeroWithTooFewColoursAndRepeatsForOneSeed()
    {
        // One face colour, or two colours with the square check on and the face check off, leaves
        // RandomTable with all zeros.
        var faces = Ui.Options();
        faces.faceColors = 1;
        var squares = Ui.Options();
        squares.checkFaces = false;
        squares.faceColors = 2;
        foreach (var o in new[] { faces, squares })
        {
            var t = new Table(o, 5);
            t.RandomTable();
            Assert.All(Faces(t), c => Assert.Equal(0, c));
        }

        // The same seed gives the same faces, and the defaults give at least one non-zero face.
        var a = new Table(Ui.Options(), 77);
        var b = new Table(Ui.Options(), 77);
        a.RandomTable();
        b.RandomTable();
        Assert.Equal(Faces(a), Faces(b));
        Assert.Contains(Faces(a), c => c != 0);
    }

    [Fact]
    public void RandomStonesLieOnFacesOfAnotherColourAndRepeatForOneSeedAndToss()
    {
        foreach (HeapMode mode in Enum.GetValues(typeof(HeapMode)))
        {
            var o = Ui.Options(mode, 7);
            for (int seed = 1; seed <= 10; seed++)
            {
                var t = Generate(o, seed, 2);
                var stones = Stones(t);
                Assert.Equal(t.CurStones, stones.Length);
                // Stones never share a spot. Each sits at a face centre, (1, 1) or (3, 3) within
                // its cell, and differs in colour from the face under it.
                Assert.Equal(stones.Length, stones.Select(s => new Point(s.X, s.Y)).Distinct().Count());
                foreach (var s in stones)
                {
                    Assert.True(s.X % 4 == s.Y % 4 && s.X % 2 == 1, "not a face centre");
                    Assert.NotEqual(Faces(t)[FaceUnder(t, s)], s.Color);
                }
                Assert.Equal(stones, Stones(Generate(o, seed, 2)));
            }
        }
    }

    [Fact]
    public void ChainGrowsEachStoneFromADiagonalNeighbour()
    {
        for (int seed = 1; seed <= 10; seed++)
        {
            var stones = Stones(Generate(Ui.Options(HeapMode.Chain, 10), seed));
            // In Chain mode, every stone lies two quarter cells away diagonally from some earlier
            // stone.
            for (int i = 1; i < stones.Length; i++)
                Assert.Contains(stones.Take(i), s => Math.Abs(s.X - stones[i].X) == 2 && Math.Abs(s.Y - stones[i].Y) == 2);
        }
    }

    [Fact]
    public void RectPutsTheFirstStonesOneToACellOfOneBlock()
    {
        for (int seed = 1; seed <= 10; seed++)
        {
            var stones = Stones(Generate(Ui.Options(HeapMode.Rect, 7), seed));
            var cells = stones.Select(s => new Point(s.X / 4, s.Y / 4)).ToArray();
            // In Rect mode, the first six of seven stones take six different cells, and all of
            // them fit in a 2 by 3 or 3 by 2 block.
            Assert.Equal(6, cells.Take(6).Distinct().Count());
            int w = cells.Max(c => c.X) - cells.Min(c => c.X) + 1;
            int h = cells.Max(c => c.Y) - cells.Min(c => c.Y) + 1;
            Assert.True((w == 2 && h == 3) || (w == 3 && h == 2), w + "x" + h);
        }
    }

    [Fact]
    public void CompareDataGivesAPointForPlaceColourAndFace()
    {
        var t = Generate(Ui.Options(), 9);
        var stones = Stones(t);
        t.tableDataU = (int[])Faces(t).Clone();
        var wrongFace = stones[1];
        // Adding 1 modulo 7 always gives a different colour from 0 to 6. stones[1] keeps its
        // colour on a changed face; stones[2] changes both.
        t.tableDataU[FaceUnder(t, wrongFace)] = (t.tableDataU[FaceUnder(t, wrongFace)] + 1) % 7;
        var wrongColour = stones[2];
        t.tableDataU[FaceUnder(t, wrongColour)] = (t.tableDataU[FaceUnder(t, wrongColour)] + 1) % 7;
        t.stoneDataU = new ArrayList
        {
            new Stone(stones[0].X, stones[0].Y, stones[0].Color),
            new Stone(wrongFace.X, wrongFace.Y, wrongFace.Color),
            new Stone(wrongColour.X, wrongColour.Y, (wrongColour.Color + 1) % 7),
            new Stone(0, 0, 0)
        };

        // One point each for the right spot, the right colour and the right face: 3 + 2 + 1 + 0 =
        // 6. The stone at (0, 0) matches no generated spot and scores 0.
        Assert.Equal(6, t.CompareData());
        Assert.Equal(new[] { 3, 2, 1, 0 }, t.stoneDataU.Cast<Stone>().Select(s => s.Score));
    }

    [Fact]
    public void FitToFormTakesTheTighterSideInStepsOfEight()
    {
        var t = new Table(Ui.Options(), 1);
        using (var f = new Form { Size = new Size(800, 600) })
        {
            t.FitToForm(f);
            // 90% of 800 over 8 cells and of 600 over 6 cells are both 90, stepped down to 88. 8 ×
            // 88 by 6 × 88 gives 704 by 528, centred at (800 - 704) / 2 = 48 and (600 - 528) / 2 =
            // 36.
            Assert.Equal(new[] { 88, 704, 528, 48, 36 }, new[] { t.cellSize, t.width, t.height, t.x, t.y });
            t.o.width = 10;
            t.o.height = 5;
            t.FitToForm(f);
            // 720 / 10 = 72 is tighter than 540 / 5 = 108, giving 720 by 360 centred at 40 and
            // 120.
            Assert.Equal(new[] { 72, 720, 360, 40, 120 }, new[] { t.cellSize, t.width, t.height, t.x, t.y });
            t.o.width = 200;
            t.FitToForm(f);
            // Width 200 would give 3.6, so the cell stops at 8.
            Assert.Equal(8, t.cellSize);
        }
    }

    [Fact]
    public void ClicksMapToFacesStoneSpotsAndSwatches()
    {
        var t = new Table(Ui.Options(), 1);
        using (var f = new Form { Size = new Size(800, 600) })
            t.FitToForm(f);
        // cellSize 88 from (48, 36)
        Assert.Equal(0, t.GetFaceNum(48 + 10, 36 + 10));
        // (80, 80) lies in the lower right of cell 0, so it maps to face 1. Row 1, column 2 lower
        // right gives ((1 × 8) + 2) × 2 + 1 = 21.
        Assert.Equal(1, t.GetFaceNum(48 + 80, 36 + 80));
        Assert.Equal(((1 * 8) + 2) * 2 + 1, t.GetFaceNum(48 + 2 * 88 + 50, 36 + 88 + 50));
        Assert.Equal(-1, t.GetFaceNum(47, 36));
        Assert.Equal(new Point(1, 1), t.GetStonePos(48 + 32, 36 + 12));
        Assert.Equal(new Point(3, 2), t.GetStonePos(48 + 60, 36 + 40));
        // x = 48 + 704 is already outside the board.
        Assert.Equal(new Point(-1, -1), t.GetStonePos(48 + 704, 36));

        Func<Rectangle, int> face = r => t.GetEditFaceNum(Ui.Centre(r).X, Ui.Centre(r).Y);
        Func<Rectangle, int> stone = r => t.GetEditStoneNum(Ui.Centre(r).X, Ui.Centre(r).Y);
        Assert.Equal(2, face(t.GetEditFace(2)));
        // There is no face swatch 7 with colours 0 to 6.
        Assert.Equal(-1, face(t.GetEditFace(7)));
        Assert.Equal(3, stone(t.GetEditStone(3)));
        // A face swatch's centre does not count as a stone swatch.
        Assert.Equal(-1, stone(t.GetEditFace(0)));
    }
}
