/*
 * Lets the operator scan a code and remove its binding on the server; which binding is removed
 * depends on the type number given to the constructor. On Enter, the key handler checks the
 * scanned text in this order: length, identifier format, allowed characters, then the
 * manual-control prefix. The code's first character must then match the flag set for that type:
 * material for 1, box for 2 and 5, tray for 3 and 4. After the operator confirms, the type, the
 * code and the login area go to Public_Fuc.DelCollection, and its numeric result is shown as a
 * message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// 解绑，将扫描的条码清除
    /// </summary>
    public class Form_Del : Form
    {
        private Label label1;
        /// <summary>
        /// Shows the raw text of the last Enter, untrimmed, even when that scan is later rejected.
        /// </summary>
        private Label lb_code;
        private TextBox txt_scan;
        private Button bt_exit;
        private IContainer components = null;
        /// <summary>
        /// 解绑类型:1=物料;
        /// 2=箱码
        /// 3=托盘
        /// 4=托盘-箱码
        /// 5=箱码-托盘
        /// </summary>
        int m_type = 0;
        
        /// <summary>
        /// 箱码标识
        /// </summary>
        public string box_f = string.Join("", XLFunctions.box_flag);
        /// <summary>
        /// 物料标识
        /// </summary>
        public string material_f = string.Join("", XLFunctions.material_flag_all);
        /// <summary>
        /// 托盘标识
        /// </summary>
        public string tray_f = string.Join("", XLFunctions.tray_flag);


        /// <summary>
        /// Codes whose first character appears anywhere in this joined string are refused for every
        /// type, because this check runs before any type branch.
        /// </summary>
        public string forbid_material = string.Join("", XLFunctions.material_flag_manual);//禁止解绑型号批次码

        /// <summary>
        /// Leaves m_type at 0, which matches no branch below, so a valid scan only passes the
        /// checks and clears the box.
        /// </summary>
        public Form_Del()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prefixes the caption with the kind of code to scan; types 4 and unlisted values keep the
        /// plain caption. Type 5 shares the box caption because type 5 also scans a box code.
        /// </summary>
        public Form_Del(int type)
        {
            InitializeComponent();

            //物料
            if (type == 1)
            {
                label1.Text = "物料" + label1.Text;
            }
            //箱码
            else if (type == 2 || type == 5)
            {
                label1.Text = "箱码" + label1.Text;
            }
            //托盘
            else if (type == 3)
            {
                label1.Text = "托盘" + label1.Text;
            }
            // Read on every Enter to choose the branch and passed unchanged to DelCollection, so
            // types 2 and 5, and types 3 and 4, reach the service as different requests even
            // though they accept the same prefixes.
            m_type = type;
        }

        private void Form_Del_Load(object sender, EventArgs e)
        {
            // Puts the caret in the scan box so scanned text lands there without a tap; Activated
            // does the same after another window closes.
            txt_scan.Focus();
        }

        /// <summary>
        /// 扫描条码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter starts processing; any other character just goes into the box.
            if (e.KeyChar == '\r')
            {
                // The trimmed copy is what gets checked and sent, while lb_code shows the text as
                // typed.
                string code = txt_scan.Text.Trim();
                lb_code.Text = txt_scan.Text;
                // Besides rejecting short input, this length check keeps the later Substring(0, 1)
                // calls from failing on an empty string.
                if (code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    return;
                }

                // Each rejection clears the box and returns early, so the clear-and-focus step at
                // the end of the handler does not run.
                if (!XLFunctions.SatisfyIdentifierLength(code.Trim()))
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                    return;
                }
                //是否存在非法字符
                if (!Public_Fuc.ISNumDigit(code))
                {
                    MessageBox.Show("条码有非法字符");
                    txt_scan.Text = "";
                    return;
                }
                // Tests whether the first character appears anywhere in the joined flag string.
                // For example, if the joined flags were "AB", a code starting with "B" gives
                // IndexOf = 1 and is refused.
                if (forbid_material.IndexOf(code.Substring(0, 1)) > -1)
                {
                    MessageBox.Show("型号批次管控条码不允许解绑");
                    txt_scan.Text = "";
                    return;
                }
                //解除绑定关系
                //1、物料(单品)-托盘
                //2、箱码-托盘
                //1代表解绑物料关系，2代表箱码解绑
                //3代表托盘解绑
                //物料-托盘
                if (m_type == 1)
                {
                    // A type 1 scan needs a first character from the material flags. The same
                    // single-character test against box_f or tray_f gates each other branch.
                    if (material_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        // Button1 (Yes) is the default, so accepting the dialog goes ahead with
                        // the removal; choosing No skips the call and falls through to clearing
                        // the box.
                        if (MessageBox.Show("确认解绑此物料条码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {

                            try
                            {
                                // 1 means removed, 0 means no binding exists, -1 means a service
                                // error and -2 means a network failure. Any other value shows no
                                // message.
                                int i = Public_Fuc.DelCollection(m_type, code, XLFunctions.LoginAreaCode);
                                if (i == 1)
                                {
                                    MessageBox.Show("解绑成功");

                                }
                                else if (i == -1)
                                {
                                    MessageBox.Show("解绑失败,发生异常，联系开发人员");
                                }
                                else if (i == 0)
                                {
                                    MessageBox.Show("该条码不存在绑定关系");
                                }
                                else if (i == -2)
                                {
                                    MessageBox.Show("网络连接超时或者失败");
                                }


                            }
                            catch (Exception)
                            {

                                MessageBox.Show("网络连接超时或者失败");
                            }

                        }

                    }
                    else
                    {
                        MessageBox.Show("该条码不是物料条码!");
                    }
                }
                //箱码-托盘
                if (m_type == 2)
                {
                    // Type 2 removes the box's own binding, while type 5 below takes the same box
                    // code but asks to remove the box-to-tray relation.
                    if (box_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此箱码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {

                            try
                            {
                                int i = Public_Fuc.DelCollection(m_type, code, XLFunctions.LoginAreaCode);
                                if (i == 1)
                                {
                                    MessageBox.Show("解绑成功");

                                }
                                else if (i == -1)
                                {
                                    MessageBox.Show("解绑失败,发生异常，联系开发人员");
                                }
                                else if (i == 0)
                                {
                                    MessageBox.Show("该条码不存在绑定关系");
                                }
                                else if (i == -2)
                                {
                                    MessageBox.Show("网络连接超时或者失败");
                                }


                            }
                            catch (Exception)
                            {

                                MessageBox.Show("网络连接超时或者失败");

                            }

                        }

                    }
                    else
                    {
                        MessageBox.Show("该条码不是箱码!");
                    }
                }

                // Same prefix check and result handling as type 2; only the confirmation text and
                // the m_type value sent differ.
                if (m_type == 5)
                {
                    if (box_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此箱码与托盘关系？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {

                            try
                            {
                                int i = Public_Fuc.DelCollection(m_type, code, XLFunctions.LoginAreaCode);
                                if (i == 1)
                                {
                                    MessageBox.Show("解绑成功");

                                }
                                else if (i == -1)
                                {
                                    MessageBox.Show("解绑失败,发生异常，联系开发人员");
                                }
                                else if (i == 0)
                                {
                                    MessageBox.Show("该条码不存在绑定关系");
                                }
                                else if (i == -2)
                                {
                                    MessageBox.Show("网络连接超时或者失败");
                                }


                            }
                            catch (Exception)
                            {

                                MessageBox.Show("网络连接超时或者失败");

                            }

                        }

                    }
                    else
                    {
                        MessageBox.Show("该条码不是箱码!");

                    }
                }
                // Type 3 accepts a tray code and removes the tray's binding.
                if (m_type == 3)
                {
                    if (tray_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确认解绑此托盘码？", "此删除不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {

                            try
                            {
                                int i = Public_Fuc.DelCollection(m_type, code, XLFunctions.LoginAreaCode);
                                if (i == 1)
                                {
                                    MessageBox.Show("解绑成功");

                                }
                                else if (i == -1)
                                {
                                    MessageBox.Show("解绑失败,发生异常，联系开发人员");
                                }
                                else if (i == 0)
                                {
                                    MessageBox.Show("该条码不存在绑定关系");
                                }
                                else if (i == -2)
                                {
                                    MessageBox.Show("网络连接超时或者失败");
                                }


                            }
                            catch (Exception)
                            {

                                MessageBox.Show("网络连接超时或者失败");

                            }

                        }

                    }
                    else
                    {
                        MessageBox.Show("该条码不是托盘码!");

                    }
                }
                //解绑托盘与箱码
                if (m_type == 4)
                {
                    // Type 4 also takes a tray code, like type 3, but asks a shorter confirmation
                    // and sends 4, which removes the tray-to-box relation.
                    if (tray_f.IndexOf(code.Substring(0, 1)) > -1)
                    {
                        if (MessageBox.Show("确定解绑?", "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {
                            try
                            {
                                int i = Public_Fuc.DelCollection(m_type, code, XLFunctions.LoginAreaCode);
                                if (i == 1)
                                {
                                    MessageBox.Show("解绑成功");

                                }
                                else if (i == -1)
                                {
                                    MessageBox.Show("解绑失败,发生异常，联系开发人员");
                                }
                                else if (i == 0)
                                {
                                    MessageBox.Show("该条码不存在绑定关系");
                                }
                                else if (i == -2)
                                {
                                    MessageBox.Show("网络连接超时或者失败");
                                }


                            }
                            catch (Exception)
                            {

                                MessageBox.Show("网络连接超时或者失败");
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("该条码不是托盘码!");
                    }
                }

                //清除数据
                txt_scan.Text = "";
                // Reached after every branch, including a failed prefix match or a declined
                // confirmation, so the box is always empty and ready for the next scan.
                txt_scan.Focus();
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void clear()
        {
            // Unlike the end of the key handler, this also blanks lb_code.
            lb_code.Text = "";
            txt_scan.Text = "";
            txt_scan.Focus();
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form_Del_Activated(object sender, EventArgs e)
        {
            txt_scan.Focus();
        }

        /// <summary>
        /// 快捷键操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Del_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees F9 even while the scan box has focus.
            if (Keys.F9 == e.KeyCode)
            {
                Close();
            }
        }

        /// <summary>
        /// 回收资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code creates one; the controls themselves are
            // disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides laying out the controls, this wires the Enter handler, Load, Activated and the
        /// form-level KeyUp, and sets KeyPreview so F9 works from any control.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lb_code = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.bt_exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(23, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 23);
            this.label1.Text = "条码:";
            // 
            // lb_code
            // 
            this.lb_code.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.lb_code.Location = new System.Drawing.Point(23, 130);
            this.lb_code.Name = "lb_code";
            this.lb_code.Size = new System.Drawing.Size(182, 23);
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(23, 60);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(147, 21);
            this.txt_scan.TabIndex = 2;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(48, 261);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(150, 25);
            this.bt_exit.TabIndex = 6;
            this.bt_exit.Text = "F9.退出";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // Form_Del
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_code);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Del";
            this.Text = "关系解绑";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Del_Load);
            this.Activated += new System.EventHandler(this.Form_Del_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Del_KeyUp);
            this.ResumeLayout(false);

        }



    }
}
