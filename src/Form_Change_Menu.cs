/*
 * Shows the unbinding menu. Five buttons, and their number keys, each open a modal Form_Del with a
 * mode code from 1 to 5, and F9 or the return button closes the menu. All five buttons start
 * disabled. The Load handler enables each one only when its permission string is in
 * XLFunctions.permission. The key handler checks the same Enabled flags, so the shortcuts obey the
 * same permissions as the buttons.
 */
using System;
using System.Windows.Forms;
using Garvedor;
using System.Drawing;

namespace PDA_Bind
{
    /// <summary>
    /// 解绑作业菜单
    /// </summary>
    public class Form_Change_Menu : Form
    {
        private System.Windows.Forms.Button bt_del;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_del_box;
        private System.Windows.Forms.Button bt_del_tray;
        private System.Windows.Forms.Button bt_del_all;
        /// <summary>
        /// Labelled 03, but its handler passes mode 5 to Form_Del, so label order and mode codes
        /// differ.
        /// </summary>
        private System.Windows.Forms.Button btn_box_hu_del;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_del = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_del_box = new System.Windows.Forms.Button();
            this.bt_del_tray = new System.Windows.Forms.Button();
            this.bt_del_all = new System.Windows.Forms.Button();
            this.btn_box_hu_del = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_del
            // 
            this.bt_del.Enabled = false;
            this.bt_del.Location = new System.Drawing.Point(48, 34);
            this.bt_del.Name = "bt_del";
            this.bt_del.Size = new System.Drawing.Size(150, 25);
            this.bt_del.TabIndex = 4;
            this.bt_del.Text = "01.物料解绑作业";
            this.bt_del.Click += new System.EventHandler(this.bt_del_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(48, 270);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 5;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_del_box
            // 
            this.bt_del_box.Enabled = false;
            this.bt_del_box.Location = new System.Drawing.Point(48, 82);
            this.bt_del_box.Name = "bt_del_box";
            this.bt_del_box.Size = new System.Drawing.Size(150, 25);
            this.bt_del_box.TabIndex = 4;
            this.bt_del_box.Text = "02.箱码物料解绑作业";
            this.bt_del_box.Click += new System.EventHandler(this.bt_del_box_Click);
            // 
            // bt_del_tray
            // 
            this.bt_del_tray.Enabled = false;
            this.bt_del_tray.Location = new System.Drawing.Point(48, 168);
            this.bt_del_tray.Name = "bt_del_tray";
            this.bt_del_tray.Size = new System.Drawing.Size(150, 25);
            this.bt_del_tray.TabIndex = 4;
            this.bt_del_tray.Text = "04.托盘解绑作业";
            this.bt_del_tray.Click += new System.EventHandler(this.bt_del_tray_Click);
            // 
            // bt_del_all
            // 
            this.bt_del_all.Enabled = false;
            this.bt_del_all.Location = new System.Drawing.Point(48, 208);
            this.bt_del_all.Name = "bt_del_all";
            this.bt_del_all.Size = new System.Drawing.Size(150, 25);
            this.bt_del_all.TabIndex = 4;
            this.bt_del_all.Text = "05.全部解绑作业";
            this.bt_del_all.Click += new System.EventHandler(this.bt_del_all_Click);
            // 
            // btn_box_hu_del
            // 
            this.btn_box_hu_del.Enabled = false;
            this.btn_box_hu_del.Location = new System.Drawing.Point(48, 126);
            this.btn_box_hu_del.Name = "btn_box_hu_del";
            this.btn_box_hu_del.Size = new System.Drawing.Size(150, 25);
            this.btn_box_hu_del.TabIndex = 6;
            this.btn_box_hu_del.Text = "03.箱码托盘解绑作业";
            this.btn_box_hu_del.Click += new System.EventHandler(this.btn_box_hu_del_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(77, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 31);
            this.label1.Text = "在线版";
            // 
            // Form_Change_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_box_hu_del);
            this.Controls.Add(this.bt_del_all);
            this.Controls.Add(this.bt_del_tray);
            this.Controls.Add(this.bt_del_box);
            this.Controls.Add(this.bt_del);
            this.Controls.Add(this.bt_exit);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Change_Menu";
            this.Text = "解绑作业菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Change_Menu_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Change_Menu_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 解绑菜单
        /// </summary>
        public Form_Change_Menu()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// Closing returns control to whichever form opened this menu with ShowDialog, such as
        /// Form_Menu.
        /// </summary>
        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Mode codes passed to Form_Del are 1 here, 2 for box material, 3 for tray, 4 for
        /// unbinding everything and 5 for box-tray.
        /// </summary>
        private void bt_del_Click(object sender, System.EventArgs e)
        {
            Form_Del form = new Form_Del(1);
            form.ShowDialog();
        }
        private void bt_del_box_Click(object sender, System.EventArgs e)
        {
            Form_Del form = new Form_Del(2);
            form.ShowDialog();
        }
        private void bt_del_tray_Click(object sender, System.EventArgs e)
        {
            Form_Del form = new Form_Del(3);
            form.ShowDialog();
        }
        private void bt_del_all_Click(object sender, System.EventArgs e)
        {
            Form_Del form = new Form_Del(4);
            form.ShowDialog();
        }

        private void btn_box_hu_del_Click(object sender, System.EventArgs e)
        {
            Form_Del form = new Form_Del(5);
            form.ShowDialog();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this handler gets key releases even while a
        /// button has focus. Keys follow the button labels, not the mode codes: D3 opens mode 5, D4
        /// mode 3 and D5 mode 4. Only one branch of the else-if chain runs per key, and F9 needs no
        /// permission.
        /// </summary>
        private void Form_Change_Menu_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Keys.D1 == e.KeyCode && this.bt_del.Enabled)
            {
                Form_Del form = new Form_Del(1);
                form.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && this.bt_del_box.Enabled)
            {
                Form_Del form = new Form_Del(2);
                form.ShowDialog();
            }
            else if (Keys.D4 == e.KeyCode && this.bt_del_tray.Enabled)
            {
                Form_Del form = new Form_Del(3);
                form.ShowDialog();
            }
            else if (Keys.D5 == e.KeyCode && this.bt_del_all.Enabled)
            {
                Form_Del form = new Form_Del(4);
                form.ShowDialog();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if (Keys.D3 == e.KeyCode && this.btn_box_hu_del.Enabled)
            {
                Form_Del form = new Form_Del(5);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Enables a button when a granted permission equals its string exactly. Strings that match
        /// no button are ignored. Buttons are never disabled here, so an empty permission array
        /// leaves only the return button usable.
        /// </summary>
        private void Form_Change_Menu_Load(object sender, System.EventArgs e)
        {
            string strPermission;
            string[] permissions = XLFunctions.permission;
            for (int i = 0; i < permissions.Length; i++)
            {
                strPermission = permissions[i];
                if (strPermission == "物料解绑")
                {
                    this.bt_del.Enabled = true;
                }
                if (strPermission == "箱码物料解绑")
                {
                    this.bt_del_box.Enabled = true;
                }
                if (strPermission == "箱码托盘解绑")
                {
                    this.btn_box_hu_del.Enabled = true;
                }

                if (strPermission == "托盘解绑")
                {
                    this.bt_del_tray.Enabled = true;
                }
                if (strPermission == "全部解绑")
                {
                    this.bt_del_all.Enabled = true;
                }
            }

        }


    }
}
