/*
 * Shows the covered table with a centred prompt and waits for a click before the next step; before
 * the viewing it also generates the table and stones for the current toss.
 */
namespace KoreanTable
{
	using System.Drawing;
	using System.Windows.Forms;

	public class PrepareState : TableState
	{
		private bool isAfter;

		public PrepareState(TableForm f, bool after)
			: base(f)
		{
			this.isAfter = after;
		}

		public override void Begin()
		{
			if (!isAfter)
			{
				// The table must exist before RandomStones, which reads face colours to pick stone
				// colours.
				f.Table.RandomTable();
				f.Table.RandomStones(f.Toss);
			}

			// With the click option off the wait is skipped; base.Begin below still runs
			// afterwards and only repaints.
			if (!f.Table.o.clickBefore && !isAfter)
				ChangeState(new MoveState(f, true));

			if (!f.Table.o.clickAfter && isAfter)
				ChangeState(new EditState(f));

			base.Begin();
		}

		public override void Paint(PaintEventArgs e)
		{
			f.Table.DrawBack(e.Graphics);

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			Font f1 = new Font(FontFamily.GenericSansSerif, f.Font.Size * 2);
			e.Graphics.DrawString("Кликните, когда будете готовы...", f1, Brushes.White, f.Width / 2, f.Height / 2, format);
			f1.Dispose(); format.Dispose();
		}

		public override void MouseDown(MouseEventArgs e)
		{
			if (isAfter)
				ChangeState(new EditState(f));
			else
				ChangeState(new MoveState(f, true));
		}
	}
}
