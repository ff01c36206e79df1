/*
 * Modal dialog that shows the high score table. The constructor copies slots 0 to 9 of the given
 * HighscoreList into a three-column list view of name, score and date, skipping slots that have no
 * name. The OK button or the Enter key closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace KoreanTable
{
	public class HighscoreForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.ListView highscoreListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader scoreColumnHeader;
        private System.Windows.Forms.ColumnHeader dateColumnHeader;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public HighscoreForm(HighscoreList hl)
        {
            InitializeComponent();
            // hl.list needs at least ten entries, or the indexing throws.
            for (var i = 0; i < 10; i++) {
                // A null name marks an unused slot, so empty rows never appear.
                if (hl.list[i].name != null) {
                    var it = new ListViewItem(hl.list[i].name);
                    it.SubItems.Add(hl.list[i].score.ToString());
                    // The date is shown as day-month-year with two digits for day and month.
                    it.SubItems.Add(hl.list[i].date.ToString("dd-MM-yyyy"));
                    highscoreListView.Items.Add(it);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only on an explicit Dispose, not from the finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.highscoreListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.scoreColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // highscoreListView
            // 
            this.highscoreListView.Columns.AddRange(new ColumnHeader[] {
																		   this.nameColumnHeader,
																		   this.scoreColumnHeader,
																		   this.dateColumnHeader});
            this.highscoreListView.FullRowSelect = true;
            this.highscoreListView.GridLines = true;
            this.highscoreListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.highscoreListView.LabelWrap = false;
            this.highscoreListView.Location = new System.Drawing.Point(8, 8);
            this.highscoreListView.MultiSelect = false;
            this.highscoreListView.Name = "highscoreListView";
            this.highscoreListView.Scrollable = false;
            this.highscoreListView.Size = new System.Drawing.Size(224, 160);
            this.highscoreListView.TabIndex = 0;
            this.highscoreListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Имя";
            this.nameColumnHeader.Width = 100;
            // 
            // scoreColumnHeader
            // 
            this.scoreColumnHeader.Text = "Очки";
            this.scoreColumnHeader.Width = 50;
            // 
            // dateColumnHeader
            // 
            this.dateColumnHeader.Text = "Дата";
            this.dateColumnHeader.Width = 100;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(8, 176);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(224, 32);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "Уплочено!";
            this.okButton.Click += new EventHandler(okButton_Click);
            // 
            // HighscoreForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(242, 215);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.highscoreListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HighscoreForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Таблица рекордов";
            this.KeyDown += new KeyEventHandler(HighscoreForm_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        private void okButton_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void HighscoreForm_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview is set in InitializeComponent, so Enter reaches here even while the list
            // view has focus.
            if (e.KeyCode == Keys.Return) {
                this.Close();
            }
        }
	}
}
