/*
 * A borderless full-screen form that owns the Table, the timer and the current TableState, and
 * forwards its paint, mouse, key and timer events to that state. Load sizes the form, fits the
 * table to it and starts with PrepareState for toss zero.
 */
namespace KoreanTable
{
	using System;
	using System.Drawing;
	using System.Resources;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class TableForm : Form
	{
		private System.ComponentModel.IContainer components;

		public TableState State;
		public Timer timer;

		public Table Table;				// поверхность
		public int Toss = 0;			// номер текущего броска
		public int Score;				// счёт

		// ====================

		public TableForm(TableOptions options, int seed)
		{
			InitializeComponent();

			Table = new Table(options, seed);
		}

		// ====================

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.timer.Tick += new System.EventHandler(this.timer_Tick);

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			this.Name = "TableForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TableForm";

			this.KeyDown += new KeyEventHandler(this.TableForm_KeyDown);
			this.MouseDown += new MouseEventHandler(this.TableForm_MouseDown);
			this.Load += new System.EventHandler(this.TableForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.TableForm_Paint);
			this.MouseMove += new MouseEventHandler(this.TableForm_MouseMove);
		}

		// прогрузка формы
		private void TableForm_Load(object sender, System.EventArgs e)
		{
			// Must precede FitToForm, which reads the form's Width and Height.
			this.SetBounds(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

			Table.FitToForm(this);

			State = new PrepareState(this, false);
			// Set before Begin, since PrepareState.Begin reads Toss to seed the stones; Begin may
			// already replace State.
			Toss = 0;
			State.Begin();

			// Double buffering for the frequent repaints the timer drives.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		private void TableForm_Paint(object sender, PaintEventArgs e)
		{
			State.Paint(e);
		}

		private void TableForm_MouseDown(object sender, MouseEventArgs e)
		{
			State.MouseDown(e);
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			State.Tick();
		}

		private void TableForm_KeyDown(object sender, KeyEventArgs e)
		{
			State.KeyDown(e);
		}

		private void TableForm_MouseMove(object sender, MouseEventArgs e)
		{
			State.MouseMove(e);
		}
	}
}
