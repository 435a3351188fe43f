/*
 * Looks up and changes the stored item count of a material code. Enter in the scan box checks the
 * code's length, its first character against the auto material flags, its format and its
 * characters, then asks the service for the current count. Only a successful lookup fills txt_num
 * and stores the code in scan_code. Submitting, by button or F4, needs that stored code and a
 * whole number of at least 1 before the update is sent; the service result is shown and both boxes
 * are cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    public class Form_Main_Change_Num : Form
    {
        /// <summary>
        /// Holds the last code whose count the service returned into txt_num. Each Enter clears it,
        /// so a refused or unknown scan leaves nothing to submit; it is not cleared after a submit,
        /// so a later submit reuses that code until a new code is entered.
        /// </summary>
        private string scan_code;
        private Button bt_submit;
        private TextBox txt_num;
        private Label label1;
        private TextBox txt_scan;
        private Label label2;
        private Button bt_close;
        /// <summary>
        /// Joined first-character flags; a code is accepted only if its first character occurs
        /// anywhere in this string.
        /// </summary>
        private string material_f = string.Join("", XLFunctions.material_flag_auto);
        private IContainer components = null;
        
        public Form_Main_Change_Num()
        {
            InitializeComponent();
            // Load and Activated also refocus the scan box, because focus set in the constructor
            // may not hold once the form is shown.
            txt_scan.Focus();
        }

        /// <summary>
        /// 输入条码点击回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The checks below read this local; the field is set only once the count is shown.
                string scan_code = txt_scan.Text.Trim();
                // Cleared before any check, so a rejected scan can never submit the code from an
                // earlier successful lookup.
                this.scan_code = null;
                // This check also keeps Substring(0, 1) below from failing on empty input.
                if (scan_code.Length < 7)
                {
                    MessageBox.Show("非物料条码");
                    txt_scan.Focus();
                }
                else
                {

                    // For example, if the joined flags were "MN", a code starting with "N" gives
                    // IndexOf = 1 and goes on to the format checks.
                    if (material_f.IndexOf(scan_code.Substring(0, 1)) > -1)
                    {
                        if (!XLFunctions.SatisfyIdentifierLength(scan_code))
                        {
                            MessageBox.Show("条码格式不正确");
                            txt_scan.Text = "";
                        }
                        else
                        {
                            if (!Public_Fuc.ISNumDigit(scan_code))
                            {
                                MessageBox.Show("条码含有非法字符");
                                txt_scan.Text = "";
                            }
                            else
                            {
                                //请求查询单品数量
                                queryMaterialCode(scan_code);

                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("非正确物料条码");
                        txt_scan.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// 请求查询单品数量
        /// </summary>
        /// <param name="code"></param>
        private void queryMaterialCode(string code)
        {
            try
            {
                // -1, -2 and -3 mark failures; every other value, including 0, is shown as the
                // count.
                int num = Public_Fuc.QueryMaterialCodeNum(code.Trim(), XLFunctions.LoginAreaCode);
                if (-2 == num)
                {
                    txt_scan.Text = "";
                    MessageBox.Show("服务异常，联系开发人员");
                    txt_scan.Focus();
                    return;
                }
                if (-1 == num)
                {
                    txt_scan.Text = "";
                    MessageBox.Show("该条码数据库不存在");
                    txt_scan.Focus();
                    return;
                }
                if (-3 == num)
                {
                    MessageBox.Show("请求服务未成功，网络连接失败");
                    txt_scan.Text = "";
                    txt_scan.Focus();
                    return;
                }
                //赋值
                txt_num.Text = num.ToString();
                // Set only after the count is shown, which makes a successful lookup the
                // precondition for submitting.
                scan_code = code.Trim();
                txt_num.Focus();
            }
            catch (Exception)
            {
                // Unlike the sentinel cases, an exception leaves the scanned text in the box so
                // the operator can press Enter again.
                MessageBox.Show("请求服务未成功，网络连接失败");
                txt_scan.Focus();
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_submit_Click(object sender, EventArgs e)
        {

            // The button and the F4 key both go through this method, so the checks are the same
            // for each.
            bt_submit_button();


        }

        /// <summary>
        /// 提交按钮处理
        /// </summary>
        private void bt_submit_button()
        {


            if (scan_code == null || scan_code.Length == 0)
            {
                MessageBox.Show("请扫描物料条码");
                txt_scan.Focus();
                return;
            }

            // A number outside Int32 range is refused like any other wrong number.
            int num;
            // IsNumeric runs first, then TryParse must also succeed; for example "12" gives 12.
            if (Public_Fuc.IsNumeric(txt_num.Text) == false || !int.TryParse(txt_num.Text, out num))
            {
                MessageBox.Show("请填写正确的数字");
                txt_num.Focus();
                return;
            }
            // Values below 1, such as "0", return silently, with no message and no request.
            if (num < 1) return;
            //提交修改
            updateMaterialCodeNum(scan_code.Trim(), num);


        }

        /// <summary>
        /// 修改单品数量
        /// </summary>
        /// <param name="scan_code"></param>
        /// <param name="num"></param>
        private void updateMaterialCodeNum(string scan_code, int num)
        {
            try
            {
                // 1 means updated, 0 means not found, -1 means a service error and -2 means a
                // network error. Each of these clears both boxes, while any other value leaves the
                // form as it was.
                int rIntRes = Public_Fuc.UpdateMaterialCodeNum(scan_code, num, XLFunctions.LoginAreaCode);
                if (rIntRes == 0)
                {
                    txt_scan.Text = "";
                    txt_num.Text = "";
                    MessageBox.Show("未找到该条码");
                    txt_scan.Focus();
                    return;
                }
                if (rIntRes == 1)
                {
                    txt_scan.Text = "";
                    txt_num.Text = "";
                    MessageBox.Show("修改成功");
                    txt_scan.Focus();
                    return;
                }
                if (rIntRes == -1)
                {
                    txt_scan.Text = "";
                    txt_num.Text = "";
                    MessageBox.Show("服务处理异常，联系开发人员");
                    txt_scan.Focus();
                    return;
                }
                if (rIntRes == -2)
                {
                    txt_scan.Text = "";
                    txt_num.Text = "";
                    MessageBox.Show("网络服务异常");
                    txt_scan.Focus();
                    return;
                }

            }
            catch (Exception)
            {
                MessageBox.Show("请求修改单品数量服务失败");
                txt_scan.Focus();
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Change_Num_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview lets these keys work while either text box has focus.
            if (Keys.F4 == e.KeyCode)
            {
                bt_submit_button();
            }

            if (Keys.F9 == e.KeyCode)
            {
                // The null arguments are fine because the close handler does not read them.
                bt_close_Click(null, null);

            }
        }

        private void bt_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form_Main_Change_Num_Activated(object sender, EventArgs e)
        {
            txt_scan.Focus();
        }

        private void Form_Main_Change_Num_Load(object sender, EventArgs e)
        {
            txt_scan.Focus();
        }



        /// <summary>
        /// 回收资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it has been created; the controls are released
            // through base.Dispose.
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
            this.bt_submit = new System.Windows.Forms.Button();
            this.txt_num = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bt_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // bt_submit
            //
            this.bt_submit.Location = new System.Drawing.Point(20, 212);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(78, 20);
            this.bt_submit.TabIndex = 0;
            this.bt_submit.Text = "F4.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            //
            // txt_num
            //
            this.txt_num.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.txt_num.Location = new System.Drawing.Point(18, 134);
            this.txt_num.Name = "txt_num";
            this.txt_num.Size = new System.Drawing.Size(113, 31);
            this.txt_num.TabIndex = 1;
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 30);
            this.label1.Text = "单品数量:";
            //
            // txt_scan
            //
            this.txt_scan.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.txt_scan.Location = new System.Drawing.Point(16, 55);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(213, 31);
            this.txt_scan.TabIndex = 2;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            //
            // label2
            //
            this.label2.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(16, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 30);
            this.label2.Text = "物料条码:";
            //
            // bt_close
            //
            this.bt_close.Location = new System.Drawing.Point(124, 212);
            this.bt_close.Name = "bt_close";
            this.bt_close.Size = new System.Drawing.Size(85, 20);
            this.bt_close.TabIndex = 4;
            this.bt_close.Text = "F9.退出";
            this.bt_close.Click += new System.EventHandler(this.bt_close_Click);
            //
            // Form_Main_Change_Num
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.bt_close);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_num);
            this.Controls.Add(this.bt_submit);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Change_Num";
            this.Text = "单品数量修改";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Change_Num_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Change_Num_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Change_Num_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
