/*
 * Runs a handheld screen that binds loose materials into boxes and boxes onto a tray from barcode
 * scans, then sends those bindings to the server. The order field walks the user through four
 * steps, tray, box, material and quantity, and txt_scan_KeyPress checks every scan against the
 * current step. show_query_tray and show_query_box first load what the server already holds for a
 * tray or box into the three ArrayLists and the list view. bt_submit_button records one quantity,
 * uploads the material-box list at once and uploads all three lists when the tray is full;
 * bt_end_tray_button does the same full upload on demand. clear_All puts every field and control
 * back to the tray step.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PDA_Bind.interPort;

namespace PDA_Bind
{
    /// <summary>
    /// 物至箱,箱至托
    /// </summary>
    public class Form_Main_Material_Box_Tray_Batch : System.Windows.Forms.Form
    {
        #region 变量定义

        private System.ComponentModel.IContainer components = null;

        //上传需要变量
        public int order = 0;// 0 标识tray // 1 标识box // 2 物料校验// 3 数量
        /// <summary>
        /// Set to the material's box count by show_material_info, and reset to 0 by clear_All and
        /// after a non-mixed tray load.
        /// </summary>
        public int box_num = 0;//产品包装个数


        /// <summary>
        /// Limit that the box-tray entry count is compared with in tray_is_full and in the tray
        /// scan. show_material_info sets it from the material's tray count, turning 0 into 9999,
        /// and mixed mode forces 9999. It stays 0 until material info is loaded, and the total
        /// label shows it after the slash.
        /// </summary>
        public int tray_num = 0;//一箱一托时，该物料可绑定个数
        public string m_tray_code = "";
        public string m_box_code = "";
        public string m_material_code = "";
        public string m_material_code_sap = "";
        public int num = 0;
        public bool is_mix = false; //是否混托
        public string mix_tray = "";
        public int o_mix = 0;//是否混托，写死混托用
        /// <summary>
        /// Holds the material number of the last accepted material, or of what the server holds for
        /// the tray or box. A new material whose number differs from it raises the mixed-tray
        /// prompt; while it is empty no comparison is made.
        /// </summary>
        public string before_material = ""; //前一个物料号
        /// <summary>
        /// Each flag list is joined into one string, so a barcode's first character can be tested
        /// for membership with IndexOf. The joins run once, when the form is constructed.
        /// </summary>
        public string box_f = string.Join("", XLFunctions.box_flag);
        public string material_f = string.Join("", XLFunctions.material_flag_manual);
        public string tray_f = string.Join("", XLFunctions.tray_flag);
        public string material_verify = string.Join("", XLFunctions.material_verify_flag);

        public Timer tm = null;

        /// <summary>
        /// Pending bindings held until upload. Each upload method clears its own list only after
        /// the server accepts it, so a failed upload leaves the entries in place for another try.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();//　物至箱
        public ArrayList box_tray_array = new ArrayList();//　箱至托　
        public ArrayList material_tray_array = new ArrayList();//　物至托　

        //当前箱允许装的物料类型
        private string currentCodeType = "";

        //界面控件
        private System.Windows.Forms.Label label_tray_code;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_material_sap_name;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lb_material_sap;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_material_code;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button bt_end_tray;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_tray_detail;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label lb_package_num;
        private System.Windows.Forms.TextBox txt_material_num;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bt_submit;
        private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txt_scan;
        private System.Windows.Forms.Label lb_mix;

        /// <summary>
        /// Reused bind records. Each load or confirmation overwrites their fields and passes them
        /// to the Public_Fuc add methods, so between calls they only hold the last record written.
        /// </summary>
        public XLFunctions.struct_box_tray box_tray_bind;
        public XLFunctions.struct_material_box material_box_bind;
        public XLFunctions.struct_material_tray material_tray_bind;
        #endregion 变量定义

        #region 主 窗 体
        public Form_Main_Material_Box_Tray_Batch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 系统资源清理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 主窗体

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Lays out the fixed 240x320 screen and wires the events. KeyPreview is set so the form's
        /// KeyUp handler sees F3, F4 and F9 even while a text box has focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_tray_code = new System.Windows.Forms.Label();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.lb_package_num = new System.Windows.Forms.Label();
            this.txt_material_num = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.bt_submit = new System.Windows.Forms.Button();
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.lb_mix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_tray_code
            // 
            this.label_tray_code.Location = new System.Drawing.Point(4, 133);
            this.label_tray_code.Name = "label_tray_code";
            this.label_tray_code.Size = new System.Drawing.Size(68, 20);
            this.label_tray_code.Text = "托盘码:";
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(54, 133);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(104, 20);
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(55, 80);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 20);
            this.label3.Text = "箱码:";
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
            // columnHeader2
            // 
            this.columnHeader2.Text = "箱码";
            this.columnHeader2.Width = 191;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(86, 297);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 29;
            this.bt_end_tray.Text = "F4.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(166, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 28;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.columnHeader2);
            this.lv_tray_detail.Columns.Add(this.columnHeader3);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(4, 156);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(234, 133);
            this.lv_tray_detail.TabIndex = 22;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 40;
            // 
            // lb_package_num
            // 
            this.lb_package_num.Location = new System.Drawing.Point(179, 107);
            this.lb_package_num.Name = "lb_package_num";
            this.lb_package_num.Size = new System.Drawing.Size(25, 20);
            // 
            // txt_material_num
            // 
            this.txt_material_num.Location = new System.Drawing.Point(50, 106);
            this.txt_material_num.Name = "txt_material_num";
            this.txt_material_num.Size = new System.Drawing.Size(51, 21);
            this.txt_material_num.TabIndex = 41;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(120, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 20);
            this.label5.Text = "包装基数:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 107);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 20);
            this.label8.Text = "数量:";
            // 
            // bt_submit
            // 
            this.bt_submit.Location = new System.Drawing.Point(4, 297);
            this.bt_submit.Name = "bt_submit";
            this.bt_submit.Size = new System.Drawing.Size(72, 18);
            this.bt_submit.TabIndex = 45;
            this.bt_submit.Text = "F3.确认";
            this.bt_submit.Click += new System.EventHandler(this.bt_submit_Click);
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(199, 133);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(38, 20);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(164, 133);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 20);
            this.label10.Text = "合计:";
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(186, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(51, 21);
            this.txt_scan.TabIndex = 59;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(186, 106);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(29, 20);
            // 
            // Form_Main_Material_Box_Tray_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.bt_submit);
            this.Controls.Add(this.lb_package_num);
            this.Controls.Add(this.txt_material_num);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label_tray_code);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lb_material_sap_name);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lb_material_sap);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_material_code);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_tray_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Box_Tray_Batch";
            this.Text = "物箱托作业手工";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Box_Tray_Batch_Load);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Tray_Batch_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Material_Box_Tray_Batch_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Tray_Batch_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion

        #region 窗 体 加 载

        /// <summary>
        /// 加载，初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Material_Box_Tray_Batch_Load(object sender, System.EventArgs e)
        {
            // Fresh bind records are created before clear_All, so the first scan starts from empty
            // records and the form starts at the tray step with empty lists.
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();
            this.clear_All();
            txt_scan.Focus();
        }
        #endregion  窗 体 加 载

        /// <summary>
        /// 激活时设置焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Main_Material_Box_Tray_Batch_Activated(object sender, System.EventArgs e)
        {
            // Coming back to this form puts the cursor in the scan box again, so the next scanner
            // input lands there.
            txt_scan.Focus();
        }

        #region 查询方法
        /// <summary>
        /// 查询托盘
        /// </summary>
        /// <returns></returns>
        private bool show_query_tray(string code)
        {
            try
            {
                // Type 3 asks the server for everything tied to this tray code. Any of the three
                // returned lists may be null.
                interPort.allCollectionBean abean = new Public_Fuc().GetAllCollection(code, 3, XLFunctions.LoginAreaCode);
                materialBoxCollectBean[] material_box = abean.list_mbc;
                materialTrayCollectBean[] material_tray = abean.list_mtc;
                boxTrayCollectBean[] box_tray = abean.list_btc;
                // When all three lists are null the tray is new: nothing is loaded, the flag call
                // is skipped, and the method still returns true.
                if (material_box != null || material_tray != null || box_tray != null)
                {
                    if (material_box != null)
                    {
                        // Each loop overwrites the same bind struct, so after the loop only the
                        // last record remains in it. Material-box records are not added to
                        // material_box_array here. Only the list view, box_tray_array and
                        // material_tray_array are rebuilt from the server.
                        foreach (materialBoxCollectBean mbc in material_box)
                        {
                            material_box_bind.boxcode = mbc.box_code;
                            material_box_bind.material = mbc.code;
                            material_box_bind.material_sap = mbc.material_code;
                            material_box_bind.num = mbc.num;
                        }
                    }

                    if (box_tray != null)
                    {
                        // Each box-tray record goes into box_tray_array and also becomes a list
                        // view row showing the box code and its box_num_total, in the order the
                        // server sent them.
                        foreach (boxTrayCollectBean btc in box_tray)
                        {
                            box_tray_bind.boxcode = btc.box_code;
                            box_tray_bind.traycode = btc.tray_code;
                            box_tray_bind.material_sap = btc.material_code;
                            box_tray_bind.num = btc.num;
                            box_tray_bind.is_mix = btc.is_mix;
                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
                            ListViewItem lvi = new ListViewItem();
                            lvi.Text = btc.box_code;
                            lvi.SubItems.Add(btc.box_num_total.ToString());
                            lv_tray_detail.Items.Add(lvi);
                        }

                        // Only the first box-tray record decides mixed mode. A mixed tray gets
                        // tray_num 9999 through set_mix_status. Otherwise the first material-box
                        // code fills the labels and, through show_material_info, sets tray_num and
                        // lb_package_num.
                        if (box_tray[0].is_mix == 1)
                        {
                            is_mix = true;
                            set_mix_status();
                        }
                        else
                        {
                            // A tray whose boxes hold no material-box records shows no material;
                            // the next material scan sets it.
                            if (material_box != null)
                            {
                                show_material_info(material_box[0].code);
                            }
                            this.box_num = 0;
                            // The first box-tray record's material number becomes the reference
                            // for detecting a mixed tray later.
                            before_material = box_tray[0].material_code;
                        }
                    }

                    if (material_tray != null)
                    {
                        // Any material-tray record marked mixed turns on mixed mode. For the other
                        // records before_material follows the record, so it ends up as the last
                        // non-mixed record's number.
                        foreach (materialTrayCollectBean mtc in material_tray)
                        {
                            material_tray_bind.material = mtc.code;
                            material_tray_bind.traycode = mtc.tray_code;
                            material_tray_bind.material_sap = mtc.material_code;
                            material_tray_bind.num = mtc.num;
                            material_tray_bind.is_mix = mtc.is_mix;
                            Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);
                            if (mtc.is_mix == 1)
                            {
                                is_mix = true;
                                set_mix_status();
                            }
                            else
                            {
                                before_material = mtc.material_code;
                            }
                        }
                    }

                    //更新优先级
                    new Public_Fuc().set_is_ok(code, 3, 0);
                }
                return true;
            }
            catch (System.Exception)
            {
                // Any exception during the load is reported as a network failure and returns
                // false, so the tray scan stops without moving to the box step.
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }

        /// <summary>
        /// 查询箱子
        /// </summary>
        /// <returns></returns>
        private int show_query_box(string code)
        {
            try
            {
                // Type 2 asks the server for everything tied to this box code.
                interPort.allCollectionBean abean = new Public_Fuc().GetAllCollection(code, 2, XLFunctions.LoginAreaCode);
                materialBoxCollectBean[] material_box = abean.list_mbc;
                materialTrayCollectBean[] material_tray = abean.list_mtc;
                boxTrayCollectBean[] box_tray = abean.list_btc;
                if (material_box != null || material_tray != null || box_tray != null)
                {
                    if (box_tray != null)
                    {
                        // Only the first box-tray record is compared with the current tray. A
                        // different tray code returns 1 before anything is loaded; the same tray
                        // lets the box be reopened.
                        if (box_tray[0].tray_code != m_tray_code)
                        {
                            return 1;//该箱子已与其他托盘绑定过了
                        }
                    }

                    if (material_box != null)
                    {
                        // A scan of the box that failed after this load left its records here
                        // already, so the array starts empty.
                        material_box_array.Clear();
                        int box_total = 0;
                        foreach (materialBoxCollectBean mbc in material_box)
                        {
                            material_box_bind.boxcode = mbc.box_code;
                            material_box_bind.material = mbc.code;
                            material_box_bind.material_sap = mbc.material_code;
                            material_box_bind.num = mbc.num;
                            // The list row gets the sum of all records for the box. For example,
                            // records of 3 and 4 give a row total of 7.
                            box_total += mbc.num;
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                        }
                        // The box's first stored material number becomes the reference, so a new
                        // material of another number in this box raises the mixed-tray prompt.
                        before_material = material_box[0].material_code;

                        //listview中也要新增
                        this.lv_tray_detail.BeginUpdate();
                        // The box row is moved to the top with the box's total, replacing any
                        // earlier row for the same box code. Only the first matching row is
                        // removed.
                        if (lv_tray_detail.Items.Count > 0)
                        {
                            ListViewItem lvi = null;
                            for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                            {
                                lvi = lv_tray_detail.Items[i];
                                if (lvi.Text == material_box[0].box_code)
                                {
                                    lv_tray_detail.Items.Remove(lvi);
                                    break;
                                }
                            }
                            ListViewItem newItem = new ListViewItem();
                            //赋值给Text属性
                            newItem.Text = material_box[0].box_code;
                            newItem.SubItems.Add(box_total.ToString());
                            //添加到第一行
                            this.lv_tray_detail.Items.Insert(0, newItem);
                            Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                        }
                        else
                        {
                            ListViewItem newItem = new ListViewItem();
                            newItem.Text = material_box[0].box_code;
                            newItem.SubItems.Add(box_total.ToString());
                            //添加到第一行
                            this.lv_tray_detail.Items.Insert(0, newItem);
                            Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow); 
                        }
                        this.lv_tray_detail.EndUpdate();
                    }
                }
                // Return codes: 5 means go on, whether or not the box had data; 1 means another
                // tray; -2 means an exception. The caller only acts on 1 and -2.
                return 5;//有无数据均可进入绑定
            }
            catch (System.Exception)
            {
                return -2;
            }
        }
            
        #endregion 查询方法

        #region 混托状态
        /// <summary>
        /// 设置混托状态
        /// </summary>
        private void set_mix_status()
        {
            // In mixed mode tray_num becomes 9999, so the total label reads n/9999. The non-mixed
            // branch leaves tray_num unchanged for show_material_info to set.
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
        #endregion 混托状态

        #region 扫描条码时的相关逻辑
        /// <summary>
        /// 提示信息，返回bool false状态异常，true 状态正常
        /// 全局防止条码岔胡
        /// </summary>
        /// <param name="order"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool MessageInfoStep(int order, string id)
        {
            // id is the barcode's first character, and each step accepts only prefixes from its
            // own flag string.
            string material_all;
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
                if (box_f.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫描箱码");
                    return false;
                }
                return true;
            }
            else if (order == 2)
            {
                // At the material step the prefix must be in the full material flag list and also
                // in the manual list. The first message covers a code that is not a material at
                // all, the second a material of the other kind.
                material_all = string.Join("",XLFunctions.material_flag_all);
                if (material_all.IndexOf(id) < 0)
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
            else if (order == 3)
            {
                // The quantity step rejects every scan until bt_submit_button succeeds and moves
                // the step on.
                MessageBox.Show("请先确认数量");
                return false;
            }
            // Any other step value rejects the scan without a message.
            return false;
        }
        #endregion 扫描条码时的相关逻辑

        #region 扫 描 条 码
        /// <summary>
        /// 扫描条码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string barCode = txt_scan.Text.Trim();
                // Requiring at least 7 characters means the later Substring(1, 6) calls cannot run
                // past the end; a six-character code is refused here.
                if (barCode.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    txt_scan.Text = "";
                    txt_scan.Focus();
                    return;
                }
                //长度验证
                bool is_length_v = XLFunctions.SatisfyIdentifierLength(barCode);
                if (!is_length_v)
                {
                    MessageBox.Show("条码格式不正确");
                    txt_scan.Text = "";
                    return;
                }
                //非法字符
                bool is_digit_v = Public_Fuc.ISNumDigit(barCode);
                if (!is_digit_v)
                {
                    MessageBox.Show("条码含有非法字符");
                    txt_scan.Text = "";
                    return;
                }
                // The step check runs before any branch below, so a prefix that does not fit the
                // current step never reaches the server calls.
                bool is_step_v = MessageInfoStep(this.order, barCode.Substring(0, 1));
                if (!is_step_v)
                {
                    txt_scan.Text = "";
                    return;
                }

                //根据扫描码的类型判断提示扫描的是什么条码
                if (tray_f.IndexOf(barCode.Substring(0, 1)) > -1)
                {
                    // A tray prefix outside the tray step does nothing here. At the tray step the
                    // tray's existing bindings are loaded before it is accepted.
                    if (this.order == 0)
                    {
                        //判断该托码绑定情况
                        bool query_result = show_query_tray(barCode);
                        if (query_result == true)
                        {   
                            if (!is_mix)
                            {   
                                //判断箱托关系
                                if ((material_tray_array.Count > 0 || box_tray_array.Count > 0) && (material_tray_array.Count >= tray_num || box_tray_array.Count >= tray_num))
                                {
                                    // The server's full check is asked only for a non-mixed tray
                                    // that already has entries and whose material-tray or box-tray
                                    // count has reached tray_num. tray_num is 0 when no material
                                    // info was loaded, so then any loaded entries lead to the
                                    // check. Result 0 means full and -2 or -1 mean errors; each
                                    // clears everything and rejects the tray. Any other result
                                    // goes on.
                                    int result = new Public_Fuc().QueryTrayBoxFull(barCode,XLFunctions.LoginAreaCode);
                                    bool flag = false;
                                    if (result == -2)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        MessageBox.Show("查询托中箱是否已满超时，检查网络");
                                        txt_scan.Text = "";
                                        return;
                                    }
                                    else if (result == -1)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        MessageBox.Show("查询托中箱是否已满服务异常");
                                        txt_scan.Text = "";
                                        return;
                                    }
                                    else if (result == 0)
                                    {
                                        flag = true;
                                    }
                                    else if (result == 1)
                                    {
                                        flag = false;
                                    }

                                    if (flag == true)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        MessageBox.Show("此托已满，请扫其他托");
                                        txt_scan.Text = "";
                                        return;
                                    }
                                }
                            }

                            // The tray is accepted and the user moves to the box step. Its loaded
                            // entries stay in the lists.
                            lb_tray_code.Text = barCode;
                            m_tray_code = barCode;
                            order = 1;
                        }
                        else
                        {
                            return;
                        }
                    }
                    txt_scan.Focus();
                }

                if (box_f.IndexOf(barCode.Substring(0, 1)) > -1)
                {
                    if (this.order == 1)
                    {
                        //判断箱是否满装标志 如果满装就不可以第二次绑定。为了防止重复扫描(相同物料多箱和多物料多箱情况下)
                        if (Public_Fuc.lv_is_exist(lv_tray_detail, barCode))
                        {
                            // Only a box already listed on this tray is checked for fullness.
                            // Result 1 refuses it, -2 and -1 report errors, and any other value
                            // lets it be reopened.
                            int result = new Public_Fuc().QueryBoxFull(barCode.Trim(),XLFunctions.LoginAreaCode);
                            if (result == -2)
                            {
                                MessageBox.Show("查询箱是否满超时，检查网络状况");
                                txt_scan.Text = "";
                                return;
                            }
                            else if (result == -1)
                            {
                                MessageBox.Show("查询箱是否满发生异常，联系开发人员");
                                txt_scan.Text = "";
                                return;
                            }
                            else if (result == 1)
                            {
                                MessageBox.Show("此箱已在此托盘中且已满");
                                txt_scan.Text = "";
                                return;
                            }
                        }

                        // This reload replaces material_box_array with the box's server contents
                        // and moves the box's row to the top.
                        int box_result = show_query_box(barCode);
                        if (box_result == 1)
                        {
                            MessageBox.Show("此箱已与其他托盘绑定");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (box_result == -2)
                        {
                            MessageBox.Show("网络连接超时/失败");
                            txt_scan.Text = "";
                            return;
                        }

                        //查询箱允许装的物料类型
                        currentCodeType = Public_Fuc.QueryBoxCodeType(barCode.Trim(), XLFunctions.LoginAreaCode);
                        // The server returns "-2" or "-1" for errors and "0" for no restriction,
                        // which is stored as empty. Any other string is the type that characters 1
                        // to 6 of each material scanned into this box must match.
                        if (currentCodeType == "-2")
                        {
                            MessageBox.Show("网络连接超时/失败");
                            txt_scan.Text = "";
                            currentCodeType = "";
                            return;
                        }
                        else if (currentCodeType == "-1")
                        {
                            MessageBox.Show("服务处理异常，联系开发人员");
                            txt_scan.Text = "";
                            currentCodeType = "";
                            return;
                        }
                        else if (currentCodeType == "0")
                        {
                            currentCodeType = "";
                        }

                        // The box is accepted and the user moves to the material step.
                        m_box_code = barCode;
                        lb_box_code.Text = barCode;
                        order = 2;
                    }
                    txt_scan.Focus();
                }

                if (material_f.IndexOf(barCode.Substring(0, 1)) > -1)
                {
                    // These checks run before the step check below. A new material must match the
                    // box's first stored material in characters 1 to 6, the six after the prefix,
                    // so two codes that differ only from the eighth character on pass.
                    if (material_box_array.Count > 0)
                    {
                        //已扫描的物料
                        string first = ((XLFunctions.struct_material_box)material_box_array[0]).material.Substring(1,6);
                        if (first != barCode.Substring(1,6))
                        {
                            MessageBox.Show("物料与箱中已有物料不一致");
                            txt_scan.Text = "";
                            return;
                        }
                    }

                    //箱中允许装的物料类型
                    if (currentCodeType != "")
                    {
                        string codeType = barCode.Substring(1, 6);
                        if (codeType != currentCodeType)
                        {
                            MessageBox.Show("该箱中不允许装该类型的物料");
                            txt_scan.Text = "";
                            return;
                        }
                    }

                    //校验物料条码是否已被扫描
                    if (material_verify.IndexOf(barCode.Substring(0, 1)) > -1)
                    {
                        // Only prefixes in the verify flag string are checked with the server for
                        // an earlier scan. Result 1 means already scanned, and -2 and -1 mean
                        // errors; any other value passes.
                        int verify = Public_Fuc.QueryMaterialCodeExist2Day(barCode.Trim());
                        if (verify == -2)
                        {
                            MessageBox.Show("请求校验超时,检查网络连接是否正常");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (verify == -1)
                        {
                            MessageBox.Show("校验异常，联系开发人员");
                            txt_scan.Text = "";
                            return;
                        }
                        else if (verify == 1)
                        {
                            MessageBox.Show("该物料条码已被扫描，请扫另外的物料条码");
                            txt_scan.Text = "";
                            return;
                        }
                    }
                    
                    if (this.order == 2)
                    {
                        // show_material_info fills the labels, suggests a quantity, sets tray_num
                        // unless the tray is mixed, and stores the material number in
                        // m_material_code_sap.
                        bool flag = show_material_info(barCode);
                        if (flag == false)
                        {
                            MessageBox.Show("此条码无料号");
                            txt_scan.Text = "";
                            txt_scan.Focus();
                            return;
                        }
                        

                        //判断混托
                        if (before_material != "")
                        {
                            // On a non-mixed tray, a material number different from
                            // before_material needs a Yes to make the tray mixed; No discards the
                            // scan and stays at the material step. Within this tray the choice is
                            // one way, since only clear_All turns is_mix off.
                            if (before_material != m_material_code_sap)
                            {
                                if (!is_mix)
                                {
                                    if (MessageBox.Show("确认混托？", "确认后不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        is_mix = true;
                                        set_mix_status();
                                        for (int i = 0; i < box_tray_array.Count; i++)
                                        {
                                            // Each element is read into a local, changed and
                                            // stored back at the same index, which is what carries
                                            // the change when the element is a value type.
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
                                        txt_scan.Focus();
                                        return;
                                    }
                                }
                            }
                        }

                        // Set again here so that a non-mixed scan leaves "N" and 0 even if nothing
                        // called set_mix_status.
                        if (is_mix)
                        {
                            mix_tray = "Y";
                            o_mix = 1;
                        }
                        else
                        {
                            mix_tray = "N";//不是混托
                            o_mix = 0;
                        }

                        // The accepted material number becomes the reference for the next scan,
                        // and the quantity step now blocks further scans.
                        before_material = m_material_code_sap;
                        m_material_code = barCode;
                        order = 3;
                    }
                    // The cursor moves to the quantity box, where show_material_info may already
                    // have put a suggested amount.
                    txt_material_num.Focus();
                }

                txt_scan.Text = "";

            }
            // This runs on every key press, not just Enter, so the total label is refreshed while
            // the user types.
            set_total_num();
        }
        #endregion
        #region 绑定按钮
        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_submit_Click(object sender, System.EventArgs e)
        {
            bt_submit_button();
        }

        private void bt_submit_button()
        {
            // Empty text or "0" just puts the cursor back in the quantity box. Outside the
            // quantity step the work below is skipped and only the scan box is reset.
            if (txt_material_num.Text == "0" || txt_material_num.Text.Length == 0)
            {
                txt_material_num.Focus();
                return;
            }
            if (this.order == 3)
            {
                // A number outside Int32 range is refused like any other wrong number.
                int input = 0;
                // The text must pass both the numeric check and TryParse before it is used.
                bool flag = Public_Fuc.IsNumeric(txt_material_num.Text) && int.TryParse(txt_material_num.Text.Trim(), out input);
                if (!flag)
                {
                    MessageBox.Show("数量错误");
                    txt_material_num.Focus();
                    return;
                }

                int packed_amount = 0;
                // Adds the counts of every list row for the current box to get what is already
                // packed in it.
                for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                {
                    ListViewItem lvi = lv_tray_detail.Items[i];
                    if (lvi.Text == m_box_code)
                    {
                        packed_amount += int.Parse(lvi.SubItems[1].Text);
                    }
                }

                // A value below 1 returns without a message; "00", for example, passes the "0"
                // text check but parses to 0.
                if (input < 1)
                {
                    return;
                }

                // The limit comes from lb_package_num, which show_material_info filled. For
                // example, with a base of 10 and 4 already packed, 7 is refused because 11 > 10,
                // while 6 fills the box to 10.
                int max = int.Parse(lb_package_num.Text.Trim());
                if (input + packed_amount > max)
                {
                    MessageBox.Show("所填数量大于基数");
                    txt_material_num.Focus();
                    return;
                }

                // Each confirmation adds one box-tray entry with num 1 and the current mixed flag.
                // tray_is_full counts these entries.
                box_tray_bind.boxcode = this.m_box_code;
                box_tray_bind.traycode = this.m_tray_code;
                box_tray_bind.num = 1;
                box_tray_bind.is_mix = o_mix;
                box_tray_bind.material_sap = m_material_code_sap;
                Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);

                material_box_bind.material = this.m_material_code;
                material_box_bind.boxcode = this.m_box_code;
                material_box_bind.num = System.Convert.ToInt32(this.txt_material_num.Text);
                material_box_bind.material_sap = m_material_code_sap;
                ArrayList queued = (ArrayList)material_box_array.Clone();
                Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);

                // Material-box bindings are uploaded after every confirmation. Box-tray and
                // material-tray bindings stay in memory until the tray is full or ended. A failed
                // upload puts back the array as it was, so confirming again does not add the
                // entry twice.
                flag = upload_material_box();
                if (!flag)
                {
                    // The step stays at quantity, so confirming again retries the upload.
                    material_box_array = queued;
                    txt_scan.Focus();
                    return;
                }
                this.lv_tray_detail.BeginUpdate();
                if (lv_tray_detail.Items.Count > 0)
                {
                    ListViewItem lvi = null;
                    for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                    {
                        lvi = lv_tray_detail.Items[i];
                        if (lvi.Text == m_box_code)
                        {
                            lv_tray_detail.Items.Remove(lvi);
                            break;
                        }
                    }
                    ListViewItem newItem = new ListViewItem();
                    //赋值给Text属性
                    newItem.Text = m_box_code;
                    // The box row shows the new total, for example 6 entered plus 4 packed gives
                    // 10, and it is moved to the top.
                    newItem.SubItems.Add((input + packed_amount).ToString());
                    //添加到第一行
                    this.lv_tray_detail.Items.Insert(0, newItem);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);
                }
                else
                {
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = m_box_code;
                    newItem.SubItems.Add(txt_material_num.Text);
                    //添加到第一行
                    this.lv_tray_detail.Items.Insert(0, newItem);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow); 
                }
                this.lv_tray_detail.EndUpdate();
                // The box's type restriction ends with this confirmation; the next box scan loads
                // its own.
                currentCodeType = "";

                //是否混托
                if (!is_mix)
                {
                    //托是否满载
                    if (tray_is_full())
                    {
                        // The three lists upload in this order, and && stops at the first failure.
                        // Each success clears its own list, so a retry resends only the failed
                        // list and those after it. The material-box list is usually empty by now
                        // because it was uploaded above.
                        flag = upload_box_tray() && upload_material_box() && upload_material_tray();
                        if (!flag)
                        {
                            txt_scan.Focus();
                            return;
                        }
                        // The tray is flagged with 1 after a full upload, pairing with the 0 sent
                        // when the tray was loaded.
                        new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                        clear_All();
                        this.order = 0;
                    }
                    else
                    {
                        // The tray is not full yet, so it stays open and the user goes back to the
                        // box step.
                        this.order = 1;
                    }
                }
                else
                {
                    this.order = 1;
                }

                //清空箱和物料信息，回到扫描箱状态
                this.m_material_code = "";
                // Only box and material state is cleared here. The tray code, lists and mixed mode
                // stay for the next box; after a full tray clear_All has already emptied them.
                this.m_material_code_sap = "";
                this.m_box_code = "";
                lb_box_code.Text = "";
                lb_material_code.Text = "";
                lb_material_sap.Text = "";
                lb_material_sap_name.Text = "";
                txt_material_num.Text = "";
                lb_package_num.Text = "";
            }

            // Every path that reaches here, including presses outside the quantity step, clears
            // the scan box and refreshes the total.
            txt_scan.Text = "";
            set_total_num();
            txt_scan.Focus();
        }

        #endregion

        #region 手工结束托
        private void bt_end_tray_Click(object sender, System.EventArgs e)
        {
            bt_end_tray_button();
        }

        private void bt_end_tray_button()
        {
            // Ending needs a scanned tray and no box waiting for its quantity. m_box_code is set
            // by a box scan and cleared only by a successful confirmation or by clear_All.
            if (m_tray_code != "")
            {
                if (m_box_code != "")
                {
                    MessageBox.Show("请先完成箱绑定");
                    txt_scan.Focus();
                    txt_scan.Text = "";
                    return;
                }
                // A tray with no rows has nothing to send, so it is just reset.
                if (lv_tray_detail.Items.Count == 0)
                {
                    this.order = 0;
                    clear_All();
                    set_total_num();
                    txt_scan.Focus();
                    return;
                }
                //手工结束相当于一个箱的个数和物料数量过少，
                bool flag = upload_box_tray() && upload_material_box() && upload_material_tray();
                // A failure keeps the tray, its rows and any unsent lists, so F4 can be pressed
                // again. Lists that were already sent were cleared by their upload methods.
                if (!flag)
                {
                    txt_scan.Focus();
                    return;
                }
                // The tray is flagged with 1 after the manual upload, just as after a full tray.
                new Public_Fuc().set_is_ok(m_tray_code,3,1);
                this.order = 0;
            }
            else
            {
                MessageBox.Show("尚未扫描托盘码");
                txt_scan.Focus();
                txt_scan.Text = "";
                return;
            }
            // Reached only after a successful upload.
            clear_All();
        }

        #endregion

        #region 清空容器，初始化
        /// <summary>
        /// 清空所有容器，初始化
        /// </summary>
        private void clear_All()
        {
            // Called on load, when a tray is rejected as full or on error, and when a tray is
            // finished. The set_total_num call below shows 0/0, because tray_num and the list are
            // reset before it runs.
            this.material_box_array.Clear();
            this.box_tray_array.Clear();
            this.material_tray_array.Clear();
            this.tray_num = 0;
            this.box_num = 0;
            this.m_tray_code = "";
            this.m_box_code = "";
            this.m_material_code = "";
            this.m_material_code_sap = "";
            this.num = 0;
            this.lb_package_num.Text = "";
            this.lb_box_code.Text = "";
            this.lb_material_code.Text = "";
            this.lb_box_num_total.Text = "0/0";
            this.lb_material_sap.Text = "";
            this.lb_material_sap_name.Text = "";
            this.lb_tray_code.Text = "";
            this.lb_mix.Text = "";
            this.txt_scan.Text = "";
            this.txt_scan.Focus();
            this.lv_tray_detail.Items.Clear();
            this.txt_material_num.Text = "";
            this.set_total_num();
            this.order = 0;
            this.mix_tray = "N";
            this.is_mix = false;
            this.o_mix = 0;
            this.before_material = "";
        }

        /// <summary>
        /// 设置总数
        /// </summary>
        private void set_total_num()
        {
            // The label counts list rows, one per box, against tray_num; 3 boxes on a tray of 8
            // shows 3/8.
            lb_box_num_total.Text = lv_tray_detail.Items.Count.ToString() + "/" + tray_num;
        } 
        #endregion 清空容器，初始化

        #region 描述物料信息

        /// <summary>
        /// 设置明细信息（条码，料号，料名，基数）
        /// </summary>
        /// <returns></returns>
        private bool show_material_info(string code)
        {
            // If the server has no info for the code, the method returns false and leaves the
            // labels and fields unchanged.
            materialInfoBean matInfo = new Public_Fuc().GetMaterialInfo(code);
            if (matInfo != null)
            {
                lb_material_code.Text = code;
                lb_material_sap.Text = matInfo.material_sap_code;
                lb_material_sap_name.Text = matInfo.material_sap_name;
                lb_package_num.Text = matInfo.material_box_count.ToString();

                // A quantity is suggested only while a box is shown: the base minus what the box's
                // row already holds. With a base of 10 and a row of 4 it suggests 6; a box with no
                // row gets 10.
                if (lb_box_code.Text.Trim().Length != 0)
                {
                    //需要考虑，当前装箱时之前的装过物料数量。
                    int packed_amount = 0;
                    for (int i = 0; i < lv_tray_detail.Items.Count; i++)
                    {
                        ListViewItem lvi = lv_tray_detail.Items[i];
                        if (lvi.Text == lb_box_code.Text.Trim())
                        {
                            packed_amount += int.Parse(lvi.SubItems[1].Text);
                        }
                    }
                    txt_material_num.Text = (matInfo.material_box_count - packed_amount).ToString();
                }
                else
                {
                    txt_material_num.Text = "";
                }
                this.box_num = matInfo.material_box_count;
                // Mixed mode keeps tray_num at 9999. Otherwise the material's tray count is used,
                // and 0 becomes 9999.
                if (!is_mix)
                {
                    if (matInfo.material_hu_count == 0)
                    {
                        this.tray_num = 9999;
                    }
                    else
                    {
                        this.tray_num = matInfo.material_hu_count;
                    }
                }
                m_material_code_sap = matInfo.material_sap_code;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断托是否满
        /// </summary>
        /// <returns></returns>
        private bool tray_is_full()
        {
            // The test is exact equality on the number of box-tray entries, which counts loaded
            // entries plus one per confirmation. With tray_num 8, seven entries plus one
            // confirmation reach 8, and the tray is full.
            if (this.box_tray_array.Count == this.tray_num)
            {
                return true;
            }
            return false;
        } 
        #endregion 描述物料信息

        #region 上传数据
        /// <summary>
        /// 上传物至箱表
        /// </summary>
        /// <returns></returns>
        private bool upload_material_box()
        {
            // Copies each pending entry into a server bean. An empty list returns true without a
            // server call. On success the list is cleared; a false result or an exception shows a
            // message and keeps the list.
            interPort.materialBoxCollectBean[] mbc_array = new materialBoxCollectBean[material_box_array.Count];
            for (int i = 0; i < material_box_array.Count; i++)
            {
                interPort.materialBoxCollectBean mbc_temp = new materialBoxCollectBean();
                mbc_temp.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;
                mbc_temp.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;
                mbc_temp.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
                mbc_temp.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;
                mbc_array[i] = mbc_temp;
            }
            
            if (mbc_array == null || mbc_array.Length == 0)
            {
                return true;
            }
            else
            {
                try
                {
                    // Material uploads send the login name with "^inner" appended, while box-tray
                    // uploads send the plain login name.
                    if (Public_Fuc.UploadMaterialBoxCollection(mbc_array, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
                    {
                        MessageBox.Show("上传成功");
                        material_box_array.Clear();
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("上传失败");
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    MessageBox.Show("网络连接超时或者失败");
                    return false;
                }
            }
        }

        /// <summary>
        /// 上传箱至托
        /// </summary>
        /// <returns></returns>
        private bool upload_box_tray()
        {
            // Same pattern as upload_material_box for the box-tray list: nothing to send returns
            // true, success clears the list, and failure keeps it.
            interPort.boxTrayCollectBean[] btc_array = new boxTrayCollectBean[box_tray_array.Count];
            for (int i = 0; i < box_tray_array.Count; i++)
            {
                interPort.boxTrayCollectBean btc_temp = new boxTrayCollectBean();
                btc_temp.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
                btc_temp.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
                btc_temp.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
                btc_temp.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
                btc_temp.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;

                btc_array[i] = btc_temp;
            }

            if (btc_array == null || btc_array.Length == 0)
            {
                return true;
            }
            else
            {
                try
                {
                    if (Public_Fuc.UploadBoxTrayCollection(btc_array, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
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
                catch (System.Exception)
                {
                    MessageBox.Show("网络连接超时或者失败");
                    return false;
                }
            }
        }

        /// <summary>
        /// 上传物至托
        /// </summary>
        /// <returns></returns>
        private bool upload_material_tray()
        {
            // Uploads the material-tray entries, which in this class come only from
            // show_query_tray. On most paths it also empties the scan box.
            interPort.materialTrayCollectBean[] mtc_array = new materialTrayCollectBean[material_tray_array.Count];
            for (int i = 0; i < material_tray_array.Count; i++)
            {
                interPort.materialTrayCollectBean mtc_temp = new materialTrayCollectBean();
                mtc_temp.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
                mtc_temp.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
                mtc_temp.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
                mtc_temp.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
                mtc_temp.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;

                mtc_array[i] = mtc_temp;

            }

            if (mtc_array == null || mtc_array.Length == 0)
            {
                txt_scan.Text = "";
                return true;
            }
            else
            {
                try
                {
                    if (Public_Fuc.UploadMaterialTrayCollection(mtc_array, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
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
                catch (System.Exception)
                {
                    MessageBox.Show("网络连接超时或者失败");
                    return false;
                }
            }
        }
        #endregion 上传数据

        #region 退出窗体
        /// <summary>
        /// 退出窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form_Main_Material_Box_Tray_Batch_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Function keys map to the buttons: F9 closes, F4 ends the tray, and F3 confirms the
            // quantity.
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if (Keys.F4 == e.KeyCode)
            {
                bt_end_tray_button();
            }
            else if (Keys.F3 == e.KeyCode)
            {
                bt_submit_button();
            }
        }

        private void Form_Main_Material_Box_Tray_Batch_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is refused while the list has rows. Rows also come from a tray load, so even
            // viewing an existing tray blocks closing until F4 uploads it and clears the list.
            if (lv_tray_detail.Items.Count != 0)
            {
                MessageBox.Show("当前托中还有数据未上传，请先手工结束当前托操作");
                txt_scan.Focus();
                e.Cancel = true;
            }
        }
        #endregion 退出窗体

    }
}
