/*
 * Runs a handheld scanning screen that binds serial-numbered item codes into boxes and boxes onto
 * a tray, then uploads those bindings to the server. Each Enter in the scan box is routed by the
 * code's first character and by the order field: 0 expects a tray code, 1 a box code and 2 an item
 * code. A tray or box scan first loads the bindings already stored for it, and show_material_info
 * sets the per-box and per-tray limits. Items and boxes are queued in three ArrayLists and shown
 * in two list views. A full box or the end-box key uploads the item-box records, and a full tray
 * or the end-tray key uploads all three queues before clear_All resets the screen.
 */
using System.Drawing;
using System;
using System.Collections;
using System.Windows.Forms;

namespace PDA_Bind
{
	/// <summary>
	/// All workflow state lives in fields, so each key press reads what earlier scans left behind.
	/// </summary>
	public class Form_Main_Material_Box_Tray_Serial : System.Windows.Forms.Form
	{
		/// <summary>
		/// Items scanned into the open box, newest first. Its row count is compared with box_num to
		/// decide whether the box is full.
		/// </summary>
		private System.Windows.Forms.ListView lv_box_detail;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// One row per box on the tray, with that box's item count in the second column. Its row
		/// count is compared with tray_num, and it is searched by box code to find boxes already on
		/// the tray.
		/// </summary>
		private System.Windows.Forms.ListView lv_tray_Detail;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button bt_exit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lb_material_code;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lb_material_sap;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lb_material_sap_name;
		private System.Windows.Forms.Button bt_end_box;
		private System.Windows.Forms.Button bt_end_tray;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label_tray_code;
		private System.Windows.Forms.Label lb_box_code;
		private System.Windows.Forms.Label lb_tray_code;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lb_material_num_total;
		private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.Label lb_mix;
		/// <summary>
		/// Receives scanner input. KeyPress on Enter runs the whole workflow.
		/// </summary>
		private System.Windows.Forms.TextBox txt_scan;
        /// <summary>
        /// Working records that are filled field by field before being queued through the
        /// Public_Fuc Add helpers. Load and clear_All replace them with default values.
        /// </summary>
        public XLFunctions.struct_box_tray box_tray_bind;
        public XLFunctions.struct_material_box material_box_bind;
        public XLFunctions.struct_material_tray material_tray_bind;
		

		/// <summary>
		/// Step of the scan workflow: 0 expects a tray code, 1 a box code and 2 an item code. A
		/// full tray or the end-tray key sets it back to 0. A full box or the end-box key sets it
		/// to 1 when the tray is not yet full.
		/// </summary>
		public int order = 0;
		/// <summary>
		/// Item limit per box, set from material_box_count by show_material_info. It is 0 after
		/// clear_All and after each box ends.
		/// </summary>
		public int box_num = 0;
		/// <summary>
		/// Box limit per tray. It is material_hu_count, or 9999 when that count is below 1, or 999
		/// once the tray is mixed.
		/// </summary>
		public int tray_num = 0;
		/// <summary>
		/// Codes of the open tray and box. An empty string means none is open.
		/// </summary>
		public string m_tray_code = "";
		public string m_box_code = "";
		public string m_material_code = "";
		/// <summary>
		/// SAP code from the last show_material_info lookup. It is stored in each queued item-box
		/// and box-tray record.
		/// </summary>
		public string m_material_code_sap = "";
		/// <summary>
		/// material_num from the last lookup, written into each item-box record.
		/// </summary>
		public int num = 0;
		/// <summary>
		/// Mixed-tray state. set_mix_status derives mix_tray and o_mix from it, and o_mix is
		/// written into each new box-tray record.
		/// </summary>
		public bool is_mix = false;
        public string mix_tray = "N";
        public int o_mix = 0;
        /// <summary>
        /// SAP code of the material last accepted on this tray. A different code on the next box or
        /// item triggers the mixed-tray prompt. Empty means there is nothing to compare with yet.
        /// </summary>
        public string before_material="";
		public System.Windows.Forms.Timer tm=null;

		/// <summary>
		/// Each string joins a flag array, so IndexOf on a one-character prefix tests whether a
		/// code starts with one of the flags. These strings are built once, when the form is
		/// constructed.
		/// </summary>
		public string box_f = string.Join("",XLFunctions.box_flag);
        public string material_f = string.Join("", XLFunctions.material_flag_auto);
        public string tray_f = string.Join("", XLFunctions.tray_flag);
        /// <summary>
        /// Item-code prefixes listed here get the server check for earlier scans before the item is
        /// accepted.
        /// </summary>
        public string material_verify = string.Join("", XLFunctions.material_verify_flag);

        /// <summary>
        /// Records queued for upload. Each upload method sends its whole list and clears it only on
        /// success, so a failed upload keeps the records for the next try. clear_All does not empty
        /// these lists.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        public ArrayList box_tray_array = new ArrayList();
        public ArrayList material_tray_array = new ArrayList();

        /// <summary>
        /// Item type allowed in the open box, compared with characters 1 to 6 of each item code.
        /// Empty means no restriction. It is reset when a box ends.
        /// </summary>
        private String currentCodeType = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form_Main_Material_Box_Tray_Serial()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void bt_exit_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which cancels while either list still holds rows.
			this.Close();
		}

		private void Form_Main_Material_Box_Tray_Load(object sender, System.EventArgs e)
		{
            // Starts the working records at default values, then resets labels, counters and lists
            // through clear_All.
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();
			clear_All();
			this.txt_scan.Focus();
		}

