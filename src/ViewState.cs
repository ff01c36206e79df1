/*
 * Shows the uncovered table until a click or, when viewing is timed, until the timer fires after
 * timeCount ms; either way MoveState then closes the cover.
 */
namespace KoreanTable
{
	using System.Drawing;
	using System.Windows.Forms;

	public class ViewState : TableState
	{
		public ViewState(TableForm f)
			: base(f)
		{
		}

		public override void Begin()
		{
			f.Invalidate();
			if (f.Table.o.isTime)
			{
				f.timer.Interval = f.Table.o.timeCount;
				f.timer.Enabled = true;
			}
		}

		public override void End()
		{
			if (f.Table.o.isTime)
			{
				f.timer.Enabled = false;
			}
		}

		public override void Paint(PaintEventArgs e)
		{
			f.Table.DrawTableFull(e.Graphics, 0, true, false);
		}

		public override void MouseDown(MouseEventArgs e)
		{
			ChangeState(new MoveState(f, false));
		}

		/// <summary>
		/// ChangeState calls End first, so the timer stops before MoveState restarts it at 10 ms.
		/// </summary>
		public override void Tick()
		{
			ChangeState(new MoveState(f, false));
		}
	}
}
