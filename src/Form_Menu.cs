/*
 * Shows the function menu. Five buttons and the number keys 1 to 5 each open a sub-form modally:
 * automatic collection, manual collection, the unbinding menu, replacement and query. F9 or the
 * return button closes the menu. Every function button starts disabled, and the Load handler
 * enables it when at least one of its permission strings is in XLFunctions.permission. Several
 * permissions can enable the same button. The key handler checks each button's Enabled flag, so
 * shortcuts follow the same permissions as the buttons.
 */
using System;
using System.Windows.Forms;
using Garvedor;
using System.Drawing;

namespace PDA_Bind
{
    /// <summary>
    /// 功能菜单界面
    /// </summary>
    public class Form_Menu : Form
    {
        private System.Windows.Forms.Button bt_collect_menu;
        private System.Windows.Forms.Button bt_change_menu;
        private System.Windows.Forms.Button bt_query_menu;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Button bt_replace_menu;
        private System.Windows.Forms.Button bt_collect__menu_batch;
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
            this.bt_collect_menu = new System.Windows.Forms.Button();
            this.bt_change_menu = new System.Windows.Forms.Button();
            this.bt_query_menu = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.bt_replace_menu = new System.Windows.Forms.Button();
            this.bt_collect__menu_batch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_collect_menu
            // 
            this.bt_collect_menu.Enabled = false;
            this.bt_collect_menu.Location = new System.Drawing.Point(45, 30);
            this.bt_collect_menu.Name = "bt_collect_menu";
            this.bt_collect_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_collect_menu.TabIndex = 0;
            this.bt_collect_menu.Text = "01.自动采集作业";
            this.bt_collect_menu.Click += new System.EventHandler(this.bt_collect_menu_Click);
            // 
            // bt_change_menu
            // 
            this.bt_change_menu.Enabled = false;
            this.bt_change_menu.Location = new System.Drawing.Point(45, 123);
            this.bt_change_menu.Name = "bt_change_menu";
            this.bt_change_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_change_menu.TabIndex = 1;
            this.bt_change_menu.Text = "03.解绑作业";
            this.bt_change_menu.Click += new System.EventHandler(this.bt_change_menu_Click);
            // 
            // bt_query_menu
            // 
            this.bt_query_menu.Enabled = false;
            this.bt_query_menu.Location = new System.Drawing.Point(45, 215);
            this.bt_query_menu.Name = "bt_query_menu";
            this.bt_query_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_query_menu.TabIndex = 2;
            this.bt_query_menu.Text = "05.查询作业";
            this.bt_query_menu.Click += new System.EventHandler(this.bt_query_menu_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(45, 277);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 2;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // bt_replace_menu
            // 
            this.bt_replace_menu.Enabled = false;
            this.bt_replace_menu.Location = new System.Drawing.Point(45, 168);
            this.bt_replace_menu.Name = "bt_replace_menu";
            this.bt_replace_menu.Size = new System.Drawing.Size(150, 25);
            this.bt_replace_menu.TabIndex = 2;
            this.bt_replace_menu.Text = "04.替换作业";
            this.bt_replace_menu.Click += new System.EventHandler(this.bt_replace_menu_Click);
            // 
            // bt_collect__menu_batch
            // 
            this.bt_collect__menu_batch.Enabled = false;
            this.bt_collect__menu_batch.Location = new System.Drawing.Point(45, 75);
            this.bt_collect__menu_batch.Name = "bt_collect__menu_batch";
            this.bt_collect__menu_batch.Size = new System.Drawing.Size(150, 25);
            this.bt_collect__menu_batch.TabIndex = 0;
            this.bt_collect__menu_batch.Text = "02.手工采集作业";
            this.bt_collect__menu_batch.Click += new System.EventHandler(this.bt_collect__menu_batch_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(82, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 27);
            this.label1.Text = "在线版";
            // 
            // Form_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_replace_menu);
            this.Controls.Add(this.bt_query_menu);
            this.Controls.Add(this.bt_change_menu);
            this.Controls.Add(this.bt_collect__menu_batch);
            this.Controls.Add(this.bt_collect_menu);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Menu";
            this.Text = "菜单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Menu_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Menu_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 菜单
        /// </summary>
        public Form_Menu()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A new Form_Collect_Menu is built on each click and shown modally, so this menu waits
        /// until it closes.
        /// </summary>
        private void bt_collect_menu_Click(object sender, System.EventArgs e)
        {
            Form_Collect_Menu form = new Form_Collect_Menu();
            form.ShowDialog();
        }

        /// <summary>
        /// Form_Change_Menu checks the permissions again in its own Load handler, so this button
        /// only decides whether the submenu opens, not which unbinding modes it offers.
        /// </summary>
        private void bt_change_menu_Click(object sender, System.EventArgs e)
        {
            Form_Change_Menu form = new Form_Change_Menu();
            form.ShowDialog();
        }

        private void bt_query_menu_Click(object sender, System.EventArgs e)
        {
            Form_Query form = new Form_Query();
            form.ShowDialog();
        }

        private void bt_replace_menu_Click(object sender, System.EventArgs e)
        {
            Form_Replace form = new Form_Replace();
            form.ShowDialog();
        }

        /// <summary>
        /// Compares each granted permission by exact string equality. Button 01 opens for any of
        /// four binding permissions. Button 02 opens for three manual binding permissions or
        /// "单品基数修改". Button 03 opens for any of the five unbinding permissions that
        /// Form_Change_Menu then checks one by one. Buttons 04 and 05 each need a single
        /// permission. Example: a user holding only "托盘解绑" gets button 03 here and only the tray
        /// button inside the unbinding menu.
        /// </summary>
        private void Form_Menu_Load(object sender, System.EventArgs e)
        {
            string strPermission;
            string[] permissions = XLFunctions.permission;
            for (int i = 0; i < permissions.Length; i++)
            {
                strPermission = permissions[i];
                if (strPermission == "关系查询")
                {
                    this.bt_query_menu.Enabled = true;
                }
                if (strPermission == "物箱托绑定作业")
                {
                    this.bt_collect_menu.Enabled = true;
                }
                if (strPermission == "装箱绑定作业")
                {
                    this.bt_collect_menu.Enabled = true;
                }
                if (strPermission == "箱托绑定作业")
                {
                    this.bt_collect_menu.Enabled = true;
                }

                if (strPermission == "物托绑定作业")
                {
                    this.bt_collect_menu.Enabled = true;
                }

                if (strPermission == "物箱托绑定作业手工")
                {
                    this.bt_collect__menu_batch.Enabled = true;
                }
                if (strPermission == "装箱绑定作业手工")
                {
                    this.bt_collect__menu_batch.Enabled = true;
                }
                if (strPermission == "物托绑定作业手工")
                {
                    this.bt_collect__menu_batch.Enabled = true;
                }
                if (strPermission == "单品基数修改")
                {
                    this.bt_collect__menu_batch.Enabled = true;
                }
                if (strPermission == "物料解绑")
                {
                    this.bt_change_menu.Enabled = true;
                }
                if (strPermission == "箱码物料解绑")
                {
                    this.bt_change_menu.Enabled = true;
                }
                if (strPermission == "箱码托盘解绑")
                {
                    this.bt_change_menu.Enabled = true;
                }

                if (strPermission == "托盘解绑")
                {
                    this.bt_change_menu.Enabled = true;
                }
                if (strPermission == "全部解绑")
                {
                    this.bt_change_menu.Enabled = true;
                }
                if (strPermission == "关系替换")
                {
                    this.bt_replace_menu.Enabled = true;
                }
            }
        }

        private void bt_collect__menu_batch_Click(object sender, System.EventArgs e)
        {
            Form_Collect_Menu_Batch form = new Form_Collect_Menu_Batch();
            form.ShowDialog();
        }

        /// <summary>
        /// Unlike Form_Change_Menu, D1 to D5 line up with the 01 to 05 labels. The key of a
        /// disabled button does nothing, and F9 closes the menu without any permission check.
        /// </summary>
        private void Form_Menu_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (Keys.D1 == e.KeyCode && this.bt_collect_menu.Enabled)
            {
                Form_Collect_Menu form = new Form_Collect_Menu();
                form.ShowDialog();
            }
            else if (Keys.D2 == e.KeyCode && this.bt_collect__menu_batch.Enabled)
            {
                Form_Collect_Menu_Batch form = new Form_Collect_Menu_Batch();
                form.ShowDialog();
            }
            else if (Keys.D3 == e.KeyCode && this.bt_change_menu.Enabled)
            {
                Form_Change_Menu form = new Form_Change_Menu();
                form.ShowDialog();
            }
            else if (Keys.D4 == e.KeyCode && this.bt_replace_menu.Enabled)
            {
                Form_Replace form = new Form_Replace();
                form.ShowDialog();
            }
            else if (Keys.D5 == e.KeyCode && this.bt_query_menu.Enabled)
            {
                Form_Query form = new Form_Query();
                form.ShowDialog();
            }
            else if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
        }
    }
}
