/*
 * Animates the cover sliding off or onto the table in five 20% steps on a 10 ms timer, then hands
 * over to ViewState after opening or to PrepareState(after) after closing.
 */
namespace KoreanTable
{
	using System.Drawing;
	using System.Windows.Forms;

	public class MoveState : TableState
	{
		private bool isOpen = false;
		private int percent = 0;

		public MoveState(TableForm f, bool open)
			: base(f)
		{
			this.isOpen = open;
		}

		public override void Begin()
		{
			f.Invalidate();
			f.timer.Interval = 10;
			f.timer.Enabled = true;
		}

		public override void End()
		{
			f.timer.Enabled = false;
		}

		public override void Paint(PaintEventArgs e)
		{
			// When opening, the hidden share falls from 100 to 0; when closing it rises from 0 to
			// 100.
			f.Table.DrawTableFull(e.Graphics, isOpen ? 100 - percent : percent, true, false);
		}

		public override void Tick()
		{
			percent += 20;
			if (percent >= 100)
			{
				if (isOpen) ChangeState(new ViewState(f));
				if (!isOpen) ChangeState(new PrepareState(f, true));
				percent = 0;
			}
			f.Invalidate(true);
		}
	}
}
