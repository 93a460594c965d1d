namespace BelriVio
{
    partial class Linkage_data
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Linkage_data));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker4 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker5 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker6 = new System.ComponentModel.BackgroundWorker();
            this.txtDisplayImport1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDisplayImport2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDisplayImport3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDisplayImport4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDisplayImport5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDisplayImport6 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.txtDisplayExport1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.backgroundWorker7 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker8 = new System.ComponentModel.BackgroundWorker();
            this.txtDisplayExport2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtDisplayExport3 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.backgroundWorker9 = new System.ComponentModel.BackgroundWorker();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.timerImport = new System.Windows.Forms.Timer(this.components);
            this.timerExport = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            // 
            // backgroundWorker4
            // 
            this.backgroundWorker4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker4_DoWork);
            // 
            // backgroundWorker5
            // 
            this.backgroundWorker5.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker5_DoWork);
            // 
            // backgroundWorker6
            // 
            this.backgroundWorker6.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker6_DoWork);
            // 
            // txtDisplayImport1
            // 
            this.txtDisplayImport1.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport1.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport1.Location = new System.Drawing.Point(23, 86);
            this.txtDisplayImport1.Multiline = true;
            this.txtDisplayImport1.Name = "txtDisplayImport1";
            this.txtDisplayImport1.ReadOnly = true;
            this.txtDisplayImport1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport1.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(25, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(238, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "MRP factory master information";
            // 
            // txtDisplayImport2
            // 
            this.txtDisplayImport2.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport2.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport2.Location = new System.Drawing.Point(282, 86);
            this.txtDisplayImport2.Multiline = true;
            this.txtDisplayImport2.Name = "txtDisplayImport2";
            this.txtDisplayImport2.ReadOnly = true;
            this.txtDisplayImport2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport2.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport2.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label2.Location = new System.Drawing.Point(284, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(197, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Supplier name information";
            // 
            // txtDisplayImport3
            // 
            this.txtDisplayImport3.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport3.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport3.Location = new System.Drawing.Point(548, 86);
            this.txtDisplayImport3.Multiline = true;
            this.txtDisplayImport3.Name = "txtDisplayImport3";
            this.txtDisplayImport3.ReadOnly = true;
            this.txtDisplayImport3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport3.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport3.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label3.Location = new System.Drawing.Point(548, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(183, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Item master information";
            // 
            // txtDisplayImport4
            // 
            this.txtDisplayImport4.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport4.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport4.Location = new System.Drawing.Point(25, 381);
            this.txtDisplayImport4.Multiline = true;
            this.txtDisplayImport4.Name = "txtDisplayImport4";
            this.txtDisplayImport4.ReadOnly = true;
            this.txtDisplayImport4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport4.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport4.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label4.Location = new System.Drawing.Point(25, 351);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(208, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Bucket quantity information";
            // 
            // txtDisplayImport5
            // 
            this.txtDisplayImport5.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport5.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport5.Location = new System.Drawing.Point(284, 381);
            this.txtDisplayImport5.Multiline = true;
            this.txtDisplayImport5.Name = "txtDisplayImport5";
            this.txtDisplayImport5.ReadOnly = true;
            this.txtDisplayImport5.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport5.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport5.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label5.Location = new System.Drawing.Point(284, 351);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(202, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Purchase order information";
            // 
            // txtDisplayImport6
            // 
            this.txtDisplayImport6.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayImport6.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayImport6.Location = new System.Drawing.Point(548, 381);
            this.txtDisplayImport6.Multiline = true;
            this.txtDisplayImport6.Name = "txtDisplayImport6";
            this.txtDisplayImport6.ReadOnly = true;
            this.txtDisplayImport6.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayImport6.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayImport6.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label6.Location = new System.Drawing.Point(548, 351);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(235, 20);
            this.label6.TabIndex = 11;
            this.label6.Text = "Delivery instruction information";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label7.Location = new System.Drawing.Point(12, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 38);
            this.label7.TabIndex = 12;
            this.label7.Text = "Import";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Location = new System.Drawing.Point(810, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(11, 621);
            this.panel1.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label8.Location = new System.Drawing.Point(841, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 38);
            this.label8.TabIndex = 14;
            this.label8.Text = "Export";
            // 
            // txtDisplayExport1
            // 
            this.txtDisplayExport1.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayExport1.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayExport1.Location = new System.Drawing.Point(841, 86);
            this.txtDisplayExport1.Multiline = true;
            this.txtDisplayExport1.Name = "txtDisplayExport1";
            this.txtDisplayExport1.ReadOnly = true;
            this.txtDisplayExport1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayExport1.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayExport1.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label9.Location = new System.Drawing.Point(843, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(156, 20);
            this.label9.TabIndex = 16;
            this.label9.Text = "Inbound information";
            // 
            // backgroundWorker7
            // 
            this.backgroundWorker7.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker7_DoWork);
            // 
            // backgroundWorker8
            // 
            this.backgroundWorker8.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker8_DoWork);
            // 
            // txtDisplayExport2
            // 
            this.txtDisplayExport2.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayExport2.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayExport2.Location = new System.Drawing.Point(1091, 86);
            this.txtDisplayExport2.Multiline = true;
            this.txtDisplayExport2.Name = "txtDisplayExport2";
            this.txtDisplayExport2.ReadOnly = true;
            this.txtDisplayExport2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayExport2.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayExport2.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label10.Location = new System.Drawing.Point(1091, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(168, 20);
            this.label10.TabIndex = 18;
            this.label10.Text = "Outbound information";
            // 
            // txtDisplayExport3
            // 
            this.txtDisplayExport3.BackColor = System.Drawing.SystemColors.Window;
            this.txtDisplayExport3.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtDisplayExport3.Location = new System.Drawing.Point(843, 381);
            this.txtDisplayExport3.Multiline = true;
            this.txtDisplayExport3.Name = "txtDisplayExport3";
            this.txtDisplayExport3.ReadOnly = true;
            this.txtDisplayExport3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDisplayExport3.Size = new System.Drawing.Size(240, 249);
            this.txtDisplayExport3.TabIndex = 19;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label11.Location = new System.Drawing.Point(843, 351);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(166, 20);
            this.label11.TabIndex = 20;
            this.label11.Text = "Inventory information";
            // 
            // backgroundWorker9
            // 
            this.backgroundWorker9.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker9_DoWork);
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnClear.Location = new System.Drawing.Point(1202, 380);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(129, 74);
            this.btnClear.TabIndex = 21;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnExit.Location = new System.Drawing.Point(1202, 556);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(129, 74);
            this.btnExit.TabIndex = 22;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timerImport
            // 
            this.timerImport.Tick += new System.EventHandler(this.timerImport_Tick);
            // 
            // timerExport
            // 
            this.timerExport.Tick += new System.EventHandler(this.timerExport_Tick);
            // 
            // Linkage_data
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1343, 653);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtDisplayExport3);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtDisplayExport2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtDisplayExport1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtDisplayImport6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtDisplayImport5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDisplayImport4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDisplayImport3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDisplayImport2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDisplayImport1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Linkage_data";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Linkage data V.1.0.1";
            this.Load += new System.EventHandler(this.Linkage_data_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.ComponentModel.BackgroundWorker backgroundWorker4;
        private System.ComponentModel.BackgroundWorker backgroundWorker5;
        private System.ComponentModel.BackgroundWorker backgroundWorker6;
        private System.Windows.Forms.TextBox txtDisplayImport1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDisplayImport2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDisplayImport3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDisplayImport4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDisplayImport5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDisplayImport6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtDisplayExport1;
        private System.Windows.Forms.Label label9;
        private System.ComponentModel.BackgroundWorker backgroundWorker7;
        private System.ComponentModel.BackgroundWorker backgroundWorker8;
        private System.Windows.Forms.TextBox txtDisplayExport2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtDisplayExport3;
        private System.Windows.Forms.Label label11;
        private System.ComponentModel.BackgroundWorker backgroundWorker9;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timerImport;
        private System.Windows.Forms.Timer timerExport;
    }
}
