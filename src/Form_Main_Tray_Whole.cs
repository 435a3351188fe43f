/*
 * Runs a handheld screen that binds pallet codes to manually counted, non-serial material
 * barcodes. The `order` field is a step counter: 0 waits for a pallet scan, 1 waits for a material
 * scan, and 2 waits for the quantity to be confirmed with F3. A pallet scan loads any bindings the
 * server already holds into three pending lists and the detail list view. Each confirmed material
 * quantity is added to both as well. Ending the pallet with F4 (or by reaching the package base
 * exactly) uploads the lists in a fixed order, records the pallet in the history list and resets
 * the screen for the next pallet.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// Form whose fields are shared across the scan, confirm and end-pallet handlers; every flag
    /// and list below describes the single pallet currently being filled.
    /// </summary>
    public class Form_Main_Tray_Whole : Form
    {
        /// <summary>
        /// Step counter read by MessageInfoStep to reject out-of-order scans; txt_scan_KeyPress
        /// moves it 0→1→2, bt_submit_button moves it back to 1, and bt_end_tray_button sets it to
        /// 0.
        /// </summary>
        public int order = 0; //操作的步骤 托盘 - 物料 - 数量 
        /// <summary>
        /// Capacity value for the current pallet: 9999 when mixed, box count times unit count from
        /// show_material_info otherwise, and 0 after a confirm or a reset.
        /// </summary>
        public int tray_num = 0;
        public String m_tray_code = "";
        public String m_box_code = "";
        public String m_material_code = "";
        public String m_material_code_sap = "";
        public int num = 0;
        /// <summary>
        /// SAP material code of the last accepted material on this pallet; while it is empty the
        /// first material scan is accepted without the mixing prompt.
        /// </summary>
        public String before_material = "";

        /// <summary>
        /// The three prefix sets are joined into plain strings so that a barcode's first character
        /// can be tested with IndexOf; a result of -1 means the prefix is not in the set.
        /// </summary>
        public string box_f = String.Join("", XLFunctions.box_flag);
        /// <summary>
        /// Only prefixes in this manual set can be counted on this screen; MessageInfoStep uses the
        /// wider material_flag_all set to tell a serial-type material apart from a non-material
        /// code.
        /// </summary>
        public string material_f = String.Join("", XLFunctions.material_flag_manual);//非序列号类型
        public string tray_f = String.Join("", XLFunctions.tray_flag);

        /// <summary>
        /// Mixed-pallet state is kept in three forms: is_mix drives the logic, mix_tray ("Y"/"N")
        /// is written into the history list, and o_mix (1/0) is stored on each new material-pallet
        /// entry.
        /// </summary>
        public bool is_mix = false;
        public String mix_tray = "N";
        public int o_mix = 0;
        /// <summary>
        /// Pending upload lists filled by show_query_tray and, for material_tray_array, by each
        /// confirm; each upload method clears its own list only after the server accepts it.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        public ArrayList box_tray_array = new ArrayList();
        public ArrayList material_tray_array = new ArrayList();
        //保存箱 、纸箱、托盘 与物料 关系
        public XLFunctions.struct_box_tray box_tray_bind;
        public XLFunctions.struct_material_box material_box_bind;
        public XLFunctions.struct_material_tray material_tray_bind;

        private Label lb_package_num;
        private TextBox txt_material_num;

        private Label label_tray_detail;
        private Label label6;
        private Label label5;
        private Label lb_material_sap_name;
        private Label label4;
        private Label lb_material_sap;
        private Label label2;
        private Label lb_material_code;
        private Label label1;
        private ListView lv_tray_his;
        private ColumnHeader columnHeader2;
        private Button bt_submit;
        private Button bt_exit;
        private ColumnHeader columnHeader1;
        private Label label9;
        private Label label8;
        private ListView lv_tray_detail;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label lb_material_num_total;
        private Label label12;
        private Label lb_tray_num_total;
        private Label label14;
        private Button bt_end_tray;
        private Label lb_tray_code;
        private Label label15;
        private Label label3;
        private ColumnHeader columnHeader3;
        private Label lb_mix;
        private TextBox txt_scan;

        public Form_Main_Tray_Whole()
        {
            InitializeComponent();
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the pallet's existing bindings (query type 3 within the login area) into the
        /// pending lists and the detail view, then derives the mixed state and before_material from
        /// them. Returns false only when an exception is caught; an empty server answer still
        /// returns true, so the pallet is accepted as new.
        /// </summary>
        private bool show_query_tray(string code)
        {
            try
            {
                // One call returns all three collections; any of the arrays may be null, and each
                // one is checked separately below.
                interPort.allCollectionBean all_bean = new Public_Fuc().GetAllCollection(code, 3, XLFunctions.LoginAreaCode);
                interPort.materialBoxCollectBean[] mbcb = all_bean.list_mbc;
                interPort.materialTrayCollectBean[] mtcb = all_bean.list_mtc;
                interPort.boxTrayCollectBean[] mbtc = all_bean.list_btc;

                // When all three arrays are null nothing is loaded and set_is_ok is not called for
                // this pallet.
                if (mbtc != null || mbcb != null || mtcb != null)
                {
                    //add data to array first 
                    if (mbcb != null)
                    {
                        foreach (interPort.materialBoxCollectBean mbc_bean in mbcb)
                        {
                            material_box_bind.boxcode = mbc_bean.box_code;
                            material_box_bind.material = mbc_bean.code;
                            material_box_bind.material_sap = mbc_bean.material_code;
                            material_box_bind.num = mbc_bean.num;
                            // Material-box rows go only into the pending list; they are not shown
                            // in the detail view, which lists material-pallet rows only.
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                        }
                    }
                    if (mbtc != null)
                    {
                        foreach (interPort.boxTrayCollectBean bt_msg in mbtc)
                        {
                            box_tray_bind.boxcode = bt_msg.box_code;
                            box_tray_bind.traycode = bt_msg.tray_code;
                            box_tray_bind.material_sap = bt_msg.material_code;
                            box_tray_bind.num = bt_msg.num;
                            box_tray_bind.is_mix = bt_msg.is_mix;
                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
                        }
                        // Mixed state is read from the first box row. A pallet whose boxes hold
                        // no material-box rows shows no material; the next material scan sets it.
                        if (mbtc[0].is_mix == 1)
                        {
                            // A mixed first row switches the whole screen to mixed mode, which
                            // also sets tray_num to 9999 through set_mix_status.
                            is_mix = true;
                            set_mix_status();
                        }
                        else
                        {
                            if (mbcb != null)
                            {
                                // Fills the material labels, the package base and
                                // m_material_code_sap from the first material-box row, so the
                                // screen shows what the pallet already holds.
                                show_material_info(mbcb[0].code);
                            }
                            // Seeds before_material so that the next scan of a different material
                            // code raises the mixing prompt.
                            before_material = mbtc[0].material_code;
                        }
                    }
                    if (mtcb != null)
                    {
                        foreach (interPort.materialTrayCollectBean mt_msg in mtcb)
                        {
                            material_tray_bind.material = mt_msg.code;
                            material_tray_bind.traycode = mt_msg.tray_code;
                            material_tray_bind.material_sap = mt_msg.material_code;
                            material_tray_bind.num = mt_msg.num;
                            material_tray_bind.is_mix = mt_msg.is_mix;
                            Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);

                            // Each server row becomes one detail row of barcode and quantity;
                            // show_material_info and bt_submit_button later sum these rows by
                            // barcode.
                            ListViewItem item = new ListViewItem();
                            item.Text = mt_msg.code;
                            item.SubItems.Add(mt_msg.num.ToString());
                            lv_tray_detail.Items.Add(item);
                            // Any single mixed row turns mixed mode on, and nothing here turns it
                            // back off. Otherwise before_material is overwritten row by row, so
                            // the last non-mixed row sets it.
                            if (mt_msg.is_mix == 1)
                            {
                                is_mix = true;
                                set_mix_status();
                            }
                            else
                            {
                                before_material = mt_msg.material_code;
                            }
                        }
                    }

                    // Passes 0 for the flag that bt_end_tray_button sets to 1 after a successful
                    // upload, and does so only when the server returned some binding data.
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
        /// Keeps the label, mix_tray and o_mix in step with is_mix; only the mixed branch changes
        /// tray_num (to 9999), while the non-mixed branch leaves it as it is.
        /// </summary>
        private void set_mix_status()
        {
            if (is_mix)
            {
                lb_mix.Text = "混托";
                tray_num = 9999;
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
        /// 判断当前状态是否扫描正确
        /// </summary>
        /// <param name="order"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool MessageInfoStep(int order, string id)
        {
            // Step 0 accepts only a pallet prefix, so a material scanned before a pallet is
            // refused with a prompt.
            if (order == 0)
            {
                if (tray_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫托盘码");
                    return false;
                }
                return true;
            }
            else if (order == 1)
            {
                // Two checks in order: a code with no material prefix at all gets the general
                // prompt, while a material code outside the manual set gets the message asking for
                // a non-serial barcode.
                string all_material_f = String.Join("", XLFunctions.material_flag_all);

                if (all_material_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫物料码");
                    return false;
                }

                if (material_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫非序列号类型物料条码");
                    return false;
                }
                return true;
            }
            else if (order == 2)
            {
                // During step 2 every scan is refused until the quantity is confirmed, which keeps
                // the shown material and the entered quantity paired.
                MessageBox.Show("请先确认数量");
                return false;
            }
            // Any other step value refuses the scan.
            return false;
        }

        /// <summary>
        /// Handles a scan only when Enter arrives. Each check clears the box and returns on
        /// failure, so a bad code never changes the step.
        /// </summary>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                String code = txt_scan.Text.Trim();
                // Codes shorter than 7 characters are treated as an empty or broken scan before
                // the format checks run.
                if (code.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    return;
                }

                //判断第一个条码是否符合条码规则
                if (!XLFunctions.SatisfyIdentifierLength(code))
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                    return;
                }
                if (!Public_Fuc.ISNumDigit(code))
                {
                    MessageBox.Show("条码含有非法字符");
                    txt_scan.Text = "";
                    return;
                }

                // Only the first character is used as the type prefix for the step check and for
                // the branches below.
                if (!MessageInfoStep(order, code.Substring(0, 1)))
                {
                    txt_scan.Text = "";
                    return;
                }

                //TRAY
                if (tray_f.IndexOf(code.Substring(0, 1)) > -1)
                {
                    // The pallet branch acts only at step 0, so a pallet code cannot replace the
                    // current pallet while a pallet is open.
                    if (order == 0)
                    {
                        // -2 means timeout, -1 means service error and 1 means the pallet is
                        // already full; any other value lets the scan continue.
                        int mt_re = new Public_Fuc().QueryTrayMaterialFull(code.Trim(), XLFunctions.LoginAreaCode);
                        if (mt_re == -2)
                        {
                            MessageBox.Show("请求查询服务超时，检查网络状况");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (mt_re == -1)
                        {
                            MessageBox.Show("请求查询服务异常，联系开发人员");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (mt_re == 1)
                        {
                            MessageBox.Show("此托已满，请扫另一托盘");
                            txt_scan.Text = "";
                            return;
                        }

                        // The pallet becomes current and the step moves to 1 only after its
                        // existing bindings load without an exception.
                        bool show_re = show_query_tray(code);
                        if (show_re)
                        {
                            lb_tray_code.Text = code;
                            m_tray_code = code;
                            order = 1;
                        }
                        else
                        {
                            // On a query failure the scan box is not cleared and the step stays at
                            // 0, so the same code can be sent again.
                            return;//查询异常
                        }
                    }
                }
                if (material_f.IndexOf(code.Substring(0, 1)) > -1)
                {
                    if (order == 1)
                    {
                        // -1 means the barcode has no material record; 0 means the package base is
                        // zero, and show_material_info has already shown its own message for that
                        // case.
                        int re = show_material_info(code.Trim());
                        if (re == -1)
                        {
                            MessageBox.Show("此条码无料号", "red");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (re == 0)
                        {
                            txt_scan.Text = "";
                            return;
                        }
                        //判断物料是否相同
                        if (before_material != "")
                        {
                            //判断物料是否相同 切换物料 也需要手工确认
                            if (!(before_material == m_material_code_sap))
                            {
                                //已开启混托时不需要再次询问
                                if (!is_mix)
                                {
                                    // 询问是否混料
                                    DialogResult dr = MessageBox.Show("确认混托？", "确认后不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                    // Answering Yes is final for this pallet: mixed mode is
                                    // switched on and every pending box-pallet and material-pallet
                                    // entry is marked mixed, so the whole pallet uploads as mixed.
                                    if (dr == DialogResult.Yes)
                                    {
                                        //设置标志混物料
                                        is_mix = true;
                                        set_mix_status();//更新混物料状态
                                        for (int i = 0; i < box_tray_array.Count; i++)
                                        {
                                            // The list holds boxed structs, so the cast yields a
                                            // copy; the copy is changed and then written back into
                                            // the same slot, otherwise the change would be lost.
                                            XLFunctions.struct_box_tray temp = (XLFunctions.struct_box_tray)box_tray_array[i];
                                            temp.is_mix = 1;
                                            box_tray_array[i] = temp;
                                        }
                                        for (int i = 0; i < material_tray_array.Count; i++)
                                        {
                                            XLFunctions.struct_material_tray temp = (XLFunctions.struct_material_tray)material_tray_array[i];
                                            temp.is_mix = 1;
                                            material_tray_array[i] = temp;
                                        }
                                    }
                                    else //不能混物料 啥都不干
                                    {
                                        // Answering No discards this scan and leaves the step at
                                        // 1. The labels still show the refused material until the
                                        // next scan replaces them.
                                        txt_scan.Text = "";
                                        txt_scan.Focus();
                                        return;
                                    }
                                }
                            }
                        }
                        //更新标志
                        if (is_mix)
                        {
                            mix_tray = "Y";
                            o_mix = 1;
                        }
                        else
                        {
                            mix_tray = "N";
                            o_mix = 0;
                        }
                        // before_material advances only after the scan is accepted, so a refused
                        // mix does not change the reference material.
                        before_material = m_material_code_sap;//上一次扫码物料
                        m_material_code = code;
                        order = 2;
                        // The quantity box already holds the remaining count computed by
                        // show_material_info, so the operator can confirm it directly.
                        txt_material_num.Focus();
                    }
                }

                // Also reached when a prefix matched neither branch for the current step; the
                // totals are refreshed either way.
                txt_scan.Text = "";
                set_total_num();
            }
        }

        /// <summary>
        /// 根据物料条码去查询物料信息
        /// </summary>
        /// <param name="code"></param> 物料条码
        /// <returns></returns>1 成功 0 最大托盘基数为0 -1 无效物料码
        private int show_material_info(string code)
        {
            // A null result means an unknown barcode and returns -1 without changing any label.
            interPort.materialInfoBean mt_msg = new Public_Fuc().GetMaterialInfo(code);
            if (mt_msg != null)
            {
                // get material infomation ok 
                lb_material_code.Text = code;
                lb_material_sap.Text = mt_msg.material_sap_code;
                lb_material_sap_name.Text = mt_msg.material_sap_name;

                // The package base is box count times unit count; for example 12 boxes of 40 units
                // gives 480.
                int max_package_num_now = mt_msg.material_box_count * mt_msg.material_hu_count;
                if (max_package_num_now == 0)
                {
                    MessageBox.Show("此条码维护信息有误，最大托盘基数为0");
                    txt_scan.Text = "";
                    return 0;
                }
                lb_package_num.Text = max_package_num_now.ToString();

                //统计托盘明细中该物料已有数量
                int sum_temp = 0;
                // Adds the quantities already recorded for this exact barcode; with a base of 480
                // and existing rows of 150 and 50, the box is prefilled with 480 - 200 = 280.
                for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                {
                    ListViewItem item = lv_tray_detail.Items[i];
                    if (item.Text == code)
                    {
                        sum_temp += int.Parse(item.SubItems[1].Text);
                    }
                }
                int num_temp = max_package_num_now - sum_temp;
                txt_material_num.Text = num_temp.ToString();
                // In mixed mode the capacity stays at the 9999 set by set_mix_status.
                if (!is_mix) //非混物料状态 设置托盘最大存储量
                {
                    if (mt_msg.material_hu_count == 0)
                    {
                        tray_num = 9999;
                    }
                    else
                    {
                        tray_num = mt_msg.material_box_count * mt_msg.material_hu_count;
                    }
                }
                // m_material_code_sap is set only on success; txt_scan_KeyPress compares it with
                // before_material to decide whether mixing is involved.
                m_material_code_sap = mt_msg.material_sap_code;
                return 1;
            }
            else
                return -1;
        }

        /// <summary>
        /// 设置托盘详情和托盘历史的数量统计
        /// </summary>
        private void set_total_num()
        {
            // The material total counts distinct detail rows, not units; the pallet total counts
            // pallets recorded in the history list.
            lb_material_num_total.Text = lv_tray_detail.Items.Count.ToString();
            lb_tray_num_total.Text = lv_tray_his.Items.Count.ToString();
        }

        /// <summary>
        /// Resets the per-pallet fields, labels and detail list. It does not touch the pending
        /// lists, the history list or order; callers set order themselves, and the upload methods
        /// empty the lists.
        /// </summary>
        private void clear_All()
        {
            //結構體清理下
            this.material_box_bind = new XLFunctions.struct_material_box();
            this.material_tray_bind = new XLFunctions.struct_material_tray();
            this.box_tray_bind = new XLFunctions.struct_box_tray();
            lv_tray_detail.Items.Clear();
            
            lb_material_sap_name.Text = "";
            tray_num = 0;
            m_tray_code = "";
            m_box_code = "";
            m_material_code = "";
            m_material_code_sap = "";
            num = 0;
            mix_tray = "N";
            is_mix = false;
            o_mix = 1;
            lb_tray_code.Text = "";
            lb_material_code.Text = "";
            lb_material_num_total.Text = "0";//sweep goods num
            lb_material_sap.Text = "";
            lb_tray_code.Text = "";
            lb_mix.Text = "";
            txt_scan.Text = "";
            set_total_num();
            txt_scan.Focus();
            before_material = "";
            lb_package_num.Text = "";
        }

        private void bt_submit_Click(object sender, EventArgs e)
        {
            bt_submit_button();
        }

        /// <summary>
        /// Confirms the quantity for the scanned material, checks the pallet against its package
        /// base, records the entry, and ends the pallet automatically when the base is reached
        /// exactly.
        /// </summary>
        private void bt_submit_button()
        {
            bool count_ok = false;
            //record this time data for history
            String m_code = lb_material_code.Text;
            String t_code = lb_tray_code.Text;
            String num = txt_material_num.Text.Trim();
            String sap = lb_material_sap.Text;

            //验证数量
            if (num == "0" || num.Length == 0)
                return;
            try
            {
                // The capacity check applies only to non-mixed pallets, and the sum includes every
                // detail row. For example, a base of 480 with 200 already recorded accepts 280
                // (exact, so count_ok) and refuses 300 (500 > 480).
                if (!is_mix)
                {
                    int num_total = Int32.Parse(num);
                    if (num_total < 0)
                        return;
                    for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                    {
                        ListViewItem.ListViewSubItem lvi_num = lv_tray_detail.Items[i].SubItems[1];
                        num_total += Int32.Parse(lvi_num.Text);
                    }

                    // An empty package-base label makes this parse throw, and the catch below
                    // reports it as bad data.
                    int package_num = Int32.Parse(lb_package_num.Text.Trim());
                    if (num_total > package_num)
                    {
                        MessageBox.Show("托盘实际数量大于托盘最大基数");
                        txt_material_num.Focus();
                        return;
                    }
                    if (num_total == Int32.Parse(lb_package_num.Text.Trim()))
                    {
                        count_ok = true;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("非法数据格式");
                txt_material_num.Focus();

                return;
            }


            if (order == 2)
            {
                if (m_code == "")
                {
                    MessageBox.Show("请先扫描物料条码");
                }

                // A non-numeric quantity sends focus back to the quantity box without recording
                // anything.
                if (Public_Fuc.IsNumeric(num))
                {

                }
                else
                {
                    MessageBox.Show("请填写正确的数字");
                    txt_material_num.Focus();
                    return;
                }
                // The pending entry carries the pallet, barcode, quantity, SAP code and current
                // mix flag (o_mix) for the later upload.
                material_tray_bind.material = m_code;
                material_tray_bind.traycode = t_code;
                material_tray_bind.num = Convert.ToInt32(num);
                material_tray_bind.is_mix = o_mix;
                material_tray_bind.material_sap = sap;
                Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);

                //update table_2 /显示 中间列
                lv_tray_detail.BeginUpdate();
                //集合里找是否存在重复的如果有的话 累加 更新界面
                if (lv_tray_detail.Items.Count > 0)
                {
                    // Merges by barcode: an existing row is removed and its quantity carried over.
                    // For example, a row "X 200" plus a confirm of 80 becomes a new top row "X
                    // 280", highlighted yellow.
                    ListViewItem item_temp = null;
                    int sub_num = 0;
                    for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                    {
                        item_temp = lv_tray_detail.Items[i];
                        if (item_temp.Text == m_code) //如果有 累加 在界面搜索其位置
                        {
                            sub_num = Int32.Parse(item_temp.SubItems[1].Text);
                            lv_tray_detail.Items.Remove(item_temp);
                            break;
                        }
                    }
                    //创建
                    ListViewItem item_temp2 = new ListViewItem();
                    item_temp2.Text = m_code;
                    sub_num += Int32.Parse(num);
                    item_temp2.SubItems.Add(sub_num.ToString());
                    //添加至指定位置
                    lv_tray_detail.Items.Insert(0, item_temp2);

                    //设置颜色
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                }
                else //集合里面不存在直接插入
                {
                    //创建
                    ListViewItem item_temp2 = new ListViewItem();
                    item_temp2.Text = m_code;
                    item_temp2.SubItems.Add(num);

                    //添加至指定位置
                    lv_tray_detail.Items.Insert(0, item_temp2);

                    //设置颜色
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                }
                // After the list update, the material fields are cleared and the step returns to
                // 1, so the next material can be scanned on the same pallet.
                lv_tray_detail.EndUpdate();

                lb_material_code.Text = "";
                lb_material_sap.Text = "";
                lb_material_sap_name.Text = "";
                txt_material_num.Text = "";
                lb_package_num.Text = "";
                order = 1;
                tray_num = 0;
                set_total_num();
                txt_scan.Focus();
            }
            // Only the non-mixed exact-fill case ends the pallet here; mixed pallets are ended
            // only with F4 or the end button.
            if (count_ok == true)
            {
                bt_end_tray_button();
            }

        }


        /// <summary>
        /// Starts from a clean state. The step is already 0 from the field initializer.
        /// </summary>
        private void Form_Main_Tray_Whole_Load(object sender, EventArgs e)
        {
            //結構體清理
            this.material_box_bind = new XLFunctions.struct_material_box();
            this.material_tray_bind = new XLFunctions.struct_material_tray();
            this.box_tray_bind = new XLFunctions.struct_box_tray();

            //do other thing
            clear_All();
            txt_scan.Focus();
        }

        /// <summary>
        /// Puts focus back on the scan box each time the form is activated, so scanner input lands
        /// there.
        /// </summary>
        private void Form_Main_Tray_Whole_Activated(object sender, EventArgs e)
        {
            txt_scan.Focus();
        }

        private void bt_end_tray_Click(object sender, EventArgs e)
        {
            bt_end_tray_button();
        }

        /// <summary>
        /// Finishes the current pallet: uploads the pending lists, flags the pallet on the server,
        /// adds it to the history list and resets the screen.
        /// </summary>
        private void bt_end_tray_button()
        {
            if (m_tray_code != "") //check fist step 
            {
                if (m_box_code != "")
                {
                    MessageBox.Show("请先完成箱绑定");
                    txt_scan.Focus();
                    txt_scan.Text = "";
                    return;
                }

                // A pallet with no detail rows is dropped locally; nothing is uploaded and
                // set_is_ok is not called for it.
                if (lv_tray_detail.Items.Count == 0)//如果界面当前数量为0 直接点击下一托，直接清除界面数据
                {
                    clear_All();
                    txt_scan.Focus();
                    txt_scan.Text = "";
                    order = 0;
                    set_total_num();
                    return;
                }

                // Uploads run in the order box-pallet, material-box, material-pallet, and && stops
                // at the first failure. Lists that were already uploaded have been cleared, so a
                // retry sends only the lists that remain.
                if (upload_box_tray()
                     && upload_material_box()
                     && upload_material_tray())
                {
                }
                else
                {
                    txt_scan.Focus();
                    return;
                }


                //设置 is_ok=1 表示明细满
                new Public_Fuc().set_is_ok(m_tray_code, 3, 1);

                //update table_1  显示第一项
                lv_tray_his.BeginUpdate();
                // The history list keeps one row per pallet code: an older row for the same pallet
                // is removed, and a new top row records the pallet code, its number of distinct
                // material rows and its Y/N mix flag.
                if (lv_tray_his.Items.Count > 0)
                {
                    ListViewItem item_temp = null;

                    for (int i = 0; i < lv_tray_his.Items.Count; i++)
                    {
                        item_temp = lv_tray_his.Items[i];
                        if (item_temp.Text == m_tray_code)
                        {
                            lv_tray_his.Items.Remove(item_temp);
                            break;
                        }
                    }
                    //  create a item
                    ListViewItem item = new ListViewItem();
                    item.Text = m_tray_code;
                    item.SubItems.Add(lv_tray_detail.Items.Count.ToString());
                    item.SubItems.Add(mix_tray);

                    //  add to index
                    lv_tray_his.Items.Insert(0, item);

                    //设置颜色
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_his, Color.Yellow);
                }
                else //集合里面不存在直接插入
                {
                    //  create a item
                    ListViewItem item = new ListViewItem();
                    item.Text = m_tray_code;
                    item.SubItems.Add(lv_tray_detail.Items.Count.ToString());
                    item.SubItems.Add(mix_tray);

                    //  add to index
                    lv_tray_his.Items.Insert(0, item);

                    //设置颜色
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_his, Color.Yellow);
                }
                lv_tray_his.EndUpdate();
                 
                // The step is reset before clear_All, which leaves order unchanged.
                order = 0;
            }
            else
            {
                MessageBox.Show("尚未扫描托盘码");
                txt_scan.Focus();
                txt_scan.Text = "";

                return;
            }
            // Reached only after a successful upload; the early-return paths above skip the reset.
            clear_All();

        }

        /// <summary>
        /// Converts the pending material-box structs into service beans. An empty list returns true
        /// without contacting the server.
        /// </summary>
        private bool upload_material_box()
        {
            interPort.materialBoxCollectBean[] upload_data = new interPort.materialBoxCollectBean[material_box_array.Count];
            for (int i = 0; i < material_box_array.Count; i++)
            {
                interPort.materialBoxCollectBean tempb = new interPort.materialBoxCollectBean();
                tempb.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;//物料条码
                tempb.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;//纸箱
                tempb.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
                tempb.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;//数量
                upload_data[i] = tempb;
            }
            if (upload_data == null || upload_data.Length == 0)
                return true;
            try
            {
                // This upload passes the login name with the "^inner" suffix, like
                // upload_material_tray; upload_box_tray passes the plain login name.
                if (Public_Fuc.UploadMaterialBoxCollection(upload_data, XLFunctions.LoginAreaCode,
                    XLFunctions.LoginName + "^inner"))
                {
                    MessageBox.Show("上传成功");
                    // The list is cleared only after success, so after a failure or exception the
                    // rows stay for the next attempt.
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
        /// Converts the pending box-pallet structs, including each entry's mix flag, into service
        /// beans and uploads them. Returns true for an empty list and false on rejection or
        /// exception.
        /// </summary>
        private bool upload_box_tray()
        {
            interPort.boxTrayCollectBean[] upload_data = new interPort.boxTrayCollectBean[box_tray_array.Count];
            for (int i = 0; i < box_tray_array.Count; i++)
            {
                interPort.boxTrayCollectBean bt_msg = new interPort.boxTrayCollectBean();
                bt_msg.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
                bt_msg.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
                bt_msg.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
                bt_msg.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
                bt_msg.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;
                upload_data[i] = bt_msg;

            }
            if (upload_data == null || upload_data.Length == 0)
                return true;
            try
            {
                if (Public_Fuc.UploadBoxTrayCollection(upload_data, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
                {
                    MessageBox.Show("上传成功");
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
        /// Same pattern for material-pallet entries, which include rows loaded from the server as
        /// well as confirmed ones. The scan box is cleared on every exit except the exception path.
        /// </summary>
        private bool upload_material_tray()
        {
            interPort.materialTrayCollectBean[] upload_data = new interPort.materialTrayCollectBean[material_tray_array.Count];
            for (int i = 0; i < material_tray_array.Count; i++)
            {
                interPort.materialTrayCollectBean mt_msg = new interPort.materialTrayCollectBean();
                mt_msg.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
                mt_msg.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
                mt_msg.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
                mt_msg.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
                mt_msg.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;
                upload_data[i] = mt_msg;
            }
            if (upload_data == null || upload_data.Length == 0)
            {
                txt_scan.Text = "";
                return true;
            }
            try
            {
                if (Public_Fuc.UploadMaterialTrayCollection(upload_data, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
                {
                    MessageBox.Show("上传成功");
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
                return false;
            }

        }

        /// <summary>
        /// KeyPreview is on, so these function keys work from any control: F9 closes the form, F4
        /// ends the pallet and F3 confirms, matching the button captions.
        /// </summary>
        private void Form_Main_Tray_Whole_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if (Keys.F4 == e.KeyCode)//F4
            {
                bt_end_tray_button();
            }
            else if (Keys.F3 == e.KeyCode)//F3
            {
                bt_submit_button();
            }
        }

        /// <summary>
        /// Cancels closing while the detail list has rows. Ending the pallet, which uploads and
        /// then clears the list, allows the form to close.
        /// </summary>
        private void Form_Main_Tray_Whole_Closing(object sender, CancelEventArgs e)
        {
            if (this.lv_tray_detail.Items.Count != 0)
            {
                MessageBox.Show("当前托有数据未上传，请先手工结束当前托操作");
                txt_scan.Focus();
                e.Cancel = true;
            }
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called from Dispose() rather than from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_package_num = new System.Windows.Forms.Label();
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.label_tray_detail = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lv_tray_his = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bt_submit = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lb_tray_num_total = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_mix = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lb_package_num
            // 
            this.lb_package_num.Location = new System.Drawing.Point(151, 99);
            this.lb_package_num.Name = "lb_package_num";
            this.lb_package_num.Size = new System.Drawing.Size(25, 20);
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(42, 97);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(35, 21);
            this.txt_material_num.TabIndex = 54;
            // 
            // label_tray_detail
            // 
            this.label_tray_detail.Location = new System.Drawing.Point(4, 123);
            this.label_tray_detail.Name = "label_tray_detail";
            this.label_tray_detail.Size = new System.Drawing.Size(69, 20);
            this.label_tray_detail.Text = "托盘明细:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(85, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 20);
            this.label6.Text = "包装基数:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 20);
            this.label5.Text = "数量:";
            // 
            // lb_material_sap_name
            // 
            this.lb_material_sap_name.Location = new System.Drawing.Point(77, 54);
            this.lb_material_sap_name.Name = "lb_material_sap_name";
            this.lb_material_sap_name.Size = new System.Drawing.Size(160, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "物料名称:";
            // 
            // lb_material_sap
            // 
            this.lb_material_sap.Location = new System.Drawing.Point(77, 28);
            this.lb_material_sap.Name = "lb_material_sap";
            this.lb_material_sap.Size = new System.Drawing.Size(160, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Text = "物料编号:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(77, 4);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // lv_tray_his
            // 
            this.lv_tray_his.Columns.Add(this.columnHeader2);
            this.lv_tray_his.Columns.Add(this.columnHeader1);
            this.lv_tray_his.Columns.Add(this.columnHeader3);
            this.lv_tray_his.FullRowSelect = true;
            this.lv_tray_his.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_his.Location = new System.Drawing.Point(4, 220);
            this.lv_tray_his.Name = "lv_tray_his";
            this.lv_tray_his.Size = new System.Drawing.Size(233, 73);
            this.lv_tray_his.TabIndex = 50;
            this.lv_tray_his.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "托盘码";
            this.columnHeader2.Width = 97;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "物料种类数";
            this.columnHeader1.Width = 79;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "混托";
            this.columnHeader3.Width = 40;
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(4, 299);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 51;
            this.bt_submit.Text = "F3.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(167, 299);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 52;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(214, 123);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 20);
            this.label9.Text = "20";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(181, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.columnHeader4);
            this.lv_tray_detail.Columns.Add(this.columnHeader5);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(4, 122);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(233, 74);
            this.lv_tray_detail.TabIndex = 70;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "物料条码";
            this.columnHeader4.Width = 196;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "数量";
            this.columnHeader5.Width = 40;
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(215, 99);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(25, 20);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(182, 99);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 20);
            this.label12.Text = "合计:";
            // 
            // lb_tray_num_total
            // 
            this.lb_tray_num_total.Location = new System.Drawing.Point(181, 199);
            this.lb_tray_num_total.Name = "lb_tray_num_total";
            this.lb_tray_num_total.Size = new System.Drawing.Size(25, 20);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(140, 199);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(36, 20);
            this.label14.Text = "合计:";
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(86, 299);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 51;
            this.bt_end_tray.Text = "F4.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(77, 74);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(99, 20);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(4, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 20);
            this.label15.Text = "托 盘  码:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 199);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 20);
            this.label3.Text = "托盘码清单:";
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(201, 74);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(36, 20);
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(182, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(55, 21);
            this.txt_scan.TabIndex = 84;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Tray_Whole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.lb_tray_num_total);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lv_tray_detail);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_package_num);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.label_tray_detail);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lb_material_sap_name);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lb_material_sap);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lv_tray_his);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.bt_exit);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Tray_Whole";
            this.Text = "物托采集手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Tray_Whole_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Tray_Whole_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Tray_Whole_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Tray_Whole_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
