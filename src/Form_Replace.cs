using System.Windows.Forms;
using System;

namespace PDA_Bind
{
    public class Form_Replace : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button bt_exit;
        private Label lb_code_original;
        private Label label1;
        private Label lb_code_new;
        private Label label3;
        private TextBox txt_scan;
        private Label label5;
        public string box_f = string.Join("", XLFunctions.box_flag);
        public string material_f = string.Join("", XLFunctions.material_flag_all);
        public string tray_f = string.Join("", XLFunctions.tray_flag);
        private int type_old = 0;
        private int type_new = 0;
        public Form_Replace()
        {
            InitializeComponent();
        }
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
            this.bt_exit = new System.Windows.Forms.Button();
            this.lb_code_original = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_code_new = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(50, 257);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 10;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lb_code_original
            // 
            this.lb_code_original.BackColor = System.Drawing.Color.Transparent;
            this.lb_code_original.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.lb_code_original.Location = new System.Drawing.Point(18, 99);
            this.lb_code_original.Name = "lb_code_original";
            this.lb_code_original.Size = new System.Drawing.Size(200, 23);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.Text = "原条码:";
            // 
            // lb_code_new
            // 
            this.lb_code_new.BackColor = System.Drawing.Color.Transparent;
            this.lb_code_new.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.lb_code_new.Location = new System.Drawing.Point(18, 181);
            this.lb_code_new.Name = "lb_code_new";
            this.lb_code_new.Size = new System.Drawing.Size(200, 23);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(18, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.Text = "新条码:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(18, 39);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(100, 21);
            this.txt_scan.TabIndex = 13;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(50, 285);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(168, 20);
            this.label5.Text = "注:上下条码必须为同类型";
            // 
            // Form_Replace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_code_new);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lb_code_original);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Replace";
            this.Text = "关系替换";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Replace_Load);
            this.Activated += new System.EventHandler(this.Form_Replace_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Replace_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void bt_reset_Click(object sender, EventArgs e)
        {
            clear_All();
        }
        private void clear_All()
        {
            lb_code_original.Text = "";
            lb_code_new.Text = "";
            type_new = 0;
            type_old = 0;
            txt_scan.Focus();
        }
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                string str = txt_scan.Text;
                if (str.Trim().Length < 1)
                {
                    return;
                }

                if (!XLFunctions.SatisfyIdentifierLength(str))
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                }
                else
                {
                    string ln = lb_code_new.Text;
                    string lo = lb_code_original.Text;
                    if (lo == "")
                    {
                        type_old = code_type(str);
                        lb_code_original.Text = str;
                    }
                    else if (ln == "")
                    {
                        type_new = code_type(str);
                        lb_code_new.Text = str;
                        if (type_new != type_old)
                        {
                            MessageBox.Show("新旧标签条码类型不同!");
                        }
                        else
                        {
                            if (type_old == 1)
                            {
                                string original_Name = lb_code_original.Text.Trim().Substring(0, 7);
                                string new_Name = lb_code_new.Text.Trim().Substring(0, 7);
                                if (original_Name != new_Name)
                                {
                                    MessageBox.Show("替换物料类型不一致");
                                }
                                else
                                { 
                                    if (!upload())
                                    {
                                        txt_scan.Focus();
                                    }
                                }
                            }
                            else
                            {
                                if (!upload())
                                {
                                    txt_scan.Focus();
                                    return;
                                }
                            }
                        }
                        clear_All();
                    }
                    txt_scan.Text = "";
                }
            }
        }
        private bool upload()
        {
            string new_code = lb_code_new.Text;
            string original_code = lb_code_original.Text;
            try
            {
                //执行关系替换
                int i = Public_Fuc.ReplaceCollection(type_new, original_code, new_code, XLFunctions.LoginAreaCode, XLFunctions.LoginName);
                if (i == 0)
                {
                    MessageBox.Show("替换成功");
                    txt_scan.Text = "";
                    clear_All();
                    return true;
                }
                else if (i == 2)
                {
                    MessageBox.Show("替换失败");
                    txt_scan.Text = "";
                    clear_All();
                    return false;
                }
                else if (i == 1)
                {
                    MessageBox.Show("新条码已存在绑定关系");
                    txt_scan.Text = "";
                    clear_All();
                    return false;
                }
                else if (i == -2)
                {
                    MessageBox.Show("网络连接超时或者失败");
                    clear_All();
                    txt_scan.Text = "";
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                clear_All();
                txt_scan.Text = "";
                return false;
            }
            return true;
        }
        private int code_type(string code)
        {
            int type = 0;
            if (box_f.IndexOf(code.Substring(0, 1)) > -1)
            {
                type = 2;
            }
            else if (material_f.IndexOf(code.Substring(0, 1)) > -1)
            {
                type = 1;
            }
            else if (tray_f.IndexOf(code.Substring(0, 1)) > -1)
            {
                type = 3;
            }
            else
            {
                type = -1;
            }
            return type;
        }
        private void Form_Replace_Load(object sender, EventArgs e)
        {
            clear_All();
            txt_scan.Focus();
        }

        private void Form_Replace_Activated(object sender, EventArgs e)
        {
            txt_scan.Focus();
        }

        private void Form_Replace_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
        }
    }
}
