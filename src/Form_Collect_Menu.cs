/*
 * Presents a menu of four data-collection jobs and opens the chosen one as a modal dialog. Every
 * job button starts disabled, and the Load handler enables only those whose permission string
 * appears in XLFunctions.permission. A job can be started by clicking its button or by pressing
 * the digits 1 to 4, and the key path checks the same Enabled flags, so it grants nothing the
 * buttons do not. F9 or the exit button closes the menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PDA_Bind
{
    public class Form_Collect_Menu : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button bt_material_box_tray;
        private System.Windows.Forms.Button bt_box_tray;
        private System.Windows.Forms.Button bt_material_box_Serial;
        private System.Windows.Forms.Button bt_material_tray_serial;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        public Form_Collect_Menu()
        {
            this.InitializeComponent();
        }

        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ShowDialog blocks until the opened form closes, so the menu stays behind it and
        /// reappears afterwards.
        /// </summary>
        private void bt_material_box_tray_Click(object sender, System.EventArgs e)
        {
            Form_Main_Material_Box_Tray_Serial form = new Form_Main_Material_Box_Tray_Serial();
            form.ShowDialog();
        }
        private void bt_material_box_Serial_Click(object sender, System.EventArgs e)
        {
            Form_Main_Material_Box_Serial form = new Form_Main_Material_Box_Serial();
            form.ShowDialog();
        }

        private void bt_box_tray_Click(object sender, System.EventArgs e)
        {
            Form_Main_Box_Tray form = new Form_Main_Box_Tray();
            form.ShowDialog();
        }

        private void bt_material_tray_serial_Click(object sender, System.EventArgs e)
        {
            Form_Main_Material_Tray_Serial form = new Form_Main_Material_Tray_Serial();
            form.ShowDialog();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this handler sees key releases even while a
        /// button has focus. Each digit checks its button's Enabled flag, so a job denied at load
        /// cannot be opened from the keypad either.
        /// </summary>
        private void Form_Collect_Menu_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if (Keys.D1 == e.KeyCode && this.bt_material_box_tray.Enabled)
            {
                Form_Main_Material_Box_Tray_Serial form = new Form_Main_Material_Box_Tray_Serial();
                form.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && this.bt_material_box_Serial.Enabled)
            {
                Form_Main_Material_Box_Serial form = new Form_Main_Material_Box_Serial();
                form.ShowDialog();
            }
            else if (Keys.D3 == e.KeyCode && this.bt_box_tray.Enabled)
            {
                Form_Main_Box_Tray form = new Form_Main_Box_Tray();
                form.ShowDialog();
            }
            else if (Keys.D4 == e.KeyCode && this.bt_material_tray_serial.Enabled)
            {
                Form_Main_Material_Tray_Serial form = new Form_Main_Material_Tray_Serial();
                form.ShowDialog();
            }
        }

        private void Form_Collect_Menu_Load(object sender, System.EventArgs e)
        {
             // Matching is by exact string equality. A duplicate entry just sets true again, and
             // an empty list leaves every job button disabled. Nothing here disables a button, so
             // enabling only accumulates.
             foreach (string str in XLFunctions.permission)
            {
              
                if("物箱托绑定作业"==str)this.bt_material_box_tray.Enabled = true;
                if ("装箱绑定作业" == str) this.bt_material_box_Serial.Enabled = true;
                if ("箱托绑定作业" == str) this.bt_box_tray.Enabled = true;
                if ("物托绑定作业" == str) this.bt_material_tray_serial.Enabled = true;
            }
          

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            bt_material_box_tray = new System.Windows.Forms.Button();
            bt_box_tray = new System.Windows.Forms.Button();
            bt_material_box_Serial = new System.Windows.Forms.Button();
            bt_material_tray_serial = new System.Windows.Forms.Button();
            bt_exit = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // bt_material_box_tray
            // 
            bt_material_box_tray.Enabled = false;
            bt_material_box_tray.Location = new System.Drawing.Point(50, 40);
            bt_material_box_tray.Name = "bt_material_box_tray";
            bt_material_box_tray.Size = new System.Drawing.Size(150, 25);
            bt_material_box_tray.TabIndex = 0;
            bt_material_box_tray.Text = "01.物箱托采集作业";
            bt_material_box_tray.Click += new System.EventHandler(this.bt_material_box_tray_Click);
            // 
            // bt_box_tray
            // 
            bt_box_tray.Enabled = false;
            bt_box_tray.Location = new System.Drawing.Point(50, 138);
            bt_box_tray.Name = "bt_box_tray";
            bt_box_tray.Size = new System.Drawing.Size(151, 25);
            bt_box_tray.TabIndex = 1;
            bt_box_tray.Text = "03.箱托采集作业";
            bt_box_tray.Click += new System.EventHandler(this.bt_box_tray_Click);
            // 
            // bt_material_box_Serial
            // 
            bt_material_box_Serial.Enabled = false;
            bt_material_box_Serial.Location = new System.Drawing.Point(50, 90);
            bt_material_box_Serial.Name = "bt_material_box_Serial";
            bt_material_box_Serial.Size = new System.Drawing.Size(151, 25);
            bt_material_box_Serial.TabIndex = 4;
            bt_material_box_Serial.Text = "02.装箱采集作业";
            bt_material_box_Serial.Click += new System.EventHandler(this.bt_material_box_Serial_Click);
            // 
            // bt_material_tray_serial
            // 
            bt_material_tray_serial.Enabled = false;
            bt_material_tray_serial.Location = new System.Drawing.Point(50, 193);
            bt_material_tray_serial.Name = "bt_material_tray_serial";
            bt_material_tray_serial.Size = new System.Drawing.Size(151, 25);
            bt_material_tray_serial.TabIndex = 5;
            bt_material_tray_serial.Text = "04.物托采集作业";
            bt_material_tray_serial.Click += new System.EventHandler(this.bt_material_tray_serial_Click);
            // 
            // bt_exit
            // 
            bt_exit.Location = new System.Drawing.Point(49, 265);
            bt_exit.Name = "bt_exit";
            bt_exit.Size = new System.Drawing.Size(151, 24);
            bt_exit.TabIndex = 3;
            bt_exit.Text = "F9.返回";
            bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(81, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 27);
            label1.Text = "在线版";
            // 
            // Form_Collect_Menu
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(240, 320);
            Controls.Add(label1);
            Controls.Add(bt_material_box_tray);
            Controls.Add(bt_box_tray);
            Controls.Add(bt_material_tray_serial);
            Controls.Add(bt_material_box_Serial);
            Controls.Add(bt_exit);
            KeyPreview = true;
            Location = new System.Drawing.Point(0, 0);
            Name = "Form_Collect_Menu";
            Text = "采集作业菜单";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(this.Form_Collect_Menu_Load);
            KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Collect_Menu_KeyUp);
            ResumeLayout(false);

        }
    }
}