        /// <summary>
        /// Loads a tray's stored bindings and queues them again as box-tray and item-tray records,
        /// listing each box in lv_tray_Detail. Returns true even when the server has nothing for
        /// the tray. Returns false, after showing a message, when the request throws.
        /// </summary>
        bool show_query_tray(String code)
        {
            try
            {
                // Query type 3 asks for the bindings stored under the tray code in the login area.
                interPort.allCollectionBean allBean = new Public_Fuc().GetAllCollection(code,3,XLFunctions.LoginAreaCode);
                interPort.materialBoxCollectBean[] mbcb = allBean.list_mbc;
                interPort.materialTrayCollectBean[] mtcb = allBean.list_mtc;
                interPort.boxTrayCollectBean[] btcb = allBean.list_btc;
                // Any non-null array counts as existing data. When all three are null nothing is
                // loaded, no flag is sent and the tray is treated as new.
                if (btcb != null || mbcb != null || mtcb != null)
                {
                    if (mbcb != null)
                    {
                        // Each pass overwrites the same working record, so after the loop it holds
                        // the last item. These records are not queued.
                        foreach (interPort.materialBoxCollectBean bean in mbcb)
                        {
                            material_box_bind.boxcode = bean.box_code;
                            material_box_bind.material = bean.code;
                            material_box_bind.material_sap = bean.material_code;
                            material_box_bind.num = bean.num;
                        }
                    }
                    if (btcb != null)
                    {
                        foreach (interPort.boxTrayCollectBean bean in btcb)
                        {
                            box_tray_bind.boxcode = bean.box_code;
                            box_tray_bind.traycode = bean.tray_code;
                            box_tray_bind.material_sap = bean.material_code;
                            box_tray_bind.num = bean.num;
                            box_tray_bind.is_mix = bean.is_mix;
                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);

                            // Rows keep server order and the stored count. A later box completion
                            // replaces a row by matching its box code.
                            ListViewItem lvi = new ListViewItem();
                            lvi.Text = bean.box_code;
                            lvi.SubItems.Add(bean.num.ToString());
                            this.lv_tray_Detail.Items.Add(lvi);
                        }
                        // The first box record decides the mixed state. In the non-mixed branch
                        // the material info is read from mbcb[0] when the tray's boxes hold items;
                        // otherwise the next box or item scanned sets it.
                        if (btcb[0].is_mix == 1)
                        {
                            is_mix = true;
                            this.set_mix_status();
                        }
                        else
                        {
                            if (mbcb != null)
                            {
                                this.show_material_info(mbcb[0].code);
                            }
                            // Clears the per-box limit that show_material_info just set. No box is
                            // open yet, and the next box scan sets the limit again.
                            this.box_num = 0;
                            before_material = btcb[0].material_code;
                        }

                    }
                    if (mtcb != null)
                    {
                        foreach (interPort.materialTrayCollectBean bean in mtcb)
                        {
                            material_tray_bind.material = bean.code;
                            material_tray_bind.traycode = bean.tray_code;
                            material_tray_bind.material_sap = bean.material_code;
                            material_tray_bind.num = bean.num;
                            material_tray_bind.is_mix = bean.is_mix;

                            Public_Fuc.AddMaterialToTrayArray(material_tray_array,material_tray_bind);
                            // Any mixed item-tray record marks the whole tray mixed. Otherwise
                            // before_material takes the SAP code of the last record in the loop.
                            if (bean.is_mix == 1)
                            {
                                is_mix = true;
                                this.set_mix_status();
                            }
                            else
                            {
                                before_material = bean.material_code;
                            }
                        }
                    }
                    // Sends flag 0 for this tray code with type 3. Ending the tray later sends
                    // flag 1 for the same code and type.
                    new Public_Fuc().set_is_ok(code, 3, 0);
                }
                return true;
            }
            catch (System.Exception)
            {
                // On any exception the scan box is cleared, and the caller returns with order
                // unchanged.
                System.Windows.Forms.MessageBox.Show("网络连接超时或者失败");
                this.txt_scan.Text = "";
                return false;
            }

        }

        /// <summary>
        /// Loads an existing box and decides whether it may be opened on the current tray. Returns
        /// 1 when the box belongs to another tray, 4 when its stored item count equals box_num, 2
        /// when the tray already holds tray_num boxes of the same material, 3 when the user
        /// declines mixing and 0 on an exception. Otherwise it returns 5, with the stored items
        /// listed and queued.
        /// </summary>
        int show_query_box(String code)
        {
            try
            {
                // A box is scanned only while none is open. A scan that failed after this load
                // left its items listed and queued, so both start empty.
                this.lv_box_detail.Items.Clear();
                material_box_array.Clear();
                // Query type 2 asks for the bindings stored under the box code.
                interPort.allCollectionBean allBean = new Public_Fuc().GetAllCollection(code, 2, XLFunctions.LoginAreaCode);
                interPort.materialBoxCollectBean[] mbcb = allBean.list_mbc;
                interPort.materialTrayCollectBean[] mtcb = allBean.list_mtc;
                interPort.boxTrayCollectBean[] btcb = allBean.list_btc;
                if (btcb != null || mbcb != null || mtcb != null)
                {
                    if (btcb != null)
                    {
                        // Only the first binding is checked. A box with no tray binding, or one
                        // bound to the open tray, passes.
                        if (btcb[0].tray_code != m_tray_code)
                        {
                            return 1;                //此箱已与其他托绑定
                        }
                    }
                    if (mbcb != null)
                    {
                        // Sets box_num, and tray_num for a non-mixed tray, from the box's first
                        // item before the counts below are compared.
                        this.show_material_info(mbcb[0].code);
                        this.lb_box_num_total.Text = this.box_num.ToString();
                        // Example: box_num 20 from the lookup and 20 stored items gives 4, so a
                        // box already full is not reopened here.
                        int real_num = mbcb.Length;
                        if (real_num == box_num)                //满箱了，使用箱托绑定
                        {
                            return 4;
                        }
                        if (!is_mix)                                   //非混托时，（物料树种类）！=（箱树种类）则出现混箱
                        {

                            // The material comparison is made only when this tray already holds
                            // boxes or items. For the first box, any material is accepted.
                            if (box_tray_array.Count != 0 || material_tray_array.Count != 0)
                            {
                                if (before_material == mbcb[0].material_code)//箱与箱相同，说明正常
                                {
                                    // Example: with tray_num 6 and six queued box-tray records,
                                    // the result is 2.
                                    if (box_tray_array.Count == tray_num)    //满托
                                    {
                                        return 2;
                                    }
                                }
                                else
                                {
                                    if (System.Windows.Forms.MessageBox.Show("确认混托？", "确认后不可恢复", System.Windows.Forms.MessageBoxButtons.YesNo,
                                                System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // Accepting mixing flags the tray and rewrites every
                                        // queued record as mixed, so the uploads carry the new
                                        // state. set_mix_status also raises tray_num to 999.
                                        this.is_mix = true;
                                        this.set_mix_status();
                                        for (int l = 0; l < box_tray_array.Count; l++)
                                        {
                                            // Each record is read out, changed and stored back at
                                            // its index, so the list holds the changed record.
                                            XLFunctions.struct_box_tray box_tray_bind2 = (XLFunctions.struct_box_tray)box_tray_array[l];
                                            box_tray_bind2.is_mix = 1;
                                            box_tray_array[l] = box_tray_bind2;
                                        }
                                        for (int l = 0; l < material_tray_array.Count; l++)
                                        {
                                            XLFunctions.struct_material_tray material_tray_bind2 = (XLFunctions.struct_material_tray)material_tray_array[l];
                                            material_tray_bind2.is_mix = 1;
                                            material_tray_array[l] = material_tray_bind2;
                                        }
                                    }
                                    else
                                    {
                                        return 3;
                                    }
                                }
                            }

                        }

                        // Stored items are listed and queued again, so they count toward
                        // box_is_full and are resent when the box is uploaded.
                        foreach (interPort.materialBoxCollectBean bean in mbcb)
                        {
                            ListViewItem lvi = new ListViewItem();
                            lvi.Text = bean.code;
                            this.lv_box_detail.Items.Add(lvi);

                            material_box_bind.boxcode = bean.box_code;
                            material_box_bind.material = bean.code;
                            material_box_bind.material_sap = bean.material_code;
                            material_box_bind.num = bean.num;
                            Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                        }


                        // The box's first item sets the material that the next box or item is
                        // compared with.
                        before_material = mbcb[0].material_code;
                    }
                    // Flag 0 for the box code with type 2 is sent only when some data came back.
                    new Public_Fuc().set_is_ok(code, 2, 0);
                }
                return 5;
            }
            catch (System.Exception)
            {
                // Every exception maps to 0. The box list and queue were already cleared above.
                return 0;    //查询失败
            }

        }
        /// <summary>
        /// Checks that the scanned prefix fits the step given in order, and names the expected code
        /// when it does not. Step 2 needs the prefix in both the full item flag list and the auto
        /// list. Any other step returns false with no message.
        /// </summary>
        private bool MessageInfoStep(int order,String id)
        {
            if (order == 0)                       //order需要重置为0的条件  物料数达到最大值，按下托结束按钮
            {
                if (tray_f.IndexOf(id)<0)
                {
                    MessageBox.Show("请扫托盘码");
                    return false;
                }
             return true;
            }
            else if (order == 1)                  //order需要重置为1的条件  物料数达到最大值，按下箱结束按钮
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
                // This join runs on every call, unlike the flag strings built once as fields.
                String material_all = String.Join("",XLFunctions.material_flag_all);
                if (material_all.IndexOf(id) < 0)
                {
                    MessageBox.Show("请扫物料码");
                    return false;
                }
                if (material_f.IndexOf(id)<0)
                {
                    MessageBox.Show("请扫序列号类型物料条码");
                    return false;
                }
                return true;
            }
            else
                return false;
        }

		/// <summary>
		/// Runs the workflow on Enter. The code must be at least 7 characters long, pass the format
		/// and character checks, and have a prefix that fits the current step. Then the tray, box
		/// and item branches are tested in turn, each running only when the prefix is in its flags
		/// and order holds its step. Every early exit clears the scan box, and a scan that falls
		/// through also refreshes the totals.
		/// </summary>
		private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            if (e.KeyChar == '\r')
            {
                // The item branch reuses this item as the new row in lv_box_detail.
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
                String id = this.txt_scan.Text.Trim();
                // Besides rejecting short input, this keeps id.Substring(1, 6) in the item branch
                // within range.
                if (id.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!XLFunctions.SatisfyIdentifierLength(id))
                {

                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!Public_Fuc.ISNumDigit(id))
                {
                    MessageBox.Show("条码含有非法字符");
                    this.txt_scan.Text = "";
                    return;
                }
                if (!this.MessageInfoStep(order, id.Substring(0,1)))
                {
                    this.txt_scan.Text = "";
                    return;
                }
                if (tray_f.IndexOf(id.Substring(0, 1)) > -1)
                {
                    if (order == 0)
                    {
                        // On failure the handler returns at once and order stays 0.
                        bool query_result = this.show_query_tray(id);
                        if (query_result)
                        {
                            if (!this.is_mix)
                            {
                                // For a non-mixed tray whose stored bindings reach the limit, the
                                // server decides whether it is full. Example: tray_num 4 with four
                                // stored box-tray records triggers the query.
                                bool has_bindings = material_tray_array.Count > 0 || box_tray_array.Count > 0;
                                bool reaches_tray_num = material_tray_array.Count >= tray_num || box_tray_array.Count >= tray_num;
                                if (has_bindings && reaches_tray_num)
                                {
                                    int full_result = new Public_Fuc().QueryTrayBoxFull(id.Trim(), XLFunctions.LoginAreaCode);
                                    bool isFull = false;
                                    // A timeout, a service error or a full tray all drop
                                    // everything loaded for this tray, including the queued arrays
                                    // that clear_All leaves alone, and leave order at 0.
                                    if (full_result == -2)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        System.Windows.Forms.MessageBox.Show("查询托中箱是否已满超时，检查网络");
                                        this.txt_scan.Text = "";
                                        return;

                                    }
                                    if (full_result == -1)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        System.Windows.Forms.MessageBox.Show("查询托中箱是否已满服务异常，联系开发人员");
                                        this.txt_scan.Text = "";
                                        return;
                                    }
                                    // 0 means full and 1 means not full. Any other value also
                                    // leaves isFull false, and the tray is opened.
                                    if (full_result==0)
                                    {
                                        isFull = true;
                                    }
                                    else if (full_result == 1)
                                    {
                                        isFull = false;
                                    }
                                    if (isFull)
                                    {
                                        material_tray_array.Clear();
                                        box_tray_array.Clear();
                                        clear_All();
                                        System.Windows.Forms.MessageBox.Show("此托已满，请扫其他托");
                                        this.txt_scan.Text = "";
                                        return;
                                    }
                                }
                            }
                            // The tray is now open. Later box scans must be bound to it or to no
                            // tray.
                            this.lb_tray_code.Text = id;
                            m_tray_code = id;
                            order = 1;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                if (box_f.IndexOf(id.Substring(0, 1)) > -1)
                {
                    if (order == 1)
                    {

                        // A box already listed on this tray is checked with the server first. 1
                        // refuses it, -2 and -1 abort, and any other value goes on.
                        if (Public_Fuc.lv_is_exist(this.lv_tray_Detail, id))
                        {
                            int full_result = new Public_Fuc().QueryBoxFull(id.Trim(), XLFunctions.LoginAreaCode);
                            if (full_result == -2)
                            {
                                System.Windows.Forms.MessageBox.Show("查询箱是否满超时，检查网络状况");
                                this.txt_scan.Text = "";
                                return;
                            }
                            if (full_result == -1)
                            {
                                System.Windows.Forms.MessageBox.Show("查询箱是否满发生异常，联系开发人员");
                                this.txt_scan.Text = "";
                                return;
                            }
                            if (full_result == 1)
                            {
                                System.Windows.Forms.MessageBox.Show("已满托,请解绑后继续");
                                this.txt_scan.Text = "";
                                return;
                            }
                        }
                        // The caller handles results 0, 1, 2, 3 and 4. Any other result goes on
                        // to open the box.
                        int box_result = this.show_query_box(id);
                        if (box_result == 1)
                        {
                            System.Windows.Forms.MessageBox.Show("此箱已与其他托盘绑定");
                            this.txt_scan.Text = "";
                            return;
                        }
                        if (box_result == 4)
                        {
                            System.Windows.Forms.MessageBox.Show("满箱,使用箱托绑定");
                            this.txt_scan.Text = "";
                            return;
                        }
                        if (box_result == 2)
                        {
                            System.Windows.Forms.MessageBox.Show("此托盘已满");
                            this.txt_scan.Text = "";
                            return;
                        }
                        if (box_result == 3)
                        {
                            // 3 means the user declined mixing, so no message is shown.
                            this.txt_scan.Text = "";
                            return;
                        }
                        if (box_result == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("网络连接超时/失败");
                            this.txt_scan.Text = "";
                            return;
                        }
                        // Asks which item type the box allows. "-2" and "-1" abort with order
                        // still 1, and "0" clears the restriction. Any other value is kept and
                        // checked on each item scan.
                        currentCodeType = Public_Fuc.QueryBoxCodeType(id,XLFunctions.LoginAreaCode);
                        if (currentCodeType == "-2")
                        {
                            System.Windows.Forms.MessageBox.Show("网络连接超时/失败");
                            this.txt_scan.Text = "";
                            currentCodeType = "";
                            return;
                        }
                        if (currentCodeType == "-1")
                        {
                            System.Windows.Forms.MessageBox.Show("服务处理异常，联系开发人员");
                            this.txt_scan.Text = "";
                            currentCodeType = "";
                            return;
                        }
                        if (currentCodeType == "0")
                        {
                            currentCodeType = "";
                        }

                        // The box is open and items are expected next.
                        m_box_code = id;
                        this.lb_box_code.Text = id;
                        order = 2;
                    }
                }
                if (material_f.IndexOf(id.Substring(0, 1)) > -1)    //扫描到的条码类型是物料条码
                {
                    if (order == 2)
                    {
                        //---------------------------类型校验
                        if (currentCodeType != "")
                        {
                            // Characters 1 to 6 of the item code form its type. Example: a box
                            // typed "123456" refuses any code whose characters 1 to 6 differ.
                            String codeType = id.Substring(1, 6);
                            if (codeType != currentCodeType)
                            {
                                System.Windows.Forms.MessageBox.Show("该箱中不允许装该类型的物料");
                                this.txt_scan.Text = "";
                                return;
                            }
                        }

                        //---------------------------唯一性校验
                        if (material_verify.IndexOf(id.Substring(0, 1)) > -1)
                        {
                            // 1 means the code was already scanned, and the item is refused. -2
                            // and -1 abort on request errors.
                            int result_verify = Public_Fuc.QueryMaterialCodeExist2Day(id.Trim());
                            if (result_verify == -2)
                            {
                                System.Windows.Forms.MessageBox.Show("请求校验超时,检查网络连接是否正常");
                                this.txt_scan.Text = "";
                                return;
                            }
                            if (result_verify == -1)
                            {
                                System.Windows.Forms.MessageBox.Show("校验异常，联系开发人员");
                                this.txt_scan.Text = "";
                                return;
                            }
                            if (result_verify == 1)
                            {
                                System.Windows.Forms.MessageBox.Show("该物料条码已被扫描，请扫另外的物料条码");
                                this.txt_scan.Text = "";
                                return;
                            }
                        }

                        //---------------------------数据能否查到校验
                        if (!this.show_material_info(id))
                        {
                            System.Windows.Forms.MessageBox.Show("此条码无料号");
                            this.txt_scan.Text = "";
                            return;
                        }
                        // show_material_info has just set box_num from this item, so the box is
                        // tested against the item's own limit before the item is added. With
                        // box_num 0, an empty box already counts as full.
                        if (this.box_is_full())
                        {
                            System.Windows.Forms.MessageBox.Show("此箱已满,请手动结束此箱");
                            this.txt_scan.Text = "";
                            return;
                        }
                        // A duplicate code within the open box is refused.
                        if (Public_Fuc.lv_is_exist(this.lv_box_detail, id))
                        {
                            System.Windows.Forms.MessageBox.Show("此编码已扫描");
                            this.txt_scan.Text = "";
                            return;
                        }
                        // An empty before_material means there is nothing on the tray to compare
                        // with, so the item is accepted without the material check.
                        if (before_material != "")
                        {
                            if (before_material != m_material_code_sap)
                            {
                                // A different material in a box that already holds queued items is
                                // refused outright. Mixing is offered only when the difference
                                // lies between boxes.
                                if (lv_box_detail.Items.Count > 0)
                                {
                                    if (material_box_array.Count > 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show("同箱中不能放置不同物料");
                                        this.txt_scan.Text = "";
                                        return;
                                    }
                                }
                                // On a tray that is already mixed, a new material passes without a
                                // prompt.
                                if (!is_mix)
                                {
                                    if (System.Windows.Forms.MessageBox.Show("确认混托？", "确认后不可恢复", System.Windows.Forms.MessageBoxButtons.YesNo,
                                        System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        this.is_mix = true;
                                        this.set_mix_status();
                                        for (int l = 0; l < box_tray_array.Count; l++)
                                        {
                                            XLFunctions.struct_box_tray box_tray_bind2 = (XLFunctions.struct_box_tray)box_tray_array[l];
                                            box_tray_bind2.is_mix = 1;
                                            box_tray_array[l] = box_tray_bind2;
                                        }
                                        for (int l = 0; l < material_tray_array.Count; l++)
                                        {
                                            XLFunctions.struct_material_tray material_tray_bind2 = (XLFunctions.struct_material_tray)material_tray_array[l];
                                            material_tray_bind2.is_mix = 1;
                                            material_tray_array[l] = material_tray_bind2;
                                        }
                                    }
                                    else
                                    {
                                        this.txt_scan.Text = "";
                                        return;
                                    }
                                }
                            }
                        }
                        // The accepted item's material becomes the reference for the next
                        // comparison.
                        before_material = m_material_code_sap;
                        lvi.Text = id;
                        // The newest item goes on top and is highlighted.
                        this.lv_box_detail.Items.Insert(0, lvi);
                        Public_Fuc.SetFirstRowBgColor2ListView(this.lv_box_detail, Color.Yellow);


                        // Queues the item-box record with the open box code and the values from
                        // the last lookup.
                        material_box_bind.material = id;
                        material_box_bind.boxcode = m_box_code;
                        material_box_bind.num = this.num;
                        material_box_bind.material_sap = m_material_code_sap;
                        Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);


                        // Example: with box_num 10, the tenth item makes the rows equal box_num,
                        // which starts the box upload and the tray update.
                        if (this.box_is_full())
                        {
                            // If the upload fails, the handler returns with the item listed and
                            // queued and order still 2. The next item scan then reports the box as
                            // full, so the end-box key retries the upload.
                            if (!upload_material_box())
                            {
                                this.txt_scan.Focus();
                                return;
                            }
                            box_tray_bind.boxcode = m_box_code;
                            box_tray_bind.traycode = m_tray_code;
                            box_tray_bind.is_mix = o_mix;
                            box_tray_bind.material_sap = m_material_code_sap;
                            // Box-tray records always carry num 1, one record per box.
                            box_tray_bind.num = 1;
                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);


                            this.lv_tray_Detail.BeginUpdate();
                            // An existing row for the same box, such as one from the tray load, is
                            // removed first, so the box appears once, on top, with its current
                            // item count.
                            if (this.lv_tray_Detail.Items.Count > 0)
                            {
                                System.Windows.Forms.ListViewItem o_lvi = null;
                                for (int f = 0; f < this.lv_tray_Detail.Items.Count; f++)
                                {
                                    o_lvi = this.lv_tray_Detail.Items[f];
                                    if (o_lvi.Text == m_box_code)
                                    {
                                        this.lv_tray_Detail.Items.Remove(o_lvi);
                                        break;
                                    }
                                }
                                lvi = new System.Windows.Forms.ListViewItem();
                                lvi.Text = m_box_code;
                                lvi.SubItems.Add(this.lv_box_detail.Items.Count.ToString());
                                this.lv_tray_Detail.Items.Insert(0, lvi);
                                Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                            }
                            else
                            {
                                lvi = new System.Windows.Forms.ListViewItem();
                                lvi.Text = m_box_code;
                                lvi.SubItems.Add(this.lv_box_detail.Items.Count.ToString());
                                this.lv_tray_Detail.Items.Insert(0, lvi);
                                Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                            }
                            this.lv_tray_Detail.EndUpdate();
                            // The type restriction belongs to the box that just ended.
                            currentCodeType = "";
                            // Example: with tray_num 4, the box that makes the fourth row uploads
                            // all three queues and sends flag 1 for the tray. With fewer rows,
                            // order goes back to 1 for the next box.
                            if (this.tray_is_full())
                            {
                                // The uploads run in this order and stop at the first failure.
                                // Each clears its own queue on success, so a retry resends only
                                // what is left.
                                if (!this.upload_box_tray() || !upload_material_box() || !upload_material_tray())
                                {
                                    this.txt_scan.Focus();
                                    return;
                                }
                                new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                                clear_All();
                                order = 0;
                            }
                            else
                            {
                                order = 1;
                            }
                            // Resets the open box. After clear_All these lines repeat work it
                            // already did.
                            this.lv_box_detail.Items.Clear();
                            this.lb_box_code.Text = "";
                            box_num = 0;
                            m_box_code = "";
                        }
                    }
                }

                // The totals are refreshed after every scan that reaches this point.
                this.txt_scan.Text = "";
                this.set_total_num();
            }
		}

		private void bt_end_tray_Click(object sender, System.EventArgs e)
		{
            this.bt_end_tray_button();
		}

        /// <summary>
        /// Ends the tray. A tray with no box rows is reset without any upload, and an open box
        /// holding items must be ended first. Otherwise all queues are uploaded and flag 1 is sent
        /// for the tray before the screen is reset. A failed upload returns with everything in
        /// place for another try.
        /// </summary>
        private void bt_end_tray_button()
        {
            if (m_tray_code != "")
            {
                if (lv_tray_Detail.Items.Count == 0)
                {
                    this.clear_All();
                    this.order = 0;
                    return;
                }
                if (m_box_code != "" && lv_box_detail.Items.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show("请先完成箱绑定");
                    this.txt_scan.Focus();
                    this.txt_scan.Text = "";
                    return;
                }
                if (!this.upload_box_tray() || !upload_material_box() || !upload_material_tray())
                {
                    this.txt_scan.Focus();
                    return;
                }
                new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                this.order = 0;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("尚未扫描托盘码");
                this.txt_scan.Focus();
                this.txt_scan.Text = "";
                return;
            }
            this.clear_All();
            this.txt_scan.Focus();
        }

		private void bt_end_box_Click(object sender, System.EventArgs e)
		{
            this.bt_end_box_button();
		}

        private void bt_end_box_button()
        {
            // An empty box is refused with a message.
            if (this.lv_box_detail.Items.Count > 0)
            {
                if (!upload_material_box())
                {
                   this.txt_scan.Focus();
                   return;
                }
                // num 1 and o_mix match the record built when a box fills by scanning.
                box_tray_bind.boxcode = m_box_code;
                box_tray_bind.traycode = m_tray_code;
                box_tray_bind.is_mix = o_mix;
                box_tray_bind.num = 1;
                box_tray_bind.material_sap = m_material_code_sap;
                Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);

                this.lv_tray_Detail.BeginUpdate();
                if (this.lv_tray_Detail.Items.Count > 0)
                {
                    System.Windows.Forms.ListViewItem o_lvi = null;
                    for (int f = 0; f < this.lv_tray_Detail.Items.Count; f++)
                    {
                        o_lvi = this.lv_tray_Detail.Items[f];
                        if (o_lvi.Text == m_box_code)
                        {
                            this.lv_tray_Detail.Items.Remove(o_lvi);
                            break;
                        }
                    }
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
                    lvi.Text = m_box_code;
                    lvi.SubItems.Add(this.lv_box_detail.Items.Count.ToString());
                    this.lv_tray_Detail.Items.Insert(0, lvi);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                }
                else
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
                    lvi.Text = m_box_code;
                    lvi.SubItems.Add(this.lv_box_detail.Items.Count.ToString());
                    this.lv_tray_Detail.Items.Insert(0, lvi);
                    Public_Fuc.SetFirstRowBgColor2ListView(this.lv_tray_Detail, Color.Yellow);
                }
                this.lv_tray_Detail.EndUpdate();
                currentCodeType = "";
                // A box that fills the tray ends the tray too, with the same upload order as the
                // scan handler.
                if (this.tray_is_full())
                {
                    if (!this.upload_box_tray() || !upload_material_box() || !upload_material_tray())
                    {
                        this.txt_scan.Focus();
                        return;
                    }
                    new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                    clear_All();
                    order = 0;
                }
                else
                {
                    order = 1;
                }

                // Clears the box and the material labels. The next box or item scan looks them up
                // again.
                this.lv_box_detail.Items.Clear();
                this.lb_box_code.Text = "";
                m_box_code = "";
                m_material_code = "";
                this.lv_box_detail.Items.Clear();
                this.lb_box_code.Text = "";
                this.lb_material_code.Text = "";
                this.lb_material_sap.Text = "";
                this.lb_material_sap_name.Text = "";
                box_num = 0;
                this.set_total_num();
                
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("箱内无物料");
                this.txt_scan.Text = "";
            }
            this.txt_scan.Focus();     
        }

		private void Form_Main_Material_Box_Tray_Activated(object sender, System.EventArgs e)
		{
            // Sends scanner input back to the scan box whenever the form is activated.
            this.txt_scan.Focus();           
		}

		/// <summary>
		/// Looks up an item code. When found, it shows the code and sets num, box_num,
		/// m_material_code_sap and, unless the tray is mixed, tray_num. Returns false with no field
		/// changed when the lookup returns null.
		/// </summary>
		private bool show_material_info(String code)
		{
			interPort.materialInfoBean matb = new Public_Fuc().GetMaterialInfo(code);
			if(matb!=null)
			{
				this.lb_material_code.Text = code;
				this.lb_material_sap.Text = matb.material_sap_code;
                this.lb_material_sap_name.Text = matb.material_sap_name;
				num = matb.material_num;
				box_num = matb.material_box_count;
				if (!is_mix)
				{
                    // A count below 1 sets tray_num to 9999, so tray_is_full needs 9999 box rows.
                    if (matb.material_hu_count < 1)
                    {
                        tray_num = 9999;
                    }
                    else
                    {
                        tray_num = matb.material_hu_count;
                    }		
				}
			
				m_material_code_sap = matb.material_sap_code;

				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// Applies is_mix to the label, tray_num and the mix codes. A mixed tray gets a tray_num of
		/// 999, which show_material_info then leaves alone.
		/// </summary>
		private void set_mix_status()
		{
			if (is_mix)
			{
                this.lb_mix.Text = "混托";
				tray_num = 999;
                mix_tray = "Y";
                o_mix = 1;
			}
			else
			{
                this.lb_mix.Text = "";
                mix_tray = "N";
                o_mix = 0;
			}
			
		}

		/// <summary>
		/// Shows items in the box against box_num and boxes on the tray against tray_num, for
		/// example "3/10" and "1/4".
		/// </summary>
		private void set_total_num()
		{

			lb_material_num_total.Text = this.lv_box_detail.Items.Count.ToString()+"/"+box_num;
			lb_box_num_total.Text = this.lv_tray_Detail.Items.Count.ToString()+"/"+tray_num;
		}

		/// <summary>
		/// Sends the queued item-box records with the login name suffixed by ^inner, and clears the
		/// queue on success. An empty queue returns true without any request. A failure or an
		/// exception shows a message and returns false, keeping the queue.
		/// </summary>
		private bool upload_material_box()
		{
			interPort.materialBoxCollectBean[] list_mbc = new interPort.materialBoxCollectBean[this.material_box_array.Count];
			for(int i=0;i<this.material_box_array.Count;i++)
			{
				interPort.materialBoxCollectBean bean = new interPort.materialBoxCollectBean();
				bean.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;
				bean.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;
				bean.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
				bean.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;
				list_mbc[i] = bean;
			}
			// list_mbc is never null here, so only the empty case returns early.
			if (list_mbc == null || list_mbc.Length == 0)
			{
				return true;
			}

			try
			{
                if (Public_Fuc.UploadMaterialBoxCollection(list_mbc, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
				{
					System.Windows.Forms.MessageBox.Show("上传成功");
					//清空列表
					material_box_array.Clear();
					return true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("上传失败");
					return false;
				}
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("网络连接超时或者失败");
				return false;

			}
		
		}

		/// <summary>
		/// Follows the same pattern as upload_material_box for box-tray records, but sends the
		/// plain login name.
		/// </summary>
		private bool upload_box_tray()
		{
			interPort.boxTrayCollectBean[] list_btc = new interPort.boxTrayCollectBean[this.box_tray_array.Count];
			for(int i=0;i<this.box_tray_array.Count;i++)
			{
				interPort.boxTrayCollectBean bean = new interPort.boxTrayCollectBean();
				bean.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
				bean.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
				bean.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
				bean.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
				bean.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;
				list_btc[i] = bean;
			}

			if (list_btc == null || list_btc.Length == 0)
			{
				return true;
			}

			try
			{
                if (Public_Fuc.UploadBoxTrayCollection(list_btc, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
				{
					System.Windows.Forms.MessageBox.Show("上传成功");
					//清空列表
					box_tray_array.Clear();
					return true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("上传失败");
					return false;
				}
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("网络连接超时或者失败");
				return false;

			}

		}

		/// <summary>
		/// Follows the same pattern for item-tray records. It also clears the scan box, except when
		/// the request throws.
		/// </summary>
		private bool upload_material_tray()
		{
			interPort.materialTrayCollectBean[] list_btc = new interPort.materialTrayCollectBean[this.material_tray_array.Count];
			for(int i=0;i<this.material_tray_array.Count;i++)
			{
				interPort.materialTrayCollectBean bean = new interPort.materialTrayCollectBean();
				bean.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
				bean.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
				bean.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
				bean.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
				bean.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;
				list_btc[i] = bean;
			}

			if (list_btc == null || list_btc.Length == 0)
			{
                this.txt_scan.Text = "";
				return true;
			}

			try
			{
                if (Public_Fuc.UploadMaterialTrayCollection(list_btc, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
				{
					System.Windows.Forms.MessageBox.Show("上传成功");
					//清空列表
					material_tray_array.Clear();
                    this.txt_scan.Text = "";
					return true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("上传失败");
                    this.txt_scan.Text = "";
					return false;
				}
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show("网络连接超时或者失败");
				return false;

			}

		}

		/// <summary>
		/// The test is exact equality, so the box is full only when its rows equal box_num.
		/// </summary>
		private bool box_is_full()
		{
			if (lv_box_detail.Items.Count == box_num)
			{
                return true;
				
			}
			else
			{
               return false; 
			}
		}

		/// <summary>
		/// Same exact test, comparing the tray's box rows with tray_num.
		/// </summary>
		private bool tray_is_full()
		{
			if (lv_tray_Detail.Items.Count == tray_num)
			{
                return true;
				
			}
			else
			{
                return false;
			}	
		}

		/// <summary>
		/// Resets the open tray, the box, the material data, the mixed state, the labels and both
		/// lists, then refocuses the scan box. The three upload queues and order are not touched,
		/// so callers set order themselves.
		/// </summary>
		private void clear_All()
		{
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();

			tray_num = 0;
			box_num = 0;
			m_tray_code = "";
			m_box_code = "";
       
			m_material_code = "";
			m_material_code_sap = "";
			mix_tray = "N";
			is_mix = false;
            o_mix = 0;
			this.lb_box_code.Text = "";
			this.lb_material_code.Text = "";
			this.lb_material_num_total.Text = "0/0";
			this.lb_box_num_total.Text = "0/0";
            this.lb_material_sap.Text = "";
            this.lb_material_sap_name.Text = "";
			this.lb_tray_code.Text = "";
            this.lb_mix.Text = "";
            this.txt_scan.Text = "";
			lv_box_detail.Items.Clear();
			lv_tray_Detail.Items.Clear();
			set_total_num();
            txt_scan.Focus();
            before_material = "";
		}

		/// <summary>
		/// KeyPreview is set, so these function keys reach the form while the scan box has focus.
		/// F9 closes the form, F3 ends the tray and F4 ends the box.
		/// </summary>
		private void Form_Main_Material_Box_Tray_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if (Keys.F3 == e.KeyCode)
            {
                this.bt_end_tray_button();
            }
            else if (Keys.F4 == e.KeyCode)
            {
                this.bt_end_box_button();
            }
		}

        /// <summary>
        /// Refuses to close while the box list or the tray list holds rows, so unfinished work must
        /// be ended with F4 or F3 first.
        /// </summary>
        private void Form_Main_Material_Box_Tray_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lv_box_detail.Items.Count != 0)
            {
                System.Windows.Forms.MessageBox.Show("当前箱中有数据未上传，请手工结束当前箱操作!");
                this.txt_scan.Focus();
                e.Cancel = true;
                return;
            }
            if (lv_tray_Detail.Items.Count != 0)
            {
                System.Windows.Forms.MessageBox.Show("当前托有数据未上传，请手工结束当前托操作");
                this.txt_scan.Focus();
                e.Cancel = true;
                return;
            }
        }

        private void lb_box_code_ParentChanged(object sender, EventArgs e)
        {

        }

       

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.lv_box_detail = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lv_tray_Detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bt_exit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_material_code = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.bt_end_box = new System.Windows.Forms.Button();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label_tray_code = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lb_material_num_total = new System.Windows.Forms.Label();
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.lb_mix = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lv_box_detail
            // 
            this.lv_box_detail.Columns.Add(this.columnHeader1);
            this.lv_box_detail.FullRowSelect = true;
            this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_box_detail.Location = new System.Drawing.Point(3, 99);
            this.lv_box_detail.Name = "lv_box_detail";
            this.lv_box_detail.Size = new System.Drawing.Size(234, 83);
            this.lv_box_detail.TabIndex = 0;
            this.lv_box_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "物料编码";
            this.columnHeader1.Width = 231;
            // 
            // lv_tray_Detail
            // 
            this.lv_tray_Detail.Columns.Add(this.columnHeader2);
            this.lv_tray_Detail.Columns.Add(this.columnHeader3);
            this.lv_tray_Detail.FullRowSelect = true;
            this.lv_tray_Detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_Detail.Location = new System.Drawing.Point(3, 206);
            this.lv_tray_Detail.Name = "lv_tray_Detail";
            this.lv_tray_Detail.Size = new System.Drawing.Size(234, 83);
            this.lv_tray_Detail.TabIndex = 0;
            this.lv_tray_Detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "箱码";
            this.columnHeader2.Width = 149;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 41;
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(165, 299);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 7;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Text = "物料条码:";
            // 
            // lb_material_code
            // 
            this.lb_material_code.Location = new System.Drawing.Point(77, 7);
            this.lb_material_code.Name = "lb_material_code";
            this.lb_material_code.Size = new System.Drawing.Size(160, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Text = "物料编号:";
            // 
            // lb_material_sap
            // 
            this.lb_material_sap.Location = new System.Drawing.Point(77, 31);
            this.lb_material_sap.Name = "lb_material_sap";
            this.lb_material_sap.Size = new System.Drawing.Size(160, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "物料名称:";
            // 
            // lb_material_sap_name
            // 
            this.lb_material_sap_name.Location = new System.Drawing.Point(77, 57);
            this.lb_material_sap_name.Name = "lb_material_sap_name";
            this.lb_material_sap_name.Size = new System.Drawing.Size(160, 20);
            // 
            // bt_end_box
            // 
            this.bt_end_box.Location = new System.Drawing.Point(86, 299);
            this.bt_end_box.Name = "bt_end_box";
            this.bt_end_box.Size = new System.Drawing.Size(72, 18);
            this.bt_end_box.TabIndex = 7;
            this.bt_end_box.Text = "F4.箱结束";
            this.bt_end_box.Click += new System.EventHandler(this.bt_end_box_Click);
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(3, 299);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 7;
            this.bt_end_tray.Text = "F3.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 20);
            this.label3.Text = "箱码:";
            // 
            // label_tray_code
            // 
            this.label_tray_code.Location = new System.Drawing.Point(2, 184);
            this.label_tray_code.Name = "label_tray_code";
            this.label_tray_code.Size = new System.Drawing.Size(53, 20);
            this.label_tray_code.Text = "托盘码:";
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(37, 79);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(91, 20);
            this.lb_box_code.ParentChanged += new System.EventHandler(this.lb_box_code_ParentChanged);
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(57, 185);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(82, 20);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(143, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 20);
            this.label5.Text = "合计:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(145, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 20);
            this.label7.Text = "合计:";
            // 
            // lb_material_num_total
            // 
            this.lb_material_num_total.Location = new System.Drawing.Point(179, 77);
            this.lb_material_num_total.Name = "lb_material_num_total";
            this.lb_material_num_total.Size = new System.Drawing.Size(36, 20);
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(188, 185);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(38, 20);
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(199, 4);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(38, 20);
            this.lb_mix.Visible = false;
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(179, 3);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(61, 21);
            this.txt_scan.TabIndex = 15;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // Form_Main_Material_Box_Tray_Serial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lb_material_num_total);
            this.Controls.Add(this.label5);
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
            this.Controls.Add(this.bt_end_box);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_tray_Detail);
            this.Controls.Add(this.lv_box_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Material_Box_Tray_Serial";
            this.Text = "物箱托绑定作业";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Material_Box_Tray_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Material_Box_Tray_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Tray_KeyUp);
            this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Tray_Activated);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
