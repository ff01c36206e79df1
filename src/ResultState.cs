/*
 * Scores a finished round and shows the result. Begin takes the score from CompareData, adds it to
 * the running total and, in changing mode, adjusts CurStones. Each click advances Toss. After the
 * last toss, HandleScores shows the total, loads the high score file for the current options, asks
 * for a name and saves if the score qualifies, and then the form closes. Otherwise a new
 * PrepareState starts.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace KoreanTable {
    //Present the hand's result
    public class ResultState : TableState
    {
        private int score;

        public ResultState(TableForm f) : base(f) {
        }

        public override void Begin() {
            score = f.Table.CompareData();
            f.Score += score;
            if (f.Table.o.changing) {
                // score/3 uses integer division. With CurStones 4, a score of 12 or 13 raises it
                // to 5, while 9 or 15 lowers it to 3.
                if (f.Table.CurStones == (score/3))
                    f.Table.CurStones++;
                else
                    f.Table.CurStones--;
                // Keeps at least one stone however many rounds lower it.
                if (f.Table.CurStones < 1)
                    f.Table.CurStones = 1;
            }
            base.Begin();
        }

        public override void Paint(PaintEventArgs e) {
            f.Table.DrawTableFull(e.Graphics, 0, f.Table.o.showResultBack, true);
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            // The fonts are created on every paint and disposed at the end of Paint.
            var f1 = new Font(FontFamily.GenericSansSerif, this.f.Font.Size*2);
            var f2 = new Font(FontFamily.GenericSansSerif, this.f.Font.Size);
            e.Graphics.DrawString(string.Format("Результат: {0}", score),
                                   f1, Brushes.White, this.f.Width/2, 4.0f, sf);
            e.Graphics.DrawString(string.Format("Всего: {0}", this.f.Score),
                                   f1, Brushes.White, this.f.Width/2, this.f.Height-f1.Height-4, sf);
            // Toss counts from zero, so 1 is added for display.
            e.Graphics.DrawString(string.Format("Бросок: {0}/{1}", this.f.Toss+1, this.f.Table.o.tosses),
                                   f2, Brushes.White, this.f.Width/4, this.f.Height-f2.Height-4, sf);
            e.Graphics.DrawString(string.Format("Расклад: {0}", this.f.Table.seed),
                                   f2, Brushes.White, this.f.Width*3/4, this.f.Height-f2.Height-4, sf);
            f1.Dispose(); f2.Dispose(); sf.Dispose();
        }

        private string GetUserName(int score) {
            using (var form = new NameForm(score)) {
                form.ShowDialog();
                return form.UserName;
            }
        }

        private void HandleScores(int score) {
            var msg = string.Format("Ваш общий результат: {0}", score);   
            MessageBox.Show(f, msg, "Результат");
            var hl = new HighscoreList();
            // The file name is the options object's hash code in hex plus .kth, so each option set
            // keeps its own list. It is a relative path, so it resolves against the current
            // directory.
            var file = f.Table.o.GetHashCode().ToString("X")+".kth";
            if (File.Exists(file)) {
                hl = HighscoreList.LoadFromXml(file);
            }
            // The name is asked for and the file written only when Check accepts the score.
            if (hl.Check(score)) {
                hl.Add(GetUserName(score), score);
                hl.SaveToXml(file);
                using (var form = new HighscoreForm(hl))
                    form.ShowDialog(f);
            }
        }

        public override void MouseDown(MouseEventArgs e) {
            // Each click on the result advances the round. After the last round the total is
            // handled and the form closed, and no new round starts.
            f.Toss++;
            // With 3 tosses, the clicks that bring Toss to 1 and 2 start new rounds, and the one
            // that brings it to 3 ends the game.
            if (f.Toss >= f.Table.o.tosses) {
                HandleScores(f.Score);
                f.Close();
                return;
            }
            ChangeState(new PrepareState(f, false));
        }
    }
}
