/*
 * Base of the form's state machine: ChangeState ends the current state, installs the next one in
 * the form and begins it. By default states repaint on Begin, ignore input, and on Escape ask
 * before closing the form.
 */
namespace KoreanTable
{
	using System.Windows.Forms;

	public abstract class TableState
	{
		public TableForm f;

		public void ChangeState(TableState state)
		{
			End();
			f.State = state;
			// A Begin that itself calls ChangeState replaces the state again before this call
			// returns.
			if (f.State != null) f.State.Begin();
		}

		public TableState(TableForm f)
		{
			this.f = f;
		}

		public virtual void Begin()
		{
			f.Invalidate(true);
		}

		public virtual void End()
		{
		}

		public virtual void Paint(PaintEventArgs e)
		{
		}

		public virtual void MouseDown(MouseEventArgs e)
		{
		}

		public virtual void MouseMove(MouseEventArgs e)
		{
		}

		public virtual void Tick()
		{
		}

		public virtual void KeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// abort
				if (MessageBox.Show(f, "Вы уверены, что хотите прервать процесс?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					f.Close();
			}
		}
	}
}
