namespace PDA_Bind {
    public partial class Form_Main_Box_Batch : global::System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_material_sap_name;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lb_material_sap;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_box_detail;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_material_num;
        private System.Windows.Forms.Label lb_package_num;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TextBox txt_scan;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_box_detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.lb_package_num = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(212, 136);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(25, 20);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "箱码";
            this.columnHeader1.Width = 191;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(117, 136);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(78, 82);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(159, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 20);
            this.label3.Text = "箱       码:";
            // 
            // lb_material_sap_name
            // 
            this.lb_material_sap_name.Location = new System.Drawing.Point(78, 55);
            this.lb_material_sap_name.Name = "lb_material_sap_name";
            this.lb_material_sap_name.Size = new System.Drawing.Size(160, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "物料名称:";
            // 
            // lb_material_sap
            // 
            this.lb_material_sap.Location = new System.Drawing.Point(78, 29);
            this.lb_material_sap.Name = "lb_material_sap";
            this.lb_material_sap.Size = new System.Drawing.Size(160, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Text = "物料编号:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(78, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(3, 299);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 40;
            this.bt_submit.Text = "F4.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(166, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 41;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_box_detail
            // 
            this.lv_box_detail.Columns.Add(this.columnHeader1);
            this.lv_box_detail.Columns.Add(this.columnHeader2);
            this.lv_box_detail.FullRowSelect = true;
            this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_box_detail.Location = new System.Drawing.Point(4, 159);
            this.lv_box_detail.Name = "lv_box_detail";
            this.lv_box_detail.Size = new System.Drawing.Size(234, 134);
            this.lv_box_detail.TabIndex = 39;
            this.lv_box_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "数量";
            this.columnHeader2.Width = 40;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 20);
            this.label5.Text = "箱码清单:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(4, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 20);
            this.label6.Text = "数       量:";
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(78, 108);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(33, 21);
            this.txt_material_num.TabIndex = 44;
            // 
            // lb_package_num
            // 
            this.lb_package_num.Location = new System.Drawing.Point(184, 108);
            this.lb_package_num.Name = "lb_package_num";
            this.lb_package_num.Size = new System.Drawing.Size(25, 20);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(117, 109);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(66, 20);
            this.label10.Text = "包装基数:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(180, 0);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(57, 21);
            this.txt_scan.TabIndex = 57;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Box_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_package_num);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_sap_name);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lb_material_sap);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_box_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Box_Batch";
            this.Text = "物箱采集手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Box_Batch_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Box_Batch_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Box_Batch_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
