/*
 * Binds serial-number material barcodes to a tray on a handheld form, driven by scans typed into
 * txt_scan and ended by Enter. The order field is a two-step state: step 0 accepts only a tray
 * code and loads that tray's existing bindings into the list view and the three pending ArrayLists
 * through show_query_tray; step 1 accepts material codes, validates each, loads its data through
 * show_material_info and appends a material-tray record. When the pending count equals tray_num,
 * or the operator presses F4 or the end button, box-tray, material-box and material-tray records
 * are uploaded in that order. The tray is then flagged with set_is_ok and clear_All resets the
 * screen for the next tray. Closing is cancelled while the list view still holds codes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

namespace PDA_Bind
{
    /// <summary>
    /// Form_Main_Material_Tray_Serial 的摘要说明。
    /// </summary>
    public class Form_Main_Material_Tray_Serial : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_material_sap_name;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lb_material_sap;
        /// <summary>
        /// Shows one row per material code bound to the current tray; its row count feeds the total
        /// label and decides whether closing is allowed.
        /// </summary>
        private System.Windows.Forms.ListView lv_material_detail;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label lb_material_num_total;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lb_mix;
        /// <summary>
        /// Sole scan input; its KeyPress handler runs the whole workflow when Enter arrives.
        /// </summary>
        private System.Windows.Forms.TextBox txt_scan;               
        
        /// <summary>
        /// Scratch records that are overwritten field by field and then handed to the
        /// Public_Fuc.Add*Array helpers; clear_All and the Load handler replace them with default
        /// values.
        /// </summary>
        public XLFunctions.struct_box_tray box_tray_bind = new XLFunctions.struct_box_tray();
        public XLFunctions.struct_material_box material_box_bind = new XLFunctions.struct_material_box();
        public XLFunctions.struct_material_tray material_tray_bind = new XLFunctions.struct_material_tray();

        public Form_Main_Material_Tray_Serial()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases the designer container; the base call always runs.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.lv_material_detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_mix = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(57, 80);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(107, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 20);
            this.label2.Text = "物料编号:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(66, 5);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(5, 297);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 39;
            this.bt_submit.Text = "F4.托结束";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(167, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 40;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 20);
            this.label3.Text = "托盘码:";
            // 
            // lb_material_sap_name
            // 
            this.lb_material_sap_name.Location = new System.Drawing.Point(66, 54);
            this.lb_material_sap_name.Name = "lb_material_sap_name";
            this.lb_material_sap_name.Size = new System.Drawing.Size(160, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "物料名称:";
            // 
            // lb_material_sap
            // 
            this.lb_material_sap.Location = new System.Drawing.Point(66, 29);
            this.lb_material_sap.Name = "lb_material_sap";
            this.lb_material_sap.Size = new System.Drawing.Size(160, 20);
            // 
            // lv_material_detail
            // 
            this.lv_material_detail.Columns.Add(this.columnHeader2);
            this.lv_material_detail.FullRowSelect = true;
            this.lv_material_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_material_detail.Location = new System.Drawing.Point(5, 103);
            this.lv_material_detail.Name = "lv_material_detail";
            this.lv_material_detail.Size = new System.Drawing.Size(232, 185);
            this.lv_material_detail.TabIndex = 51;
            this.lv_material_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "物料条码";
            this.columnHeader2.Width = 220;
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(116, 295);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(48, 20);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(82, 295);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(191, 80);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(35, 20);
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(173, 0);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(67, 21);
            this.txt_scan.TabIndex = 60;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Material_Tray_Serial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lv_material_detail);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_sap_name);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lb_material_sap);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Tray_Serial";
            this.Text = "物托绑定";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Tray_Serial_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Material_Tray_Serial_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Tray_Serial_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Scan step: 0 expects a tray code, 1 expects material codes for the tray in m_tray_code;
        /// clear_All does not reset it, so every caller sets it itself.
        /// </summary>
        public int order=0;
        /// <summary>
        /// Target number of material records that fills the tray: 0 after clear_All, 999 once
        /// mixed, 9999 when material info has no per-tray count, otherwise the product computed in
        /// show_material_info.
        /// </summary>
        public int tray_num=0;
        public string m_tray_code = "";
        public string m_box_code = "";
        public string m_material_code = "";
        public string m_material_code_sap = "";        
        /// <summary>
        /// Per-material quantity from the last show_material_info call, stored on each new
        /// material-tray record.
        /// </summary>
        public int num = 0;
        /// <summary>
        /// SAP material code of the previous material on this tray; an empty value means the next
        /// material is not compared.
        /// </summary>
        public string before_material = "";
        /// <summary>
        /// Prefix sets built by joining the XLFunctions flag arrays; a scanned code is classified
        /// by looking up its first character in these strings with IndexOf.
        /// </summary>
        public string box_f = String.Join("",XLFunctions.box_flag);
        public string material_f = String.Join("", XLFunctions.material_flag_auto);
        public string tray_f = String.Join("", XLFunctions.tray_flag);
        public string material_verify = String.Join("", XLFunctions.material_verify_flag);

        /// <summary>
        /// Mixed-tray state kept in step by set_mix_status: is_mix drives the logic, mix_tray is a
        /// Y/N form and o_mix is the 1/0 value written into new material-tray records.
        /// </summary>
        public bool is_mix = false;
        public string mix_tray = "N";
        public int o_mix = 0;

        /// <summary>
        /// Pending records for upload. Each list is cleared only when its own upload succeeds, so
        /// after box-tray succeeds and material-box fails, a retry finds box_tray_array empty and
        /// skips straight to the remaining lists.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        public ArrayList box_tray_array = new ArrayList();
        public ArrayList material_tray_array = new ArrayList();

        /// <summary>
        /// 返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_exit_Click(object sender, EventArgs e)
        {
            // Closing raises the Closing handler, which may cancel it.
            this.Close();
        }

        /// <summary>
        /// 手工结束托按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_end_tray_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
        }

        /// <summary>
        /// 手动结束托
        /// </summary>
        private void bt_end_tray_button()
        {
            // Ending needs a scanned tray; without one only a message is shown, but clear_All at
            // the end still runs.
            if (m_tray_code != "")
            {
                // A non-empty box code blocks the manual end; this form only ever sets it back to
                // empty.
                if (m_box_code != "")
                {
                    MessageBox.Show("请先完成箱绑定");
                    txt_scan.Focus();
                    return;
                }
                // Empty tray: nothing to upload, so the screen is reset and the scan step returns
                // to the tray code.
                if (lv_material_detail.Items.Count == 0)
                {
                    txt_scan.Focus();
                    order = 0;
                    clear_All();
                    set_total_num();
                    return;
                }
                // The && chain stops at the first failed upload and the form keeps its data, so
                // the operator can retry with F4.
                if (!(upload_box_tray() && upload_material_box() && upload_material_tray()))
                {
                    txt_scan.Focus();
                    return;
                }

                // After a successful upload the tray is flagged with 1; show_query_tray passes 0
                // for the same type 3 when it loads a tray with existing data.
                new Public_Fuc().set_is_ok(m_tray_code, 3, 1);

                order = 0;

            }
            else
            {
                MessageBox.Show("尚未扫描托盘码!");
            }
            // Reached both after a successful upload and after the no-tray message.
            clear_All();
        }


        /// <summary>
        /// 回显托盘信息-并将返回物料物料箱托放到数组用于上传时判断
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool show_query_tray(string code)
        {
            // Any exception, whether from the query or from handling the lists, is reported as a
            // network failure and returns false, so the caller keeps order at 0.
            try
            {
                // Fetches the tray's existing material-box, material-tray and box-tray bindings
                // for the login area.
                interPort.allCollectionBean data = new Public_Fuc().GetAllCollection(code,3, XLFunctions.LoginAreaCode);
                interPort.materialBoxCollectBean[] list_mbc = data.list_mbc;
                interPort.materialTrayCollectBean[] list_mtc = data.list_mtc;
                interPort.boxTrayCollectBean[] list_btc = data.list_btc;

                // When all three lists are null the tray counts as new: nothing is loaded,
                // set_is_ok is not called, and true is still returned.
                if (!(list_btc == null && list_mbc == null && list_mtc == null ))
                {
                    //物料箱
                    if (list_mbc != null)
                    {
                        foreach (interPort.materialBoxCollectBean mbc in list_mbc)
                        {
                            // Each record is copied into the scratch struct, which the helper then
                            // adds to the pending list.
                            material_box_bind.boxcode = mbc.box_code;
                            material_box_bind.material = mbc.code;
                            material_box_bind.material_sap =mbc.material_code;
                            material_box_bind.num = mbc.num;
                            //将物料箱push到数组用于上传时的判断是否曾经绑定
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                        }
                    }

                    //箱托
                    if (list_btc != null)
                    {
                        //判断这个托的混合标识
                        if (list_btc[0].is_mix == 1)
                        {
                            // The first box-tray record decides the mix flag; set_mix_status then
                            // fixes tray_num at 999.
                            is_mix = true;
                            set_mix_status();
                        }
                        else
                        {
                            //取出物料编号，根据物料编号，取出物料信息，显示物料信息并设置托的物料数量
                            if (list_mbc != null)
                            {
                                // For an unmixed tray, the first material-box code fills the
                                // labels and sets tray_num.
                                show_material_info(list_mbc[0].code);
                            }
                            // Seeds the comparison so the next material scan is checked against
                            // the tray's existing material.
                            before_material = list_btc[0].material_code;
                        }
                        // Every box-tray record is queued, whatever its mix flag.
                        foreach (interPort.boxTrayCollectBean btc in list_btc)
                        {
                            box_tray_bind.boxcode = btc.box_code;
                            box_tray_bind.traycode = btc.tray_code;
                            box_tray_bind.material_sap = btc.material_code;
                            box_tray_bind.num = btc.num;
                            box_tray_bind.is_mix = btc.is_mix;

                            //将箱托push到数组用于上传时的判断是否已曾经绑定
                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
                        }
                    }

                    //物托
                    if (list_mtc != null)
                    {
                        // Each mixed record sets mixed status again. Each unmixed record calls
                        // show_material_info with the first record's code and copies its own SAP
                        // code into before_material, so after the loop before_material holds the
                        // last unmixed record's code.
                        foreach (interPort.materialTrayCollectBean mtc in list_mtc)
                        {
                            //判断这个托的混合标识 
                            if (mtc.is_mix == 1)
                            {
                                is_mix = true;
                                set_mix_status();
                            }
                            else
                            { 
                                show_material_info(list_mtc[0].code);
                                before_material = mtc.material_code;
                            }
                            // Loaded codes join the list view and material_tray_array, so the
                            // total label, the duplicate check and tray_is_full all count them.
                            ListViewItem item = new ListViewItem();
                            item.Text = mtc.code;
                            lv_material_detail.Items.Add(item);

                            material_tray_bind.material = mtc.code;
                            material_tray_bind.traycode = mtc.tray_code;
                            material_tray_bind.material_sap = mtc.material_code;
                            material_tray_bind.num = mtc.num;
                            material_tray_bind.is_mix = mtc.is_mix;
                            Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);
                        }
                    }
                    // Flags the tray with 0 only when existing data was found.
                    new Public_Fuc().set_is_ok(code, 3, 0);
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }

        /// <summary>
        /// 设置混托标识  
        /// </summary>
        private void set_mix_status()
        {
            // A mixed tray gets a fixed target of 999. The unmixed branch leaves tray_num as it
            // was.
            if (is_mix)
            {
                lb_mix.Text = "混托";
                tray_num = 999;
                mix_tray = "Y";
                o_mix = 1;
            }
            else
            {
                lb_mix.Text = "";
                mix_tray = "N";
                o_mix = 0;
            }

        }

        /// <summary>
        /// 根据step验证当前扫描的条码类型是否正确
        /// </summary>
        /// <param name="order"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool MessageInfoStep(int order, string id)
        {
            // At step 0 only tray prefixes pass. At step 1 the prefix must appear in
            // material_flag_all and also in material_f, so a material code of another kind gets
            // the serial-number message rather than the generic one. Any other step value rejects
            // the code.
            switch (order)
            {
                case 0:
                    if (tray_f.IndexOf(id) < 0)
                    {
                        MessageBox.Show("请扫托盘码");
                        return false;
                    }
                    else
                        return true;
                       
                case 1:
                    string material_type = String.Join("", XLFunctions.material_flag_all);
                    if (material_type.IndexOf(id) < 0)
                    {
                        MessageBox.Show("请扫物料码");
                        return false;                            
                    }
                    else
                    {
                        if (material_f.IndexOf(id) < 0) {
                            MessageBox.Show("请扫序列号类型物料条码");
                            return false;
                        }else
                            break;
                    }
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 扫描托盘码回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter triggers processing; other keys just edit the text box.
            if (e.KeyChar == '\r')
            {
                string code = txt_scan.Text.Trim();
                string code_mix = lb_tray_code.Text;

                // Checks run in this order: at least 7 characters, the identifier length rule, the
                // digit check and then the step prefix. Each failure clears the input and leaves
                // order unchanged.
                if (code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    return;
                }

                if (XLFunctions.SatisfyIdentifierLength(code) == false)
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                    return;
                }
                //判断条码是否为数字
                if (!Public_Fuc.ISNumDigit(code))
                {
                    MessageBox.Show("条码含有非法字符");
                    txt_scan.Text = "";
                    return;
                }
                //判断条码类型是否符合当前步骤
                if (MessageInfoStep(order, code.Substring(0, 1)) == false)
                {
                    txt_scan.Text = "";
                    return;
                }


                //扫描的是托盘码
                if (tray_f.IndexOf(code.Substring(0, 1)) > -1)
                {
                    if (order == 0)
                    {                     
                        bool is_ok = show_query_tray(code);
                        if (is_ok)
                        {
                            lb_tray_code.Text = code;
                            m_tray_code = code;
                            order = 1;
                        }
                        else {
                            txt_scan.Text = "";
                            return;
                        }
                    }
                      
                }
                // Material codes are handled only at step 1.
                if (material_f.IndexOf(code.Substring(0, 1)) > -1)
                {
                    if (order == 1)
                    {
                        //20位J开头且第18、19位为ZZ的条码特殊处理
                        if (code.Length == 20 && code.Substring(0, 1) == "J")
                        {
                            String char18 = code.Substring(17, 1);
                            String char19 = code.Substring(18, 1);
                            if (char18 == "Z" && char19 == "Z")
                            {
                                //这个时候进行校验，如果已存在分箱码，那就提示需扫分箱码，如果不存在分箱码就继续进行
                                int box_num = Public_Fuc.Query20DigistSingleBoxCode(code, XLFunctions.LoginAreaCode);
                                if (box_num == 0)
                                {
                                    MessageBox.Show("该物料有分箱码，请扫分箱码");
                                    txt_scan.Text = "";
                                    txt_scan.Focus();
                                    return;
                                }
                                else if (box_num == -2)
                                {
                                    MessageBox.Show("查询分箱码网络异常");
                                    txt_scan.Text = "";
                                    txt_scan.Focus();
                                    return;
                                }
                                else if (box_num == -1)
                                {
                                    MessageBox.Show("查询分箱码服务异常");
                                    txt_scan.Text = "";
                                    txt_scan.Focus();
                                    return;
                                }
                            }
                        }


                        // Only prefixes in material_verify are checked against the server. A
                        // result of 1 means already scanned; 0 or any value other than -2, -1 and
                        // 1 continues.
                        if (material_verify.IndexOf(code.Substring(0, 1)) > -1)
                        {
                            int exist = Public_Fuc.QueryMaterialCodeExist2Day(code.Trim());
                            if (exist == -2)
                            {
                                MessageBox.Show("请求校验超时,检查网络连接是否正常");
                                txt_scan.Text = "";
                                return;
                            }
                            if (exist == -1)
                            {
                                MessageBox.Show("校验异常，联系开发人员");
                                txt_scan.Text = "";
                                return;

                            }
                            if (exist == 1)
                            {
                                MessageBox.Show("该物料条码已被扫描，请扫另外的物料条码");
                                txt_scan.Text = "";
                                return;
                            }
                        }
                        
                        // Besides the labels, this sets num, m_material_code_sap and, unless the
                        // tray is mixed, tray_num; the mix comparison and the new record below
                        // rely on them. It returns false only when no material info comes back.
                        bool is_ok = show_material_info(code);
                        if (!is_ok)
                        {
                            MessageBox.Show("此条码无料号");
                            txt_scan.Text = "";
                            return;
                        }


                        // Duplicates are checked against the list view, which also holds the codes
                        // loaded for an existing tray.
                        if (Public_Fuc.lv_is_exist(lv_material_detail, code))
                        {
                            MessageBox.Show("此编码已存在");
                            txt_scan.Text = "";
                            return;

                        }
                        // The first material on a tray skips the comparison. A different SAP code
                        // on an unmixed tray needs confirmation: Yes turns the tray mixed and
                        // rewrites the flag in every pending record, No drops the scan. A mixed
                        // tray accepts any material without asking.
                        if (before_material != "")
                        {
                            if (before_material != m_material_code_sap)
                            {
                                if (is_mix == false)
                                {
                                    if (MessageBox.Show("确认混托？", "确认后不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        is_mix = true;
                                        set_mix_status();

                                        // Each pending record is cast out, flagged and stored back
                                        // at the same index.
                                        for (int i = 0; i < box_tray_array.Count; i++)
                                        {
                                            XLFunctions.struct_box_tray box_tray_temp = (XLFunctions.struct_box_tray)box_tray_array[i];
                                            box_tray_temp.is_mix = 1;
                                            box_tray_array[i] = box_tray_temp;
                                        }

                                        for (int i = 0; i < material_tray_array.Count; i++)
                                        {
                                            XLFunctions.struct_material_tray material_tray_temp = (XLFunctions.struct_material_tray)material_tray_array[i];
                                            material_tray_temp.is_mix = 1;
                                            material_tray_array[i] = material_tray_temp;
                                        }
                                    }
                                    else
                                    {
                                        txt_scan.Text = "";
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Same material: if the pending records already reach tray_num
                                // before this one is added, the tray is ended through the manual
                                // routine and this scan is dropped. Example: tray_num 40 with 40
                                // pending records ends the tray, and the 41st code must be scanned
                                // again on the next tray.
                                if (material_tray_array.Count >= tray_num)
                                {
                                    bt_end_tray_button();
                                    txt_scan.Text = "";
                                    return;
                                }
                            }
                        }

                        // This material becomes the reference for the next scan.
                        before_material = m_material_code_sap;


                        ListViewItem item = new ListViewItem(code);
                        // The newest code goes to the top and is highlighted.
                        lv_material_detail.Items.Insert(0, item);

                        Public_Fuc.SetFirstRowBgColor2ListView(lv_material_detail, Color.Yellow);


                        //push到数组里
                        material_tray_bind.material = code;
                        // The record takes num, the SAP code from show_material_info and o_mix, so
                        // a record made before a mix confirmation carries 0 until the rewrite loop
                        // above changes it.
                        material_tray_bind.traycode = m_tray_code;
                        material_tray_bind.num = num;
                        material_tray_bind.material_sap = m_material_code_sap;
                        material_tray_bind.is_mix = o_mix;
                        Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);


                        //判断这个托是否装满
                        if (tray_is_full())
                        {                          
                            // Full tray uploads automatically. Example: hu_count 4 × box_count 10
                            // gives tray_num 40, and the 40th pending record triggers it. On
                            // failure the method returns with order still 1, the list intact and
                            // the scan text kept.
                            if (!(upload_box_tray() && upload_material_box() && upload_material_tray()))
                            {
                                txt_scan.Focus();
                                return;

                            }

                            // Same completion flag as the manual end.
                            new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                            //列表清空
                            lv_material_detail.Items.Clear();
                            //清空箱码因为此箱码内及托内已经满了
                            m_box_code = "";

                            // Order is reset after clear_All because clear_All leaves it
                            // untouched.
                            clear_All();
                            order = 0;
                        }
                        else {
                            order = 1;
                        }

                    }

                }
                // Reached after an accepted scan, and also when the first character matched
                // neither branch.
                txt_scan.Text = "";
                // Refreshes the count label, for example "12/40".
                set_total_num();
            }
        }

        /// <summary>
        /// 回显物料信息保存物料序列号数量-取物料每托的总箱数*每箱数量给托装满数量赋值
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool show_material_info(string code)
        {
            // A null result means no material data for this code; the labels and fields stay as
            // they were.
            interPort.materialInfoBean material_info = new Public_Fuc().GetMaterialInfo(code);
            if (material_info != null)
            {
                lb_material_code.Text = code;
                lb_material_sap.Text = material_info.material_sap_code;
                lb_material_sap_name.Text = material_info.material_sap_name;
                num = material_info.material_num;
                // On a mixed tray, tray_num stays at the 999 set by set_mix_status.
                if (!is_mix)
                {
                    if (material_info.material_hu_count < 1)
                    {
                        // Example: hu_count 0 gives 9999; hu_count 5 with box_count 8 gives 40.
                        tray_num = 9999;
                    }
                    else
                    {
                        tray_num = material_info.material_hu_count * material_info.material_box_count;
                    }

                }
                m_material_code_sap = material_info.material_sap_code;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置每托装满数量
        /// </summary>
        private void set_total_num() {
            // Shows listed codes over the target, so a freshly cleared screen reads "0/0".
            lb_material_num_total.Text = lv_material_detail.Items.Count.ToString() + "/" + tray_num;
        }

        /// <summary>
        /// 上传物料箱绑定信息
        /// </summary>
        /// <returns></returns>
        private bool upload_material_box()
        {
            // Converts each pending struct into a service bean at the same index.
            interPort.materialBoxCollectBean[] list = new interPort.materialBoxCollectBean[material_box_array.Count];
            for (int i = 0; i < material_box_array.Count; i++)
            {
                interPort.materialBoxCollectBean material_box = new interPort.materialBoxCollectBean();
                material_box.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;
                material_box.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;
                material_box.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
                material_box.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;
                list[i] = material_box;
            }

            // Nothing pending counts as success, so the upload chain goes on to the next list.
            if ((list == null || list.Length == 0) == true)
            {
                return true;
            }
            
            try
            {
                // The account name is sent with the "^inner" suffix, as in the material-tray
                // upload; the box-tray upload sends the plain login name.
                if (Public_Fuc.UploadMaterialBoxCollection(list, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
                {
                    MessageBox.Show("上传成功");
                    // Clearing only on success lets a failed chain be retried without duplicating
                    // records already sent.
                    material_box_array.Clear();
                    return true;
                }
                else
                {
                    MessageBox.Show("上传失败");
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }

        /// <summary>
        /// 上传箱托绑定信息
        /// </summary>
        /// <returns></returns>
        private bool upload_box_tray()
        {
            // Same conversion as the material-box upload, plus the mix flag.
            interPort.boxTrayCollectBean[] list = new interPort.boxTrayCollectBean[box_tray_array.Count];
            for (int i = 0; i < box_tray_array.Count; i++)
            {
                interPort.boxTrayCollectBean box_tray = new interPort.boxTrayCollectBean();
                box_tray.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
                box_tray.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
                box_tray.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
                box_tray.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
                box_tray.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;
                list[i] = box_tray;
            }

            // Returns true when no box-tray records are pending, which is the usual case for trays
            // built only from serial scans.
            if ((list == null || list.Length == 0) == true)
            {
                return true;
            }

            try
            {
                if (Public_Fuc.UploadBoxTrayCollection(list, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
                {
                    MessageBox.Show("上传成功");
                    // Clearing here means a later retry of the chain skips this upload.
                    box_tray_array.Clear();
                    return true;
                }
                else
                {
                    MessageBox.Show("上传失败");
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }
        /// <summary>
        /// 上传物料托绑定信息
        /// </summary>
        /// <returns></returns>
        private bool upload_material_tray()
        {
            // Builds the beans that carry each scanned code with its tray, SAP code, quantity and
            // mix flag.
            interPort.materialTrayCollectBean[] list = new interPort.materialTrayCollectBean[material_tray_array.Count];
            for (int i = 0; i < material_tray_array.Count; i++)
            {
                interPort.materialTrayCollectBean material_tray = new interPort.materialTrayCollectBean();
                material_tray.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
                material_tray.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
                material_tray.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
                material_tray.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
                material_tray.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;
                list[i] = material_tray;
            }

            // Every exit from this method clears the scan text, including failure paths.
            if ((list == null || list.Length == 0) == true)
            {
                txt_scan.Text = "";
                return true;
            }

            try
            {
                if (Public_Fuc.UploadMaterialTrayCollection(list, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
                {
                    MessageBox.Show("上传成功");
                    // The count that tray_is_full checks restarts at zero once this succeeds.
                    material_tray_array.Clear();
                    txt_scan.Text = "";
                    return true;
                }
                else
                {
                    MessageBox.Show("上传失败");
                    txt_scan.Text = "";
                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                txt_scan.Text = "";
                return false;
            }
        }

        /// <summary>
        /// 物料托绑定满了
        /// </summary>
        /// <returns></returns>
        private bool tray_is_full()
        {
            // Uses exact equality against the pending material-tray count, which includes records
            // loaded for an existing tray; the pre-add check in the scan handler covers counts
            // that are already at or above the target.
            if (material_tray_array.Count == tray_num)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除所有临时数据
        /// </summary>
        private void clear_All()
        {
            // Fresh scratch records stop field values from one tray leaking into the next.
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();

            // Resets all tray, material and mix state for the next tray. It does not clear the
            // three pending ArrayLists or order, and leaves mix_tray unchanged; successful uploads
            // empty the lists, and callers set order.
            tray_num = 0;
            m_tray_code = "";
            m_box_code = "";
            m_material_code = "";
            m_material_code_sap = "";
            is_mix = false;
            o_mix = 0;
            lb_mix.Text = "";
            lb_tray_code.Text = "";
            lb_material_code.Text = "";
            lb_material_num_total.Text = "0/0";
            lb_material_sap.Text = "";
            lb_material_sap_name.Text = "";
            txt_scan.Text = "";
            lv_material_detail.Items.Clear();
            // Rewrites the total label from the now empty list and tray_num 0.
            set_total_num();
            txt_scan.Focus();
            // With the reference cleared, the first material on the next tray is accepted without
            // the mix prompt.
            before_material = "";
        }

        /// <summary>
        /// 加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Material_Tray_Serial_Load(object sender, EventArgs e)
        {
            // Starts with default scratch records and puts focus on the scan box so the first scan
            // lands there.
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();
            txt_scan.Focus();
        }

        /// <summary>
        /// 键盘抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Material_Tray_Serial_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see F9 and F4 even while the scan box has focus.
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            if (Keys.F4 == e.KeyCode)
            {
                bt_end_tray_button();
            }
        }

        private void Form_Main_Material_Tray_Serial_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is blocked while any code is listed, including after a failed automatic
            // upload on a full tray.
            if (lv_material_detail.Items.Count != 0) {
                MessageBox.Show("当前托中有数据未上传，请先手工结束当前托操作");
                txt_scan.Focus();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Wired to the F4 button; it runs the same end routine as the F4 key.
        /// </summary>
        private void bt_submit_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
        }
    }
}
