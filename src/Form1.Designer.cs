namespace PSoC1term
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            this.buttonTerm = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelHexFilename = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.progressBarWrite = new System.Windows.Forms.ProgressBar();
            this.labelConnectStatus = new System.Windows.Forms.Label();
            this.textBoxTerm = new System.Windows.Forms.TextBox();
            this.comboBoxCOMport = new System.Windows.Forms.ComboBox();
            this.checkBoxTermBinary = new System.Windows.Forms.CheckBox();
            this.textBoxTermBinarySend = new System.Windows.Forms.TextBox();
            this.buttonTermBinarySend = new System.Windows.Forms.Button();
            this.comboBoxBaudWrite = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxBaudTerm = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton27443 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButton29466 = new System.Windows.Forms.RadioButton();
            this.textBoxTermR = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonTermClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serialPort
            // 
            this.serialPort.BaudRate = 115200;
            this.serialPort.DtrEnable = true;
            this.serialPort.ReadTimeout = 1000;
            this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            // 
            // buttonTerm
            // 
            this.buttonTerm.Location = new System.Drawing.Point(182, 126);
            this.buttonTerm.Name = "buttonTerm";
            this.buttonTerm.Size = new System.Drawing.Size(90, 22);
            this.buttonTerm.TabIndex = 1;
            this.buttonTerm.Text = "Term Open";
            this.buttonTerm.UseVisualStyleBackColor = true;
            this.buttonTerm.Click += new System.EventHandler(this.buttonTerm_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Location = new System.Drawing.Point(310, 126);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(74, 22);
            this.buttonQuit.TabIndex = 2;
            this.buttonQuit.Text = "Quit";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // buttonOpenFile
            // 
            this.buttonOpenFile.Location = new System.Drawing.Point(158, 33);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Size = new System.Drawing.Size(73, 20);
            this.buttonOpenFile.TabIndex = 3;
            this.buttonOpenFile.Text = "HEX File";
            this.buttonOpenFile.UseVisualStyleBackColor = true;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // labelHexFilename
            // 
            this.labelHexFilename.AutoSize = true;
            this.labelHexFilename.Location = new System.Drawing.Point(237, 37);
            this.labelHexFilename.Name = "labelHexFilename";
            this.labelHexFilename.Size = new System.Drawing.Size(31, 12);
            this.labelHexFilename.TabIndex = 4;
            this.labelHexFilename.Text = "(null)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "COM";
            // 
            // buttonWrite
            // 
            this.buttonWrite.Enabled = false;
            this.buttonWrite.Location = new System.Drawing.Point(24, 89);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(74, 20);
            this.buttonWrite.TabIndex = 7;
            this.buttonWrite.Text = "Write";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // progressBarWrite
            // 
            this.progressBarWrite.Location = new System.Drawing.Point(104, 89);
            this.progressBarWrite.Name = "progressBarWrite";
            this.progressBarWrite.Size = new System.Drawing.Size(168, 20);
            this.progressBarWrite.TabIndex = 8;
            // 
            // labelConnectStatus
            // 
            this.labelConnectStatus.AutoSize = true;
            this.labelConnectStatus.Location = new System.Drawing.Point(308, 93);
            this.labelConnectStatus.Name = "labelConnectStatus";
            this.labelConnectStatus.Size = new System.Drawing.Size(31, 12);
            this.labelConnectStatus.TabIndex = 9;
            this.labelConnectStatus.Text = "(null)";
            // 
            // textBoxTerm
            // 
            this.textBoxTerm.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxTerm.Location = new System.Drawing.Point(12, 205);
            this.textBoxTerm.Multiline = true;
            this.textBoxTerm.Name = "textBoxTerm";
            this.textBoxTerm.Size = new System.Drawing.Size(181, 117);
            this.textBoxTerm.TabIndex = 10;
            this.textBoxTerm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxTerm_KeyUp);
            this.textBoxTerm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTerm_KeyPress);
            // 
            // comboBoxCOMport
            // 
            this.comboBoxCOMport.FormattingEnabled = true;
            this.comboBoxCOMport.Location = new System.Drawing.Point(57, 8);
            this.comboBoxCOMport.Name = "comboBoxCOMport";
            this.comboBoxCOMport.Size = new System.Drawing.Size(327, 20);
            this.comboBoxCOMport.TabIndex = 11;
            this.comboBoxCOMport.SelectedIndexChanged += new System.EventHandler(this.comboBoxCOMport_SelectedIndexChanged);
            // 
            // checkBoxTermBinary
            // 
            this.checkBoxTermBinary.AutoSize = true;
            this.checkBoxTermBinary.Location = new System.Drawing.Point(24, 162);
            this.checkBoxTermBinary.Name = "checkBoxTermBinary";
            this.checkBoxTermBinary.Size = new System.Drawing.Size(57, 16);
            this.checkBoxTermBinary.TabIndex = 12;
            this.checkBoxTermBinary.Text = "Binary";
            this.checkBoxTermBinary.UseVisualStyleBackColor = true;
            this.checkBoxTermBinary.CheckedChanged += new System.EventHandler(this.checkBoxTermBinary_CheckedChanged);
            // 
            // textBoxTermBinarySend
            // 
            this.textBoxTermBinarySend.Enabled = false;
            this.textBoxTermBinarySend.Location = new System.Drawing.Point(87, 160);
            this.textBoxTermBinarySend.Name = "textBoxTermBinarySend";
            this.textBoxTermBinarySend.Size = new System.Drawing.Size(217, 19);
            this.textBoxTermBinarySend.TabIndex = 13;
            this.textBoxTermBinarySend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTermBinarySend_KeyPress);
            // 
            // buttonTermBinarySend
            // 
            this.buttonTermBinarySend.Location = new System.Drawing.Point(310, 160);
            this.buttonTermBinarySend.Name = "buttonTermBinarySend";
            this.buttonTermBinarySend.Size = new System.Drawing.Size(74, 22);
            this.buttonTermBinarySend.TabIndex = 14;
            this.buttonTermBinarySend.Text = "Send";
            this.buttonTermBinarySend.UseVisualStyleBackColor = true;
            this.buttonTermBinarySend.Click += new System.EventHandler(this.buttonTermBinarySend_Click);
            // 
            // comboBoxBaudWrite
            // 
            this.comboBoxBaudWrite.FormattingEnabled = true;
            this.comboBoxBaudWrite.Location = new System.Drawing.Point(87, 34);
            this.comboBoxBaudWrite.Name = "comboBoxBaudWrite";
            this.comboBoxBaudWrite.Size = new System.Drawing.Size(65, 20);
            this.comboBoxBaudWrite.TabIndex = 15;
            this.comboBoxBaudWrite.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaudWrite_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "Baud(Write)";
            // 
            // comboBoxBaudTerm
            // 
            this.comboBoxBaudTerm.FormattingEnabled = true;
            this.comboBoxBaudTerm.Location = new System.Drawing.Point(93, 128);
            this.comboBoxBaudTerm.Name = "comboBoxBaudTerm";
            this.comboBoxBaudTerm.Size = new System.Drawing.Size(63, 20);
            this.comboBoxBaudTerm.TabIndex = 17;
            this.comboBoxBaudTerm.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaudTerm_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 18;
            this.label3.Text = "Baud(Term)";
            // 
            // radioButton27443
            // 
            this.radioButton27443.AutoSize = true;
            this.radioButton27443.Checked = true;
            this.radioButton27443.Location = new System.Drawing.Point(93, 61);
            this.radioButton27443.Name = "radioButton27443";
            this.radioButton27443.Size = new System.Drawing.Size(82, 16);
            this.radioButton27443.TabIndex = 19;
            this.radioButton27443.TabStop = true;
            this.radioButton27443.Text = "CY8C27443";
            this.radioButton27443.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "PSoC1 type:";
            // 
            // radioButton29466
            // 
            this.radioButton29466.AutoSize = true;
            this.radioButton29466.Location = new System.Drawing.Point(190, 61);
            this.radioButton29466.Name = "radioButton29466";
            this.radioButton29466.Size = new System.Drawing.Size(82, 16);
            this.radioButton29466.TabIndex = 21;
            this.radioButton29466.Text = "CY8C29466";
            this.radioButton29466.UseVisualStyleBackColor = true;
            // 
            // textBoxTermR
            // 
            this.textBoxTermR.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxTermR.Location = new System.Drawing.Point(203, 205);
            this.textBoxTermR.Multiline = true;
            this.textBoxTermR.Name = "textBoxTermR";
            this.textBoxTermR.ReadOnly = true;
            this.textBoxTermR.Size = new System.Drawing.Size(181, 117);
            this.textBoxTermR.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(85, 191);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 12);
            this.label5.TabIndex = 23;
            this.label5.Text = "Sending";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(267, 190);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 12);
            this.label6.TabIndex = 24;
            this.label6.Text = "Receiving";
            // 
            // buttonTermClear
            // 
            this.buttonTermClear.Location = new System.Drawing.Point(179, 181);
            this.buttonTermClear.Name = "buttonTermClear";
            this.buttonTermClear.Size = new System.Drawing.Size(52, 22);
            this.buttonTermClear.TabIndex = 25;
            this.buttonTermClear.Text = "Clear";
            this.buttonTermClear.UseVisualStyleBackColor = true;
            this.buttonTermClear.Click += new System.EventHandler(this.buttonTermClear_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 334);
            this.Controls.Add(this.buttonTermClear);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxTermR);
            this.Controls.Add(this.radioButton29466);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioButton27443);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxBaudTerm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxBaudWrite);
            this.Controls.Add(this.buttonTermBinarySend);
            this.Controls.Add(this.textBoxTermBinarySend);
            this.Controls.Add(this.checkBoxTermBinary);
            this.Controls.Add(this.comboBoxCOMport);
            this.Controls.Add(this.textBoxTerm);
            this.Controls.Add(this.labelConnectStatus);
            this.Controls.Add(this.progressBarWrite);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelHexFilename);
            this.Controls.Add(this.buttonOpenFile);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonTerm);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "PSoC1 Terminal v2.0";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.IO.Ports.SerialPort serialPort;
        private System.Windows.Forms.Button buttonTerm;
        private System.Windows.Forms.Button buttonQuit;
        private System.Windows.Forms.Button buttonOpenFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label labelHexFilename;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.ProgressBar progressBarWrite;
        private System.Windows.Forms.Label labelConnectStatus;
        private System.Windows.Forms.TextBox textBoxTerm;
        private System.Windows.Forms.ComboBox comboBoxCOMport;
        private System.Windows.Forms.CheckBox checkBoxTermBinary;
        private System.Windows.Forms.TextBox textBoxTermBinarySend;
        private System.Windows.Forms.Button buttonTermBinarySend;
        private System.Windows.Forms.ComboBox comboBoxBaudWrite;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxBaudTerm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButton27443;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButton29466;
        private System.Windows.Forms.TextBox textBoxTermR;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonTermClear;
    }
}
