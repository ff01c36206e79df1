/*
 * Generates a seeded grid of cells, each cut along its diagonal into two triangular faces with
 * colour indices, and scatters coloured stones on face centres. It draws both, maps mouse points
 * to faces and stone points, and scores tableDataU and stoneDataU against the generated data.
 * FitToForm must run before any drawing or hit test, and RandomTable before RandomStones. Face n
 * is (row * o.width + column) * 2 + side, side 0 being the upper-left triangle; stones sit at
 * quarter-cell points 4*column+1 or +3.
 */
namespace KoreanTable
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Collections;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;

	public class Table
	{
		public int seed;               // уникальное число
		public TableOptions o;         // все параметры поверхности и фигурок
		private int[] tableData;              // данные о краске поверхности
		private ArrayList stoneData;          // данные о фигурках
		public int[] tableDataU;       // данные о краске поверхности
		public ArrayList stoneDataU;   // данные о фигурках
		/// <summary>
		/// Starts as o.stoneCount; stone generation reads this field rather than the option.
		/// </summary>
		public int CurStones;		// текущее количество фишек

		// ====================

		private static Color[] colors =
		{
			Color.Red,
			Color.Green,
			Color.Blue,
			Color.Yellow,
			Color.Magenta,
			Color.White,
			Color.Black,
			Color.Cyan,
			Color.Orange,
			Color.FromArgb(40, 40, 40),
			Color.DarkRed,
			Color.FromArgb(0, 30, 0),
			Color.FromArgb(0, 0, 55),
			Color.Olive,
			Color.Purple,
			Color.DarkCyan,
			Color.LightGray,
			Color.DodgerBlue,
			Color.HotPink,
			Color.Lime
		};

		// ====================

		public Image fore, back;

		/// <summary>
		/// Table origin and size in pixels and the cell edge, all set by FitToForm; width and
		/// height are whole multiples of cellSize.
		/// </summary>
		public int x, y, width, height, cellSize;
		public int fwidth, fheight;

		public void DrawImageAlpha(Graphics g, Image i, int x, int y, int width, int height, float a)
		{
			// Identity matrix except the alpha row, which scales each pixel's alpha by a: 0.3
			// draws the image at 30% opacity.
			float[][] colorMatrixElements = 
			{ 
				new float[]{1,  0,  0,  0, 0},
				new float[]{0,  1,  0,  0,  0},
				new float[]{0,  0,  1,  0, 0},
				new float[]{0,  0,  0,  a, 0},
				new float[]{0, 0, 0, 0, 1}
			};

			ColorMatrix	colorMatrix = new ColorMatrix(colorMatrixElements);
			ImageAttributes	imageAtt = new ImageAttributes();
			imageAtt.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			g.DrawImage(i, new Rectangle(x, y, width, height), 0, 0, i.Width, i.Height, GraphicsUnit.Pixel, imageAtt);
			imageAtt.Dispose();
		}

		private Color ChangeColor(Color c, int v)
		{
			int r = c.R + v;
			if (r < 0) r = 0;
			if (r > 255) r = 255;
			int g = c.G + v;
			if (g < 0) g = 0;
			if (g > 255) g = 255;
			int b = c.B + v;
			if (b < 0) b = 0;
			if (b > 255) b = 255;
			return Color.FromArgb(r, g, b);
		}
		
		private Color FrameColor(Color c)
		{
			// Lightens dark colours and darkens light ones by 50 for an outline: black becomes
			// (50, 50, 50), white (205, 205, 205).
			return ChangeColor(c, (c.GetBrightness() < 0.5) ? 50 : -50);
		}

		private Stream FromResource(string name)
		{
			return Assembly.GetExecutingAssembly().GetManifestResourceStream("KoreanTable." + name);
		}

		public Table(TableOptions options, int seed)
		{
			this.o = options;
			this.seed = seed;
			this.CurStones = o.stoneCount;

			fore = Image.FromStream(FromResource("Tree.jpg"));
			back = Image.FromStream(FromResource("Ship.jpg"));
		}

		public void FitToForm(Form f)
		{
			fwidth = f.Width;
			fheight = f.Height;

			// Compares the pixels per cell across and down to find the limiting side.
			if (f.Width / o.width < f.Height / o.height)
			{
				cellSize = f.Width * o.percentSize / 100 / o.width;
			}
			else
			{
				cellSize = f.Height * o.percentSize / 100 / o.height;
			}
			// Rounded down to a multiple of 8, at least 8, so cellSize/4 and cellSize/8 divide
			// evenly. A 1280x1024 form, 10x8 grid, 80%: 1024*80/100/8 = 102, rounded to 96, giving
			// 960x768 at (160, 128).
			cellSize = cellSize / 8 * 8;
			if (cellSize < 8) cellSize = 8;
			width = cellSize * o.width;
			height = cellSize * o.height;

			x = (f.Width - width) / 2;
			y = (f.Height - height) / 2;
		}

		public void RandomTable()
		{
			// Entry (i*width+j)*2 holds the upper-left face colour, +1 the lower-right one.
			tableData = new int[o.width * o.height * 2];

			// With too few colours the retry loops below could never be satisfied, so the table is
			// left all zero.
			if ((o.checkFaces && o.faceColors < 2) ||
				(o.checkSquares && o.faceColors < 3)) return;

			// Seeded only by seed, so every toss of one game gets the same table.
			Random r = new Random(seed);

			for (int i = 0; i < o.height; ++i)
			{
				for (int j = 0; j < o.width; ++j)
				{
					int fg, bg;
					do
					{
						fg = r.Next(o.faceColors);

						if (o.checkFaces)
						{
							// The upper-left face shares its top edge with the lower-right face of
							// the cell above and its left edge with that of the cell to the left.
							while ((i > 0 && fg == tableData[((i - 1) * o.width + j) * 2 + 1]) ||
								(j > 0 && fg == tableData[(i * o.width + j - 1) * 2 + 1])) fg = r.Next(o.faceColors);
						}

						// With checkFaces the lower-right face must also differ from its partner
						// across the diagonal.
						bg = r.Next(o.faceColors);

						if (o.checkFaces)
						{
							while (bg == fg) bg = r.Next(o.faceColors);
						}
					}
					// checkSquares retries the whole cell while its colour pair repeats the cell
					// above or to the left; cells below and to the right are checked when they are
					// generated.
					while (o.checkSquares &&
						((i > 0 && fg == tableData[((i - 1) * o.width + j) * 2] && bg == tableData[((i - 1) * o.width + j) * 2 + 1]) ||
						(j > 0 && fg == tableData[(i * o.width + j - 1) * 2] && bg == tableData[(i * o.width + j - 1) * 2 + 1])));

					tableData[(i * o.width + j) * 2 + 0] = fg;
					tableData[(i * o.width + j) * 2 + 1] = bg;
				}
			}
		}

		/// <summary>
		/// Picks a random existing stone and steps two quarter cells diagonally; adding 2 or -2 to
		/// both coordinates keeps x%4 equal to y%4 in {1, 3}, so the result is again a face centre.
		/// Off-grid or occupied targets are retried.
		/// </summary>
		public Point GetChainStone(ArrayList data, Random r)
		{
			int index, x, y;
			while (true)
			{
				index = r.Next(data.Count);
				Stone s = (Stone)data[index];
				x = s.X + ((r.Next(2) == 0) ? -2 : 2);
				y = s.Y + ((r.Next(2) == 0) ? -2 : 2);

				if (x < 0 || x >= (o.width * 4 + 1) || y < 0 || y >= (o.height * 4 + 1))
					continue;

				if (Stone.Find(data, x, y) == -1) break;
			}
			return new Point(x, y);
		}

		private Rectangle GetRectStones(Random r)
		{
			// sqr is the floor of the square root; hard adds one extra row or column. 10 stones:
			// sqr 3, 10 < 12, a 3x3 block; 13 stones: 13 >= 12, a 3x4 block.
			int sqr = (int)Math.Sqrt(CurStones);
			bool hard = CurStones >= sqr * (sqr + 1);

			int width, height;
			if (r.Next(2) == 0)
			{
				width = sqr;
				height = sqr + (hard ? 1 : 0);
			}
			else
			{
				width = sqr + (hard ? 1 : 0);
				height = sqr;
			}

			// This rectangle is in cells, and may touch the right and bottom edges. The grid must
			// be at least as wide and as tall as the block.
			int left = r.Next(o.width - width + 1);
			int top = r.Next(o.height - height + 1);

			return new Rectangle(left, top, width, height);
		}

		public void RandomStones(int toss)
		{
			// Mixing in toss gives each toss its own stones over the same table.
			Random r = new Random(seed + (toss + 13) * 777);

			stoneData = new ArrayList();

			bool[] used = new bool[o.width * o.height * 2];

			Rectangle rect;
			if (o.heapMode == HeapMode.Rect)
			{
				rect = GetRectStones(r);
			}
			else
			{
				rect = new Rectangle(0, 0, o.width, o.height);
			}
			int rectSize = rect.Width * rect.Height;
			
			for (int i = 0; i < CurStones; ++i)
			{
				// Random and Rect place every stone on a random face. Chain places only the first
				// one this way and grows the rest from it.
				if (i == 0 || (
					o.heapMode == HeapMode.Random	||
					o.heapMode == HeapMode.Rect)
				   )
				{
					int f, side, col, j, k;
					while (true)
					{
						// random create f(SIDE FACE), j, k
						f = r.Next(o.width * o.height * 2);
						side = f % 2;
						k = (f / 2) / o.width;
						j = (f / 2) % o.width;

						if (!rect.Contains(j, k)) continue;

						if (used[f]) continue;

						bool badFace = false;
						if (o.heapMode == HeapMode.Rect &&
							i < rectSize)
						{
							// f - side is the cell's upper-left face, so this rejects a cell
							// already holding a stone; the first rectSize stones take one cell
							// each, later ones the remaining faces.
							if (used[f - side] || used[f - side + 1])
								badFace = true;
						}
						if (badFace) continue;

						used[f] = true;
						break;
					}

					// random create color
					do col = r.Next(o.stoneColors);
						while (tableData[f] == col);

					// Face centre: upper-left at (4j+1, 4k+1), lower-right at (4j+3, 4k+3); column
					// 2, row 1, side 1 gives (11, 7).
					stoneData.Add(new Stone(j * 4 + side * 2 + 1, k * 4 + side * 2 + 1, col));
				}

				if (i > 0 &&
					o.heapMode == HeapMode.Chain)
				{
					// random create x, y
					Point p = GetChainStone(stoneData, r);

					// random create color
					int col;
					do col = r.Next(o.stoneColors);
						while (tableData[GetFaceByStonePos(p.X, p.Y)] == col);

					// Chain stones are not marked in used; GetChainStone checks occupancy with
					// Stone.Find.
					stoneData.Add(new Stone(p.X, p.Y, col));
				}
			}
		}

		// ====================

		private void DrawFace(Graphics g, int x, int y, int width, int height, int down, Color color, bool shadow)
		{
			// Side 0 fills the upper-left triangle a-b-c, side 1 the lower-right c-b-d; the two
			// share the diagonal b-c.
			Point a = new Point(x, y);
			Point b = new Point(x + width, y);
			Point c = new Point(x, y + height);
			Point d = new Point(x + width, y + height);

			Point[] p = (down == 0) ? new Point[] { a, b, c } : new Point[] { c, b, d };

			if (!shadow)
			{
				using (SolidBrush b0 = new SolidBrush(color)) g.FillPolygon(b0, p);
			}
			else
			{
				using (HatchBrush b1 = new HatchBrush(HatchStyle.Percent50, color))
				using (Pen pen = new Pen(b1)) g.DrawPolygon(pen, p);
			}
		}

		public void DrawFaceByPos(Graphics g, int ix, int iy, int down, Color color, bool shadow, bool small)
		{
			// Small mode draws a half-size triangle, offset by k/4 for side 0 and 3k/4 for side 1,
			// then outlines it. With cellSize 96: k is 48, side 0 sits 12 pixels in, side 1 36
			// pixels in.
			int k = (small) ? cellSize / 2 : 0;
			DrawFace(g, x + ix * cellSize + (1 + down * 2) * k / 4, y + iy * cellSize + (1 + down * 2) * k / 4, cellSize - k, cellSize - k, down, color, shadow);
			if (small) DrawFace(g, x + ix * cellSize + (1 + down * 2) * k / 4, y + iy * cellSize + (1 + down * 2) * k / 4, cellSize - k, cellSize - k, down, FrameColor(color), true);
		}

		public void DrawFaceByNum(Graphics g, int n, Color color, bool shadow, bool small)
		{
			int i = (n / 2) / o.width;
			int j = (n / 2) % o.width;
			int fg = n % 2;

			DrawFaceByPos(g, j, i, fg, color, shadow, small);
		}

		public void DrawTable(Graphics g, int[] data, bool small)
		{
			for (int i = 0; i < o.width * o.height * 2; ++i)
			{
				// -1 marks a blank face, which is skipped.
				if (data[i] != -1)
					DrawFaceByNum(g, i, colors[data[i]], false, small);
			}
		}

		public void DrawTableShadow(Graphics g)
		{
			for (int i = 0; i < o.width * o.height * 2; ++i)
			{
				DrawFaceByNum(g, i, Color.DarkRed, true, false);
			}
		}

		// ====================

		private void DrawStone(Graphics g, int x, int y, int size, Color color, bool shadow)
		{
			if (!shadow)
			{
				using (SolidBrush b0 = new SolidBrush(color)) g.FillEllipse(b0, x - size / 2, y - size / 2, size, size);
			}
			else
			{
				using (HatchBrush b1 = new HatchBrush(HatchStyle.Percent50, color))
				using (Pen pen = new Pen(b1, 3)) g.DrawEllipse(pen, x - size / 2, y - size / 2, size, size);
			}
		}

		public void DrawStoneByPos(Graphics g, Stone s, bool shadow, bool small, bool score)
		{
			Color col = colors[s.Color];
			if (shadow) col = Color.White;
			int k = (small) ? cellSize / 8 : 0;
			// A disc 2 pixels wider in FrameColor under the real one leaves a one-pixel rim; small
			// mode shrinks the diameter by cellSize/8, so with cellSize 96, 24 becomes 12.
			DrawStone(g, x + s.X * cellSize / 4, y + s.Y * cellSize / 4, cellSize / 4 - k + 2, FrameColor(col), shadow);
			DrawStone(g, x + s.X * cellSize / 4, y + s.Y * cellSize / 4, cellSize / 4 - k, col, shadow);

			if (score)
			{
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				Font f = new Font(FontFamily.GenericSansSerif, cellSize / 4);

				int sx = x + s.X * cellSize / 4;
				// The score sits two quarter cells above the stone; white and black copies offset
				// by 2 pixels behind the coloured one outline the digits.
				int sy = y + (s.Y - 2) * cellSize / 4;
				g.DrawString(s.Score.ToString(), f, Brushes.White, sx - 2, sy - 2, format);
				g.DrawString(s.Score.ToString(), f, Brushes.Black, sx + 2, sy + 2, format);
				using (SolidBrush b = new SolidBrush(col)) g.DrawString(s.Score.ToString(), f, b, sx, sy, format);
				f.Dispose(); format.Dispose();
			}
		}

		public void DrawStones(Graphics g, ArrayList data, bool small, bool score)
		{
			if (data == null) return;

			for (int i = 0; i < data.Count; ++i)
			{
				Stone s = (Stone)data[i];
				DrawStoneByPos(g, s, false, small, score);
			}
		}

		// ====================

		public void DrawTableFull(Graphics g, int hidePercent, bool main, bool result)
		{
			// Layers in order: generated faces, the 30% foreground image, small result faces,
			// generated stones, small result stones with scores, and the cover on top.
			if (main)
			{
				DrawTable(g, tableData, false);
				if (fore != null) DrawImageAlpha(g, fore, x, y, width, height, 0.3f);
			}
			if (result)
			{
				DrawTable(g, tableDataU, true);
			}

			if (main)
			{
				DrawStones(g, stoneData, false, false);
			}
			if (result)
			{
				DrawStones(g, stoneDataU, true, true);
			}

			if (back != null)
			{
                // The cover is shifted up by (100 - hidePercent)% of the height and clipped to the
                // table: hidePercent 60 with height 768 shifts it 307 pixels, covering the bottom
                // 461.
                Region backupRegion = g.Clip;
				g.SetClip(new Rectangle(x, y, width, height));
                g.DrawImage(back, x, y - height * (100 - hidePercent) / 100, width, height);
                g.Clip = backupRegion;
                backupRegion.Dispose();
			}
			else
			{
				// Without an image, a black band grows down from the top instead.
				g.FillRectangle(Brushes.Black, x, y, width, height * hidePercent / 100);
			}
		}

		public void DrawBack(Graphics g)
		{
			if (back != null)
			{
				Region backupRegion = g.Clip;
				g.SetClip(new Rectangle(x, y, width, height));
				g.DrawImage(back, x, y, width, height);
				g.Clip = backupRegion;
				backupRegion.Dispose();
			}
			else
			{
				g.FillRectangle(Brushes.Black, x, y, width, height);
			}
		}

		// ====================

		public Rectangle GetEditFace(int n)
		{
			// Palette cells are a 40th of the form width; face swatches run down the right edge
			// from the second row, stone swatches leftwards along the top from one cell in. At
			// fwidth 1280: face 0 at (1244, 36), stone 0 at (1212, 4).
			int cell = fwidth / 40;
			return new Rectangle(fwidth - cell - 4, (n + 1) * cell + 4, cell, cell);
		}

		public Rectangle GetEditStone(int n)
		{
			int cell = fwidth / 40;
			return new Rectangle(fwidth - (n + 2) * cell - 4, 4, cell, cell);
		}

		public void DrawEditFaces(Graphics g, int cur)
		{
			for (int i = 0; i < o.faceColors; ++i)
			{
				Rectangle r = GetEditFace(i);
				using (SolidBrush b = new SolidBrush(colors[i])) g.FillRectangle(b, r);
				g.DrawRectangle(Pens.DimGray, r);
				if (i == cur) g.DrawRectangle(Pens.White, new Rectangle(r.X - 3, r.Y - 3, r.Width + 6, r.Height + 6));
			}
		}

		public void DrawEditStones(Graphics g, int cur)
		{
			for (int i = 0; i < o.stoneColors; ++i)
			{
				Rectangle r = GetEditStone(i);
				using (SolidBrush b = new SolidBrush(colors[i])) g.FillEllipse(b, r);
				g.DrawEllipse(Pens.DimGray, r);
				if (i == cur) g.DrawEllipse(Pens.White, new Rectangle(r.X - 3, r.Y - 3, r.Width + 6, r.Height + 6));
			}
		}

		public int GetEditFaceNum(int mx, int my)
		{
			for (int i = 0; i < o.faceColors; ++i)
			{
				Rectangle r = GetEditFace(i);
				if (r.Contains(mx, my)) return i;
			}
			return -1;
		}

		public int GetEditStoneNum(int mx, int my)
		{
			for (int i = 0; i < o.stoneColors; ++i)
			{
				Rectangle r = GetEditStone(i);
				if (r.Contains(mx, my)) return i;
			}
			return -1;
		}

		// ====================

		public int GetFaceNum(int mx, int my)
		{
			Rectangle all = new Rectangle(x, y, width, height);

			if (!all.Contains(mx, my)) return -1;

			int i = (mx - x) / cellSize;
			int j = (my - y) / cellSize;
			int k = (mx - (x + i * cellSize));
			int l = (my - (y + j * cellSize));
			// k and l are offsets inside the cell; the point is in the upper-left triangle when k
			// + l < cellSize. With cellSize 96, (30, 50) gives side 0 and (60, 50) side 1.
			int fg = (cellSize - k > l) ? 0 : 1;

			return (j * o.width + i) * 2 + fg;
		}

		public Point GetStonePos(int mx, int my)
		{
			Rectangle all = new Rectangle(x, y, width, height);

			if (!all.Contains(mx, my)) return new Point(-1, -1);

			// Rounds to the nearest quarter cell by adding half a quarter first: with cellSize 96,
			// an offset of 35 gives 1 and 37 gives 2. The result need not be a face centre.
			int ix = (mx - x + cellSize / 8) / (cellSize / 4);
			int iy = (my - y + cellSize / 8) / (cellSize / 4);

			return new Point(ix, iy);
		}

		// ====================

		public Button GenButton(int leftPercent, int widthPercent, string text)
		{
			Button btn = new Button();
			// leftPercent and widthPercent are percentages of the form width, and the height
			// matches a palette cell.
			btn.Location = new Point(leftPercent * fwidth / 100, 0);
			btn.Size = new Size(widthPercent * fwidth / 100, fwidth / 40);
			btn.Text = text;
			btn.BackColor = SystemColors.Control;
			return btn;
		}

		// ====================

		private int GetFaceByStonePos(int x, int y)
		{
			int i = x / 4;
			int j = y / 4;

			int fg = -1;

			// Only face centres map to a face; any other quarter-cell point returns -1.
			if (x % 4 == 1 && y % 4 == 1) fg = 0;
			if (x % 4 == 3 && y % 4 == 3) fg = 1;

			if (fg == -1) return -1;

			return (j * o.width + i) * 2 + fg;
		}

		public int CompareData()
		{
			int count = 0;

			// Points run from 0 to 3 per stone in stoneDataU, and later points are only given when
			// a generated stone shares the position.
			for (int j = 0; j < stoneDataU.Count; ++j)
			{
				int c = 0;

				Stone su = (Stone)stoneDataU[j];
				int sou = Stone.Find(stoneData, su.X, su.Y);

				if (sou != -1)
				{
					++c; // 1 - STONE ON POSITION
					Stone so = (Stone)stoneData[sou];
					if (su.Color == so.Color) ++c; // 2 - STONE COLOR
					// A generated stone sits here, so the point is a face centre and n is not -1.
					int n = GetFaceByStonePos(su.X, su.Y);
					if (tableDataU[n] == tableData[n]) ++c; // 3 - FACE COLOR ON STONE POSITION
				}

				// Stone is a struct, so the scored copy must be written back into the list.
				su.Score = c;
				stoneDataU[j] = su;
				count += c;
			}

			return count;
		}
	}
}
