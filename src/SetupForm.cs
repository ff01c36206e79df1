/*
 * Gathers game settings from the form's controls into a TableOptions through GetSchema, and
 * SetSchema writes a loaded TableOptions back into the same controls. Run passes that snapshot,
 * plus a fixed or random seed, to a modal TableForm. Schemas are .kts files in the startup folder:
 * the list shows their names without extension, and Select and Delete add ".kts" back to find the
 * file. Records are looked up in a .kth file named after the options' hash code. After every save
 * or delete, the list is refreshed by rebinding DataSource to a fresh file scan.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace KoreanTable
{
	public class SetupForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button Run;
		private System.Windows.Forms.Button Exit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown widthNumericUpDown;
		private System.Windows.Forms.NumericUpDown heightNumericUpDown;
		private System.Windows.Forms.NumericUpDown colorsNumericUpDown;
		private System.Windows.Forms.NumericUpDown seedNumericUpDown;
		private System.Windows.Forms.CheckBox timeCheckBox;
		private System.Windows.Forms.NumericUpDown timeNumericUpDown;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown stonesNumericUpDown;
		private System.Windows.Forms.NumericUpDown stoneColorsNumericUpDown;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox heapComboBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox clickBeforeCheckBox;
		private System.Windows.Forms.CheckBox clickAfterCheckBox;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button aboutButton;
		private System.Windows.Forms.Button helpButton;
		private CheckBox changingCheckBox;
		private Label label9;
		private NumericUpDown screenPercNumericUpDown;
		private Label label10;
		private NumericUpDown tossNumericUpDown;
		private Button scoreButton;
		private GroupBox groupBox5;
		private ListBox schemasListBox;
		private Button selectSchemaButton;
		private Button saveSchemaButton;
		private SaveFileDialog saveSchemaFileDialog;
		private Button deleteSchemaButton;
		private CheckBox randomCheckBox;
		private System.Windows.Forms.CheckBox resultCheckBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetupForm()
		{
			InitializeComponent();
			// Starts the dialog in the folder that GetSchemaNames scans, so a schema saved without
			// changing folders shows up in the list.
			saveSchemaFileDialog.InitialDirectory = Application.StartupPath;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
			this.Run = new System.Windows.Forms.Button();
			this.Exit = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.widthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.colorsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.seedNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.timeCheckBox = new System.Windows.Forms.CheckBox();
			this.timeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.stonesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.stoneColorsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.screenPercNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.changingCheckBox = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.heapComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.resultCheckBox = new System.Windows.Forms.CheckBox();
			this.clickAfterCheckBox = new System.Windows.Forms.CheckBox();
			this.clickBeforeCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.randomCheckBox = new System.Windows.Forms.CheckBox();
			this.tossNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.aboutButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.scoreButton = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.deleteSchemaButton = new System.Windows.Forms.Button();
			this.saveSchemaButton = new System.Windows.Forms.Button();
			this.selectSchemaButton = new System.Windows.Forms.Button();
			this.schemasListBox = new System.Windows.Forms.ListBox();
			this.saveSchemaFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seedNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stonesNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stoneColorsNumericUpDown)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.screenPercNumericUpDown)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tossNumericUpDown)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// Run
			// 
			this.Run.Location = new System.Drawing.Point(200, 376);
			this.Run.Name = "Run";
			this.Run.Size = new System.Drawing.Size(56, 23);
			this.Run.TabIndex = 0;
			this.Run.Text = "Запуск";
			this.Run.Click += new System.EventHandler(this.Run_Click);
			// 
			// Exit
			// 
			this.Exit.Location = new System.Drawing.Point(264, 376);
			this.Exit.Name = "Exit";
			this.Exit.Size = new System.Drawing.Size(56, 23);
			this.Exit.TabIndex = 1;
			this.Exit.Text = "Выход";
			this.Exit.Click += new System.EventHandler(this.Exit_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Ширина:";
			// 
			// widthNumericUpDown
			// 
			this.widthNumericUpDown.Location = new System.Drawing.Point(104, 16);
			this.widthNumericUpDown.Maximum = new System.Decimal(new int[] {
            20,
            0,
            0,
            0});
			this.widthNumericUpDown.Minimum = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
			this.widthNumericUpDown.Name = "widthNumericUpDown";
			this.widthNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.widthNumericUpDown.TabIndex = 2;
			this.widthNumericUpDown.Value = new System.Decimal(new int[] {
            8,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Высота:";
			// 
			// heightNumericUpDown
			// 
			this.heightNumericUpDown.Location = new System.Drawing.Point(104, 40);
			this.heightNumericUpDown.Maximum = new System.Decimal(new int[] {
            15,
            0,
            0,
            0});
			this.heightNumericUpDown.Minimum = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
			this.heightNumericUpDown.Name = "heightNumericUpDown";
			this.heightNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.heightNumericUpDown.TabIndex = 3;
			this.heightNumericUpDown.Value = new System.Decimal(new int[] {
            6,
            0,
            0,
            0});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Цветов:";
			// 
			// colorsNumericUpDown
			// 
			this.colorsNumericUpDown.Location = new System.Drawing.Point(104, 64);
			this.colorsNumericUpDown.Maximum = new System.Decimal(new int[] {
            20,
            0,
            0,
            0});
			this.colorsNumericUpDown.Minimum = new System.Decimal(new int[] {
            4,
            0,
            0,
            0});
			this.colorsNumericUpDown.Name = "colorsNumericUpDown";
			this.colorsNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.colorsNumericUpDown.TabIndex = 4;
			this.colorsNumericUpDown.Value = new System.Decimal(new int[] {
            7,
            0,
            0,
            0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Расклад:";
			// 
			// seedNumericUpDown
			// 
			this.seedNumericUpDown.Enabled = false;
			this.seedNumericUpDown.Location = new System.Drawing.Point(64, 40);
			this.seedNumericUpDown.Maximum = new System.Decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.seedNumericUpDown.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.seedNumericUpDown.Name = "seedNumericUpDown";
			this.seedNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.seedNumericUpDown.TabIndex = 12;
			this.seedNumericUpDown.Value = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// timeCheckBox
			// 
			this.timeCheckBox.Checked = true;
			this.timeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.timeCheckBox.Location = new System.Drawing.Point(8, 64);
			this.timeCheckBox.Name = "timeCheckBox";
			this.timeCheckBox.Size = new System.Drawing.Size(128, 16);
			this.timeCheckBox.TabIndex = 10;
			this.timeCheckBox.Text = "Засекать время";
			this.timeCheckBox.CheckedChanged += new System.EventHandler(this.timeCheckBox_CheckedChanged);
			// 
			// timeNumericUpDown
			// 
			this.timeNumericUpDown.Location = new System.Drawing.Point(8, 80);
			this.timeNumericUpDown.Maximum = new System.Decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.timeNumericUpDown.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.timeNumericUpDown.Name = "timeNumericUpDown";
			this.timeNumericUpDown.Size = new System.Drawing.Size(72, 20);
			this.timeNumericUpDown.TabIndex = 11;
			this.timeNumericUpDown.Value = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(88, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 12;
			this.label5.Text = "секунд";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 16);
			this.label6.TabIndex = 13;
			this.label6.Text = "Штук:";
			// 
			// stonesNumericUpDown
			// 
			this.stonesNumericUpDown.Location = new System.Drawing.Point(104, 16);
			this.stonesNumericUpDown.Maximum = new System.Decimal(new int[] {
            30,
            0,
            0,
            0});
			this.stonesNumericUpDown.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.stonesNumericUpDown.Name = "stonesNumericUpDown";
			this.stonesNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.stonesNumericUpDown.TabIndex = 5;
			this.stonesNumericUpDown.Value = new System.Decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 15;
			this.label7.Text = "Цветов:";
			// 
			// stoneColorsNumericUpDown
			// 
			this.stoneColorsNumericUpDown.Location = new System.Drawing.Point(104, 40);
			this.stoneColorsNumericUpDown.Maximum = new System.Decimal(new int[] {
            20,
            0,
            0,
            0});
			this.stoneColorsNumericUpDown.Minimum = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
			this.stoneColorsNumericUpDown.Name = "stoneColorsNumericUpDown";
			this.stoneColorsNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.stoneColorsNumericUpDown.TabIndex = 6;
			this.stoneColorsNumericUpDown.Value = new System.Decimal(new int[] {
            7,
            0,
            0,
            0});
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.screenPercNumericUpDown);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.colorsNumericUpDown);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.heightNumericUpDown);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.widthNumericUpDown);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 128);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(152, 120);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Столик";
			// 
			// screenPercNumericUpDown
			// 
			this.screenPercNumericUpDown.Location = new System.Drawing.Point(104, 88);
			this.screenPercNumericUpDown.Minimum = new System.Decimal(new int[] {
            50,
            0,
            0,
            0});
			this.screenPercNumericUpDown.Name = "screenPercNumericUpDown";
			this.screenPercNumericUpDown.Size = new System.Drawing.Size(40, 20);
			this.screenPercNumericUpDown.TabIndex = 8;
			this.screenPercNumericUpDown.Value = new System.Decimal(new int[] {
            90,
            0,
            0,
            0});
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 88);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 16);
			this.label9.TabIndex = 7;
			this.label9.Text = "Процент экрана:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.changingCheckBox);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.heapComboBox);
			this.groupBox2.Controls.Add(this.stoneColorsNumericUpDown);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.stonesNumericUpDown);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(168, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(152, 120);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Камни";
			// 
			// changingCheckBox
			// 
			this.changingCheckBox.Checked = true;
			this.changingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.changingCheckBox.Location = new System.Drawing.Point(8, 88);
			this.changingCheckBox.Name = "changingCheckBox";
			this.changingCheckBox.Size = new System.Drawing.Size(136, 24);
			this.changingCheckBox.TabIndex = 19;
			this.changingCheckBox.Text = "Менять количество";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.TabIndex = 18;
			this.label8.Text = "Разброс:";
			// 
			// heapComboBox
			// 
			this.heapComboBox.Items.AddRange(new object[] {
            "Случайно",
            "Куча",
            "Квадрат"});
			this.heapComboBox.Location = new System.Drawing.Point(64, 64);
			this.heapComboBox.Name = "heapComboBox";
			this.heapComboBox.Size = new System.Drawing.Size(80, 21);
			this.heapComboBox.TabIndex = 7;
			this.heapComboBox.Text = "Куча";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.resultCheckBox);
			this.groupBox3.Controls.Add(this.clickAfterCheckBox);
			this.groupBox3.Controls.Add(this.clickBeforeCheckBox);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.timeNumericUpDown);
			this.groupBox3.Controls.Add(this.timeCheckBox);
			this.groupBox3.Location = new System.Drawing.Point(8, 256);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(152, 112);
			this.groupBox3.TabIndex = 19;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Показ";
			// 
			// resultCheckBox
			// 
			this.resultCheckBox.Checked = true;
			this.resultCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.resultCheckBox.Location = new System.Drawing.Point(8, 16);
			this.resultCheckBox.Name = "resultCheckBox";
			this.resultCheckBox.Size = new System.Drawing.Size(128, 16);
			this.resultCheckBox.TabIndex = 13;
			this.resultCheckBox.Text = "Результат";
			// 
			// clickAfterCheckBox
			// 
			this.clickAfterCheckBox.Checked = true;
			this.clickAfterCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.clickAfterCheckBox.Location = new System.Drawing.Point(8, 48);
			this.clickAfterCheckBox.Name = "clickAfterCheckBox";
			this.clickAfterCheckBox.Size = new System.Drawing.Size(128, 16);
			this.clickAfterCheckBox.TabIndex = 9;
			this.clickAfterCheckBox.Text = "Клик после показа";
			// 
			// clickBeforeCheckBox
			// 
			this.clickBeforeCheckBox.Checked = true;
			this.clickBeforeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.clickBeforeCheckBox.Location = new System.Drawing.Point(8, 32);
			this.clickBeforeCheckBox.Name = "clickBeforeCheckBox";
			this.clickBeforeCheckBox.Size = new System.Drawing.Size(128, 16);
			this.clickBeforeCheckBox.TabIndex = 8;
			this.clickBeforeCheckBox.Text = "Клик до показа";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.randomCheckBox);
			this.groupBox4.Controls.Add(this.tossNumericUpDown);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.seedNumericUpDown);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Location = new System.Drawing.Point(168, 256);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(152, 112);
			this.groupBox4.TabIndex = 20;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Прочее";
			// 
			// randomCheckBox
			// 
			this.randomCheckBox.Checked = true;
			this.randomCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.randomCheckBox.Location = new System.Drawing.Point(8, 64);
			this.randomCheckBox.Name = "randomCheckBox";
			this.randomCheckBox.Size = new System.Drawing.Size(136, 24);
			this.randomCheckBox.TabIndex = 15;
			this.randomCheckBox.Text = "Случайный";
			this.randomCheckBox.CheckedChanged += new System.EventHandler(this.randomCheckBox_CheckedChanged);
			// 
			// tossNumericUpDown
			// 
			this.tossNumericUpDown.Location = new System.Drawing.Point(64, 16);
			this.tossNumericUpDown.Maximum = new System.Decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.tossNumericUpDown.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.tossNumericUpDown.Name = "tossNumericUpDown";
			this.tossNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.tossNumericUpDown.TabIndex = 14;
			this.tossNumericUpDown.Value = new System.Decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.TabIndex = 13;
			this.label10.Text = "Бросков:";
			// 
			// aboutButton
			// 
			this.aboutButton.Location = new System.Drawing.Point(8, 376);
			this.aboutButton.Name = "aboutButton";
			this.aboutButton.Size = new System.Drawing.Size(56, 23);
			this.aboutButton.TabIndex = 13;
			this.aboutButton.Text = "Автор";
			this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Location = new System.Drawing.Point(72, 376);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(56, 23);
			this.helpButton.TabIndex = 14;
			this.helpButton.Text = "Помощь";
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// scoreButton
			// 
			this.scoreButton.Location = new System.Drawing.Point(136, 376);
			this.scoreButton.Name = "scoreButton";
			this.scoreButton.Size = new System.Drawing.Size(56, 23);
			this.scoreButton.TabIndex = 21;
			this.scoreButton.Text = "Рекоды";
			this.scoreButton.Click += new System.EventHandler(this.scoreButton_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.deleteSchemaButton);
			this.groupBox5.Controls.Add(this.saveSchemaButton);
			this.groupBox5.Controls.Add(this.selectSchemaButton);
			this.groupBox5.Controls.Add(this.schemasListBox);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(312, 112);
			this.groupBox5.TabIndex = 23;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Схемы игры";
			// 
			// deleteSchemaButton
			// 
			this.deleteSchemaButton.Location = new System.Drawing.Point(232, 80);
			this.deleteSchemaButton.Name = "deleteSchemaButton";
			this.deleteSchemaButton.Size = new System.Drawing.Size(72, 24);
			this.deleteSchemaButton.TabIndex = 3;
			this.deleteSchemaButton.Text = "Удалить";
			this.deleteSchemaButton.Click += new System.EventHandler(this.deleteSchemaButton_Click);
			// 
			// saveSchemaButton
			// 
			this.saveSchemaButton.Location = new System.Drawing.Point(232, 48);
			this.saveSchemaButton.Name = "saveSchemaButton";
			this.saveSchemaButton.Size = new System.Drawing.Size(72, 24);
			this.saveSchemaButton.TabIndex = 2;
			this.saveSchemaButton.Text = "Сохранить";
			this.saveSchemaButton.Click += new System.EventHandler(this.saveSchemaButton_Click);
			// 
			// selectSchemaButton
			// 
			this.selectSchemaButton.Location = new System.Drawing.Point(232, 16);
			this.selectSchemaButton.Name = "selectSchemaButton";
			this.selectSchemaButton.Size = new System.Drawing.Size(72, 24);
			this.selectSchemaButton.TabIndex = 1;
			this.selectSchemaButton.Text = "Выбор";
			this.selectSchemaButton.Click += new System.EventHandler(this.selectSchemaButton_Click);
			// 
			// schemasListBox
			// 
			this.schemasListBox.Location = new System.Drawing.Point(8, 16);
			this.schemasListBox.Name = "schemasListBox";
			this.schemasListBox.Size = new System.Drawing.Size(216, 82);
			this.schemasListBox.TabIndex = 0;
			// 
			// saveSchemaFileDialog
			// 
			this.saveSchemaFileDialog.Filter = "Схемы (*.kts)|*.kts";
			// 
			// SetupForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(330, 407);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.scoreButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.aboutButton);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Exit);
			this.Controls.Add(this.Run);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SetupForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Корейский столик";
			this.Load += new System.EventHandler(this.SetupForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seedNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stonesNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stoneColorsNumericUpDown)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.screenPercNumericUpDown)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tossNumericUpDown)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs this form as the main window, so closing it ends the application's message
			// loop.
			Application.Run(new SetupForm());
		}

		private void Run_Click(object sender, System.EventArgs e)
		{
			// The spinner value is used only when the random box is unchecked.
			int seed = (int)seedNumericUpDown.Value;
			if (randomCheckBox.Checked)
			{
				int start = (int)seedNumericUpDown.Minimum;
				// Covers the spinner's full inclusive range: with Minimum 1 and Maximum 1000000,
				// len is 1000000 and Next gives 0..999999, so seed falls in 1..1000000.
				int len = (int)seedNumericUpDown.Maximum - start + 1;
				Random random = new Random();
				seed = start + random.Next(len);
			}
			// The options are read at the moment of the click. A form shown with ShowDialog is not
			// disposed when it closes, hence the explicit Dispose.
			TableForm form = new TableForm(GetSchema(), seed);
			form.ShowDialog(this);
			form.Dispose();
		}

		private void Exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void timeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs only when the check state changes, so the initial enabled state comes from the
			// designer values, where both start on.
			timeNumericUpDown.Enabled = timeCheckBox.Checked;	
		}

		private void aboutButton_Click(object sender, System.EventArgs e)
		{
			Version v = Assembly.GetAssembly(typeof(SetupForm)).GetName().Version;
			string str = String.Format("(c) 2006-2009 Иванов И.И.\nauthor@mail.example\nВерсия {0}.{1}",
				v.Major, v.Minor);
			MessageBox.Show(this, str, "Автор",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			string str = "Очки начисляються только за камни и их подложки, то есть одно очко за правилное положение камня, второе за правильный цвет камня, а третье за правильный цвет подложки камня.";
			MessageBox.Show(this, str, "Помощь",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private string[] GetSchemaNames()
		{
			// Only files directly in the startup folder are found, not subfolders. With none, the
			// array is empty and the list shows nothing.
			string[] fileNames = Directory.GetFiles(Application.StartupPath, "*.kts");
			string[] res = new string[fileNames.Length];
			for (int i = 0; i < fileNames.Length; ++i)
			{
				res[i] = Path.GetFileNameWithoutExtension(fileNames[i]);
			}
			return res;
		}

		private TableOptions GetSchema()
		{
			TableOptions o = new TableOptions();

			o.percentSize = (int)(screenPercNumericUpDown.Value);
			o.width = (int)(widthNumericUpDown.Value);
			o.height = (int)(heightNumericUpDown.Value);
			o.faceColors = (int)(colorsNumericUpDown.Value);
			// These flags are always set to true and have no control of their own, so SetSchema
			// does not restore them.
			o.checkFaces = true;
			o.checkSquares = true;

			o.stoneCount = (int)(stonesNumericUpDown.Value);
			o.stoneColors = (int)(stoneColorsNumericUpDown.Value);
			o.setFaces = true;
			o.setSquares = true;
			o.setEdges = true;
			o.setAngles = true;
			// The selected index is cast directly, so the order of the combo box items is what
			// maps to HeapMode values.
			o.heapMode = (HeapMode)(heapComboBox.SelectedIndex);
			o.changing = changingCheckBox.Checked;
		
			o.isTime = timeCheckBox.Checked;
			// The spinner holds seconds and the options hold milliseconds; for example, 10 becomes
			// 10000.
			o.timeCount = (int)(timeNumericUpDown.Value) * 1000;
			o.clickBefore = clickBeforeCheckBox.Checked;
			o.clickAfter = clickAfterCheckBox.Checked;
			o.showResultBack = resultCheckBox.Checked;
			o.tosses = (int)(tossNumericUpDown.Value);
		
			return o;
		}
		private void SetSchema(TableOptions o)
		{
			// A NumericUpDown throws ArgumentOutOfRangeException for a value outside its
			// Minimum..Maximum. A schema with width 25 would fail here after the earlier fields
			// were already set.
			screenPercNumericUpDown.Value = o.percentSize;
			widthNumericUpDown.Value = o.width;
			heightNumericUpDown.Value = o.height;
			colorsNumericUpDown.Value = o.faceColors;

			stonesNumericUpDown.Value = o.stoneCount;
			stoneColorsNumericUpDown.Value = o.stoneColors;
			heapComboBox.SelectedIndex = (int)(o.heapMode);
			changingCheckBox.Checked = o.changing;
		
			timeCheckBox.Checked = o.isTime;
			// Integer division back to seconds, so 1500 ms shows as 1.
			timeNumericUpDown.Value = o.timeCount / 1000;
			clickBeforeCheckBox.Checked = o.clickBefore;
			clickAfterCheckBox.Checked = o.clickAfter;
			resultCheckBox.Checked = o.showResultBack;
			tossNumericUpDown.Value = o.tosses;
		}

		private void SetupForm_Load(object sender, System.EventArgs e)
		{
			Version v = Assembly.GetAssembly(typeof(SetupForm)).GetName().Version;
			Text += String.Format(" (v{0}.{1})", v.Major, v.Minor);
			// Binding a string array makes each SelectedItem a plain name string, which the select
			// and delete handlers cast.
			schemasListBox.DataSource = GetSchemaNames();
		}

		private void saveSchemaButton_Click(object sender, System.EventArgs e)
		{
			if (saveSchemaFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The file is written wherever the user chose. Only files saved in the startup
				// folder appear in the refreshed list.
				GetSchema().SaveToXml(saveSchemaFileDialog.FileName);
				schemasListBox.DataSource = GetSchemaNames();
			}
		}

		private void selectSchemaButton_Click(object sender, System.EventArgs e)
		{
			// With no selection, nothing is loaded and the controls keep their values.
			if (schemasListBox.SelectedItem == null) return;

			string file = (string)schemasListBox.SelectedItem;
			// The name is resolved against the startup folder that the list is read from.
			SetSchema(TableOptions.LoadFromXml(Path.Combine(Application.StartupPath, file + ".kts")));
		}

		private void scoreButton_Click(object sender, System.EventArgs e)
		{
			// The records file name is the hex form of the current options' hash code, so a hash
			// of 255 gives "FF.kth". The relative path resolves against the current working
			// directory, not the startup folder.
			string file = GetSchema().GetHashCode().ToString("X") + ".kth";
			if (File.Exists(file))
			{
				HighscoreList list = HighscoreList.LoadFromXml(file);
				HighscoreForm form = new HighscoreForm(list);
				form.ShowDialog(this);
				form.Dispose();
			}
			else
			{
				MessageBox.Show("Для данной схемы нет ни одного рекорда!", "Сообщение",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void deleteSchemaButton_Click(object sender, System.EventArgs e)
		{
			if (schemasListBox.SelectedItem == null) return;

			// Only a Yes answer deletes; No leaves the file and the list as they are.
			if (MessageBox.Show(this, "Вы уверены, что хотите удалить данную схему",
				"Предупреждение", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				string file = (string)schemasListBox.SelectedItem + ".kts";
				// Resolved against the startup folder, like the load path above.
				File.Delete(Path.Combine(Application.StartupPath, file));
				// Rebinding rescans the folder, so the deleted name drops out of the list.
				schemasListBox.DataSource = GetSchemaNames();

			}
		}

		private void randomCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The seed spinner is editable only when random is off; the designer starts it
			// disabled to match the checked box.
			seedNumericUpDown.Enabled = !randomCheckBox.Checked;
		}
	}
}
