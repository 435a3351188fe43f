/*
 * A menu form that opens one of four sub-forms, either from a button click or from a top-row
 * number key 1 to 4, and closes on F9 or the exit button. Every menu button except exit starts
 * disabled, and the Load handler enables those whose permission string appears in
 * XLFunctions.permission. The key handler checks each button's Enabled state, so number keys obey
 * the same permission gate as clicks. Each sub-form is created fresh, shown modally with
 * ShowDialog, and disposed once it closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDA_Bind
{
    public class Form_Collect_Menu_Batch : Form
    {
        private System.Windows.Forms.Button bt_tray_whole;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_box_batch;
        private System.Windows.Forms.Button bt_material_box_tray_batch;
        private Button bt_change_num;
        private Label label1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true only on an explicit Dispose call, so the component container is
            // released then and not from the finalizer path.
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
            this.bt_tray_whole = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_box_batch = new System.Windows.Forms.Button();
            this.bt_material_box_tray_batch = new System.Windows.Forms.Button();
            this.bt_change_num = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_tray_whole
            // 
            this.bt_tray_whole.Enabled = false;
            this.bt_tray_whole.Location = new System.Drawing.Point(45, 147);
            this.bt_tray_whole.Name = "bt_tray_whole";
            this.bt_tray_whole.Size = new System.Drawing.Size(151, 24);
            this.bt_tray_whole.TabIndex = 3;
            this.bt_tray_whole.Text = "03.物托采集(手工)";
            this.bt_tray_whole.Click += new System.EventHandler(this.bt_tray_whole_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(45, 267);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(151, 24);
            this.bt_exit.TabIndex = 4;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_box_batch
            // 
            this.bt_box_batch.Enabled = false;
            this.bt_box_batch.Location = new System.Drawing.Point(45, 99);
            this.bt_box_batch.Name = "bt_box_batch";
            this.bt_box_batch.Size = new System.Drawing.Size(151, 22);
            this.bt_box_batch.TabIndex = 2;
            this.bt_box_batch.Text = "02.装箱采集(手工)";
            this.bt_box_batch.Click += new System.EventHandler(this.bt_box_batch_Click);
            // 
            // bt_material_box_tray_batch
            // 
            this.bt_material_box_tray_batch.Enabled = false;
            this.bt_material_box_tray_batch.Location = new System.Drawing.Point(45, 52);
            this.bt_material_box_tray_batch.Name = "bt_material_box_tray_batch";
            this.bt_material_box_tray_batch.Size = new System.Drawing.Size(151, 24);
            this.bt_material_box_tray_batch.TabIndex = 1;
            this.bt_material_box_tray_batch.Text = "01.物箱托采集(手工)";
            this.bt_material_box_tray_batch.Click += new System.EventHandler(this.bt_material_box_tray_batch_Click);
            // 
            // bt_change_num
            // 
            this.bt_change_num.Enabled = false;
            this.bt_change_num.Location = new System.Drawing.Point(45, 196);
            this.bt_change_num.Name = "bt_change_num";
            this.bt_change_num.Size = new System.Drawing.Size(151, 24);
            this.bt_change_num.TabIndex = 5;
            this.bt_change_num.Text = "04.单品基数修改";
            this.bt_change_num.Click += new System.EventHandler(this.bt_change_num_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(80, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 29);
            this.label1.Text = "在线版";
            // 
            // Form_Collect_Menu_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_change_num);
            this.Controls.Add(this.bt_tray_whole);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_box_batch);
            this.Controls.Add(this.bt_material_box_tray_batch);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Collect_Menu_Batch";
            this.Text = "菜单选项";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Collect_Menu_Batch_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Collect_Menu_Batch_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public Form_Collect_Menu_Batch()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// ShowDialog blocks until the sub-form closes, and a form closed after ShowDialog is not
        /// disposed automatically, so Dispose releases it here.
        /// </summary>
        private void bt_tray_whole_Click(object sender, EventArgs e)
        {
            Form_Main_Tray_Whole form_Main_Tray_Whole = new Form_Main_Tray_Whole();
            form_Main_Tray_Whole.ShowDialog();
            form_Main_Tray_Whole.Dispose();
        }

        private void bt_material_box_tray_batch_Click(object sender, EventArgs e)
        {
            Form_Main_Material_Box_Tray_Batch form_Main_Material_Box_Tray_Batch = new Form_Main_Material_Box_Tray_Batch();
            form_Main_Material_Box_Tray_Batch.ShowDialog();
            form_Main_Material_Box_Tray_Batch.Dispose();
        }

        private void bt_box_batch_Click(object sender, EventArgs e)
        {
            Form_Main_Box_Batch form_Main_Box_Batch = new Form_Main_Box_Batch();
            form_Main_Box_Batch.ShowDialog();
            form_Main_Box_Batch.Dispose();
        }

        private void bt_change_num_Click(object sender, EventArgs e)
        {
            Form form_Main_Change_Num = new Form_Main_Change_Num();
            form_Main_Change_Num.ShowDialog();
            form_Main_Change_Num.Dispose();
        }
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With KeyPreview set to true, this handler runs even while a button has focus.
        /// </summary>
        private void Form_Collect_Menu_Batch_KeyUp(object sender, KeyEventArgs e)
        {
            // F9 works regardless of permissions, and the return skips the digit checks after
            // closing.
            if (e.KeyCode == Keys.F9)
            {
                this.Close();
                return;
            }

            // Keys.D1 is the top-row digit, so numeric-keypad keys do not match here. A digit
            // whose button is disabled falls through with no action, so pressing 2 without its
            // permission does nothing.
            if (e.KeyCode == Keys.D1 && this.bt_material_box_tray_batch.Enabled == true)
            {
                Form_Main_Material_Box_Tray_Batch form_Main_Material_Box_Tray_Batch = new Form_Main_Material_Box_Tray_Batch();
                form_Main_Material_Box_Tray_Batch.ShowDialog();
                form_Main_Material_Box_Tray_Batch.Dispose();
                return;
            }

            if (e.KeyCode == Keys.D2 && this.bt_box_batch.Enabled == true)
            {
                Form_Main_Box_Batch form_Main_Box_Batch = new Form_Main_Box_Batch();
                form_Main_Box_Batch.ShowDialog();
                form_Main_Box_Batch.Dispose();
                return;
            }

            if (e.KeyCode == Keys.D3 && this.bt_tray_whole.Enabled == true)
            {
                Form_Main_Tray_Whole form_Main_Tray_Whole = new Form_Main_Tray_Whole();
                form_Main_Tray_Whole.ShowDialog();
                form_Main_Tray_Whole.Dispose();
                return;
            }

            if (e.KeyCode == Keys.D4 && this.bt_change_num.Enabled == true)
            {
                Form form_Main_Change_Num = new Form_Main_Change_Num();
                form_Main_Change_Num.ShowDialog();
                form_Main_Change_Num.Dispose();
                return;
            }
        }

        /// <summary>
        /// The permission array must be non-null, or foreach throws. If it is empty, all four menu
        /// buttons stay disabled.
        /// </summary>
        private void Form_Collect_Menu_Batch_Load(object sender, EventArgs e)
        {
            //---【权限控制】---start
            string[] myPermissions = XLFunctions.permission;
            foreach (string permission in myPermissions)
            {
                // Matching uses exact, case-sensitive string equality, so a permission with extra
                // whitespace or a different spelling enables nothing. Duplicate entries only set
                // Enabled to true again.
                if (permission == "物箱托绑定作业手工") { this.bt_material_box_tray_batch.Enabled = true; }
                if (permission == "装箱绑定作业手工") { this.bt_box_batch.Enabled = true; }
                if (permission == "物托绑定作业手工") { this.bt_tray_whole.Enabled = true; }
                if (permission == "单品基数修改") { this.bt_change_num.Enabled = true; }
            }
            //---【权限控制】---end
        }
    }
}
