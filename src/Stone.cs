/*
 * A stone's position in quarter-cell units, its colour index and its result score, with a linear
 * lookup by position.
 */
namespace KoreanTable
{
	using System.Collections;
	using System.Drawing;

	public struct Stone
	{
		public int X, Y;		// 0..(o.width*4)-1, 0..(o.height*4)-1
		public int Color;
		public int Score;

		// ====================

		public Stone(int x, int y, int color)
		{
			X = x;
			Y = y;
			Color = color;
			Score = 0;
		}

		// ====================

		public static int Find(ArrayList stones, int x, int y)
		{
			// Returns the first matching index, or -1; an index lets callers write a changed copy
			// back.
			for (int i = 0; i < stones.Count; i++)
			{
				Stone stone = (Stone)stones[i];
				if (stone.X == x && stone.Y == y) return i;
			}
			return -1;
		}
	}
}
