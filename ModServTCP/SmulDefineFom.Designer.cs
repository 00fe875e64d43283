namespace ModServTCP
{
    partial class SmulDefineFom
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmulDefineFom));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.randomRateTextox = new System.Windows.Forms.TextBox();
            this.randomRateTrackBar = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.randomMaxTextox = new System.Windows.Forms.TextBox();
            this.randomMaxTrackBar = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.randomMinTextox = new System.Windows.Forms.TextBox();
            this.randomMinTrackBar = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.randomCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.flipflopRateTextox = new System.Windows.Forms.TextBox();
            this.flipflopRateTrackBar = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.flipflopMaxTextox = new System.Windows.Forms.TextBox();
            this.flipflopMaxTrackBar = new System.Windows.Forms.TrackBar();
            this.label5 = new System.Windows.Forms.Label();
            this.flipflopMinTextox = new System.Windows.Forms.TextBox();
            this.flipflopMinTrackBar = new System.Windows.Forms.TrackBar();
            this.label6 = new System.Windows.Forms.Label();
            this.flipFlopCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rampRateTextox = new System.Windows.Forms.TextBox();
            this.rampRateTrackBar = new System.Windows.Forms.TrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.rampMaxTextox = new System.Windows.Forms.TextBox();
            this.rampMaxTrackBar = new System.Windows.Forms.TrackBar();
            this.label8 = new System.Windows.Forms.Label();
            this.rampMinTextox = new System.Windows.Forms.TextBox();
            this.rampMinTrackBar = new System.Windows.Forms.TrackBar();
            this.label9 = new System.Windows.Forms.Label();
            this.rampCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.autoApplyButton = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.manualTrackBar = new System.Windows.Forms.TrackBar();
            this.manualTextBox = new System.Windows.Forms.TextBox();
            this.manApplyButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.randomRateTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomMaxTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomMinTrackBar)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopRateTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopMaxTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopMinTrackBar)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rampRateTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampMaxTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampMinTrackBar)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manualTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.randomRateTextox);
            this.groupBox1.Controls.Add(this.randomRateTrackBar);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.randomMaxTextox);
            this.groupBox1.Controls.Add(this.randomMaxTrackBar);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.randomMinTextox);
            this.groupBox1.Controls.Add(this.randomMinTrackBar);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.randomCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(6, 19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(148, 275);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // randomRateTextox
            // 
            this.randomRateTextox.Location = new System.Drawing.Point(64, 194);
            this.randomRateTextox.Name = "randomRateTextox";
            this.randomRateTextox.Size = new System.Drawing.Size(78, 20);
            this.randomRateTextox.TabIndex = 9;
            // 
            // randomRateTrackBar
            // 
            this.randomRateTrackBar.Location = new System.Drawing.Point(56, 214);
            this.randomRateTrackBar.Name = "randomRateTrackBar";
            this.randomRateTrackBar.Size = new System.Drawing.Size(86, 45);
            this.randomRateTrackBar.TabIndex = 8;
            this.randomRateTrackBar.Scroll += new System.EventHandler(this.randomRateTrackBar_Scroll);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Rate (ms)";
            // 
            // randomMaxTextox
            // 
            this.randomMaxTextox.Location = new System.Drawing.Point(64, 134);
            this.randomMaxTextox.Name = "randomMaxTextox";
            this.randomMaxTextox.Size = new System.Drawing.Size(78, 20);
            this.randomMaxTextox.TabIndex = 6;
            // 
            // randomMaxTrackBar
            // 
            this.randomMaxTrackBar.Location = new System.Drawing.Point(56, 154);
            this.randomMaxTrackBar.Name = "randomMaxTrackBar";
            this.randomMaxTrackBar.Size = new System.Drawing.Size(86, 45);
            this.randomMaxTrackBar.TabIndex = 5;
            this.randomMaxTrackBar.Scroll += new System.EventHandler(this.randomMaxTrackBar_Scroll);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Max";
            // 
            // randomMinTextox
            // 
            this.randomMinTextox.Location = new System.Drawing.Point(64, 62);
            this.randomMinTextox.Name = "randomMinTextox";
            this.randomMinTextox.Size = new System.Drawing.Size(78, 20);
            this.randomMinTextox.TabIndex = 3;
            // 
            // randomMinTrackBar
            // 
            this.randomMinTrackBar.Location = new System.Drawing.Point(56, 82);
            this.randomMinTrackBar.Name = "randomMinTrackBar";
            this.randomMinTrackBar.Size = new System.Drawing.Size(86, 45);
            this.randomMinTrackBar.TabIndex = 2;
            this.randomMinTrackBar.Scroll += new System.EventHandler(this.randomMinTrackBar_Scroll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Min";
            // 
            // randomCheckBox
            // 
            this.randomCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.randomCheckBox.AutoSize = true;
            this.randomCheckBox.Image = global::ModServTCP.Properties.Resources.Random1;
            this.randomCheckBox.Location = new System.Drawing.Point(6, 19);
            this.randomCheckBox.Name = "randomCheckBox";
            this.randomCheckBox.Size = new System.Drawing.Size(128, 23);
            this.randomCheckBox.TabIndex = 0;
            this.randomCheckBox.Text = "Random Fluctuation";
            this.randomCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.randomCheckBox.UseVisualStyleBackColor = true;
            this.randomCheckBox.CheckedChanged += new System.EventHandler(this.randomCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.flipflopRateTextox);
            this.groupBox2.Controls.Add(this.flipflopRateTrackBar);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.flipflopMaxTextox);
            this.groupBox2.Controls.Add(this.flipflopMaxTrackBar);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.flipflopMinTextox);
            this.groupBox2.Controls.Add(this.flipflopMinTrackBar);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.flipFlopCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(160, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(148, 275);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // flipflopRateTextox
            // 
            this.flipflopRateTextox.Location = new System.Drawing.Point(64, 194);
            this.flipflopRateTextox.Name = "flipflopRateTextox";
            this.flipflopRateTextox.Size = new System.Drawing.Size(78, 20);
            this.flipflopRateTextox.TabIndex = 18;
            // 
            // flipflopRateTrackBar
            // 
            this.flipflopRateTrackBar.Location = new System.Drawing.Point(56, 214);
            this.flipflopRateTrackBar.Name = "flipflopRateTrackBar";
            this.flipflopRateTrackBar.Size = new System.Drawing.Size(86, 45);
            this.flipflopRateTrackBar.TabIndex = 17;
            this.flipflopRateTrackBar.Scroll += new System.EventHandler(this.flipflopRateTrackBar_Scroll);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 200);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Rate (ms)";
            // 
            // flipflopMaxTextox
            // 
            this.flipflopMaxTextox.Location = new System.Drawing.Point(64, 134);
            this.flipflopMaxTextox.Name = "flipflopMaxTextox";
            this.flipflopMaxTextox.Size = new System.Drawing.Size(78, 20);
            this.flipflopMaxTextox.TabIndex = 15;
            // 
            // flipflopMaxTrackBar
            // 
            this.flipflopMaxTrackBar.Location = new System.Drawing.Point(56, 154);
            this.flipflopMaxTrackBar.Name = "flipflopMaxTrackBar";
            this.flipflopMaxTrackBar.Size = new System.Drawing.Size(86, 45);
            this.flipflopMaxTrackBar.TabIndex = 14;
            this.flipflopMaxTrackBar.Scroll += new System.EventHandler(this.flipflopMaxTrackBar_Scroll);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Max";
            // 
            // flipflopMinTextox
            // 
            this.flipflopMinTextox.Location = new System.Drawing.Point(64, 62);
            this.flipflopMinTextox.Name = "flipflopMinTextox";
            this.flipflopMinTextox.Size = new System.Drawing.Size(78, 20);
            this.flipflopMinTextox.TabIndex = 12;
            // 
            // flipflopMinTrackBar
            // 
            this.flipflopMinTrackBar.Location = new System.Drawing.Point(56, 82);
            this.flipflopMinTrackBar.Name = "flipflopMinTrackBar";
            this.flipflopMinTrackBar.Size = new System.Drawing.Size(86, 45);
            this.flipflopMinTrackBar.TabIndex = 11;
            this.flipflopMinTrackBar.Scroll += new System.EventHandler(this.flipflopMinTrackBar_Scroll);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Min";
            // 
            // flipFlopCheckBox
            // 
            this.flipFlopCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.flipFlopCheckBox.AutoSize = true;
            this.flipFlopCheckBox.Image = global::ModServTCP.Properties.Resources.Flipflop;
            this.flipFlopCheckBox.Location = new System.Drawing.Point(6, 19);
            this.flipFlopCheckBox.Name = "flipFlopCheckBox";
            this.flipFlopCheckBox.Size = new System.Drawing.Size(129, 23);
            this.flipFlopCheckBox.TabIndex = 1;
            this.flipFlopCheckBox.Text = "Flip Flop                   ";
            this.flipFlopCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.flipFlopCheckBox.UseVisualStyleBackColor = true;
            this.flipFlopCheckBox.CheckedChanged += new System.EventHandler(this.flipFlopCheckBox_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rampRateTextox);
            this.groupBox3.Controls.Add(this.rampRateTrackBar);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.rampMaxTextox);
            this.groupBox3.Controls.Add(this.rampMaxTrackBar);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.rampMinTextox);
            this.groupBox3.Controls.Add(this.rampMinTrackBar);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.rampCheckBox);
            this.groupBox3.Location = new System.Drawing.Point(314, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(148, 275);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            // 
            // rampRateTextox
            // 
            this.rampRateTextox.Location = new System.Drawing.Point(64, 194);
            this.rampRateTextox.Name = "rampRateTextox";
            this.rampRateTextox.Size = new System.Drawing.Size(78, 20);
            this.rampRateTextox.TabIndex = 18;
            // 
            // rampRateTrackBar
            // 
            this.rampRateTrackBar.Location = new System.Drawing.Point(56, 214);
            this.rampRateTrackBar.Name = "rampRateTrackBar";
            this.rampRateTrackBar.Size = new System.Drawing.Size(86, 45);
            this.rampRateTrackBar.TabIndex = 17;
            this.rampRateTrackBar.Scroll += new System.EventHandler(this.rampRateTrackBar_Scroll);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 200);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Rate (ms)";
            // 
            // rampMaxTextox
            // 
            this.rampMaxTextox.Location = new System.Drawing.Point(64, 134);
            this.rampMaxTextox.Name = "rampMaxTextox";
            this.rampMaxTextox.Size = new System.Drawing.Size(78, 20);
            this.rampMaxTextox.TabIndex = 15;
            // 
            // rampMaxTrackBar
            // 
            this.rampMaxTrackBar.Location = new System.Drawing.Point(56, 154);
            this.rampMaxTrackBar.Name = "rampMaxTrackBar";
            this.rampMaxTrackBar.Size = new System.Drawing.Size(86, 45);
            this.rampMaxTrackBar.TabIndex = 14;
            this.rampMaxTrackBar.Scroll += new System.EventHandler(this.rampMaxTrackBar_Scroll);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 140);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "Max";
            // 
            // rampMinTextox
            // 
            this.rampMinTextox.Location = new System.Drawing.Point(64, 62);
            this.rampMinTextox.Name = "rampMinTextox";
            this.rampMinTextox.Size = new System.Drawing.Size(78, 20);
            this.rampMinTextox.TabIndex = 12;
            // 
            // rampMinTrackBar
            // 
            this.rampMinTrackBar.Location = new System.Drawing.Point(56, 82);
            this.rampMinTrackBar.Name = "rampMinTrackBar";
            this.rampMinTrackBar.Size = new System.Drawing.Size(86, 45);
            this.rampMinTrackBar.TabIndex = 11;
            this.rampMinTrackBar.Scroll += new System.EventHandler(this.rampMinTrackBar_Scroll);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 61);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Min";
            // 
            // rampCheckBox
            // 
            this.rampCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.rampCheckBox.AutoSize = true;
            this.rampCheckBox.Image = global::ModServTCP.Properties.Resources.Ramp;
            this.rampCheckBox.Location = new System.Drawing.Point(6, 19);
            this.rampCheckBox.Name = "rampCheckBox";
            this.rampCheckBox.Size = new System.Drawing.Size(130, 23);
            this.rampCheckBox.TabIndex = 2;
            this.rampCheckBox.Text = "Ramp                       ";
            this.rampCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rampCheckBox.UseVisualStyleBackColor = true;
            this.rampCheckBox.CheckedChanged += new System.EventHandler(this.rampCheckBox_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.autoApplyButton);
            this.groupBox4.Controls.Add(this.groupBox1);
            this.groupBox4.Controls.Add(this.groupBox3);
            this.groupBox4.Controls.Add(this.groupBox2);
            this.groupBox4.Location = new System.Drawing.Point(12, 121);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(474, 345);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Automatic Operation";
            // 
            // autoApplyButton
            // 
            this.autoApplyButton.Image = global::ModServTCP.Properties.Resources.Ok;
            this.autoApplyButton.Location = new System.Drawing.Point(6, 300);
            this.autoApplyButton.Name = "autoApplyButton";
            this.autoApplyButton.Size = new System.Drawing.Size(75, 23);
            this.autoApplyButton.TabIndex = 3;
            this.autoApplyButton.Text = "OK";
            this.autoApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.autoApplyButton.UseVisualStyleBackColor = true;
            this.autoApplyButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.manualTrackBar);
            this.groupBox5.Controls.Add(this.manualTextBox);
            this.groupBox5.Controls.Add(this.manApplyButton);
            this.groupBox5.Location = new System.Drawing.Point(12, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(474, 97);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Manual Operation";
            // 
            // manualTrackBar
            // 
            this.manualTrackBar.Location = new System.Drawing.Point(339, 45);
            this.manualTrackBar.Name = "manualTrackBar";
            this.manualTrackBar.Size = new System.Drawing.Size(111, 45);
            this.manualTrackBar.TabIndex = 2;
            this.manualTrackBar.Scroll += new System.EventHandler(this.manualTrackBar_Scroll);
            // 
            // manualTextBox
            // 
            this.manualTextBox.Location = new System.Drawing.Point(339, 19);
            this.manualTextBox.Name = "manualTextBox";
            this.manualTextBox.Size = new System.Drawing.Size(111, 20);
            this.manualTextBox.TabIndex = 1;
            // 
            // manApplyButton
            // 
            this.manApplyButton.Image = global::ModServTCP.Properties.Resources.Ok;
            this.manApplyButton.Location = new System.Drawing.Point(6, 45);
            this.manApplyButton.Name = "manApplyButton";
            this.manApplyButton.Size = new System.Drawing.Size(75, 23);
            this.manApplyButton.TabIndex = 0;
            this.manApplyButton.Text = "OK";
            this.manApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.manApplyButton.UseVisualStyleBackColor = true;
            this.manApplyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // SmulDefineFom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 479);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SmulDefineFom";
            this.Text = "Point Simulation Definition";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.randomRateTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomMaxTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.randomMinTrackBar)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopRateTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopMaxTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flipflopMinTrackBar)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rampRateTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampMaxTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampMinTrackBar)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manualTrackBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.CheckBox randomCheckBox;
        private System.Windows.Forms.CheckBox flipFlopCheckBox;
        private System.Windows.Forms.CheckBox rampCheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TrackBar randomMinTrackBar;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox randomRateTextox;
        private System.Windows.Forms.TrackBar randomRateTrackBar;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox randomMaxTextox;
        private System.Windows.Forms.TrackBar randomMaxTrackBar;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox randomMinTextox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox flipflopRateTextox;
        private System.Windows.Forms.TrackBar flipflopRateTrackBar;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox flipflopMaxTextox;
        private System.Windows.Forms.TrackBar flipflopMaxTrackBar;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox flipflopMinTextox;
        private System.Windows.Forms.TrackBar flipflopMinTrackBar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox rampRateTextox;
        private System.Windows.Forms.TrackBar rampRateTrackBar;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox rampMaxTextox;
        private System.Windows.Forms.TrackBar rampMaxTrackBar;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox rampMinTextox;
        private System.Windows.Forms.TrackBar rampMinTrackBar;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TrackBar manualTrackBar;
        private System.Windows.Forms.TextBox manualTextBox;
        private System.Windows.Forms.Button manApplyButton;
        private System.Windows.Forms.Button autoApplyButton;
    }
}
