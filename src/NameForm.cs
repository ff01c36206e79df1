/*
 * Modal dialog that asks the player for a name after a high score. The constructor puts the score
 * into the message, and the text box starts with a default name. Both OK and Enter just close the
 * form without a DialogResult, so the caller reads whatever text is in the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace KoreanTable
{
	public class NameForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label msgLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox nameTextBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Reads the text box directly, so it stays valid after Close until the form is disposed.
        /// ResultState reads it inside its using block.
        /// </summary>
        public string UserName {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        public NameForm(int score)
        {
            InitializeComponent();
            // {0} becomes the score passed in.
            msgLabel.Text = string.Format("Вы набрали {0} очка(ов) и вошли в таблицу рекордов.", score);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            this.msgLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // msgLabel
            // 
            this.msgLabel.Location = new System.Drawing.Point(8, 8);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(192, 32);
            this.msgLabel.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Имя:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(8, 56);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(192, 20);
            this.nameTextBox.TabIndex = 2;
            this.nameTextBox.Text = "Аноним";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(8, 88);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(192, 32);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Уплочено!";
            this.okButton.Click += new EventHandler(okButton_Click);
            // 
            // NameForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(208, 127);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.msgLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NameForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ввод имени";
            this.KeyDown += new KeyEventHandler(NameForm_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NameForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets Enter close the dialog while the text box has focus.
            if (e.KeyCode == Keys.Return) {
                this.Close();
            }
        }
	}
}
