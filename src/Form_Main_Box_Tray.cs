/*
 * Runs a handheld scanning screen that binds boxes to a tray. Each Enter in the scan box is read
 * as a tray code while order is 0 and as a box code while it is 1. A tray scan loads the tray's
 * existing links from the server into the list view and the three pending lists. Each box scan is
 * checked against the server, can turn the tray into a mixed tray after a prompt, and adds a
 * box-tray record. When the pending count reaches tray_num, or the worker ends the tray by button
 * or F4, the material-box, box-tray and material-tray lists are uploaded in that order and
 * clear_All resets the screen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;      
using System.Windows.Forms;

using PDA_Bind.interPort;
namespace PDA_Bind
{
    public class Form_Main_Box_Tray : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label_tray_code;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bt_end_tray;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.ListView lv_tray_detail;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label lb_tray_code;
        private System.Windows.Forms.Label lb_box_code;
        private System.Windows.Forms.Label lb_material_sap_name;
        private System.Windows.Forms.Label lb_material_sap;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lb_box_num_total;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_scan;
        private System.Windows.Forms.Label lb_mix;

        /// <summary>
        /// Scan step: 0 waits for a tray code and 1 for box codes. clear_All does not touch it, so
        /// every path that ends a tray sets it back to 0 itself.
        /// </summary>
        public int order = 0;
        /// <summary>
        /// Tray capacity, compared with box_tray_array.Count. It is 0 after clear_All, then taken
        /// from material_hu_count (9999 when that is below 1), and 999 once the tray is mixed.
        /// </summary>
        public int tray_num = 0;
        /// <summary>
        /// Box count from the material info of the latest box. show_query_box returns 4 when the
        /// box's material-box record count equals it, and the scan handler resets it to 0 after
        /// each bound box.
        /// </summary>
        public int box_num = 0;
        /// <summary>
        /// Accepted tray code. show_query_box compares existing box links against it, and set_is_ok
        /// receives it after a successful upload.
        /// </summary>
        public string m_tray_code = "";
        public string m_box_code = "";
        public string m_material_code = "";
        /// <summary>
        /// SAP material code from the last successful show_material_info; each new box-tray record
        /// is stamped with it.
        /// </summary>
        public string m_material_code_sap = "";
        public int num = 0;
        /// <summary>
        /// Material code the tray currently holds. A scanned box whose material code differs
        /// triggers the mixed-tray prompt, unless the tray is already mixed or has no records.
        /// </summary>
        public string before_material = "";

        /// <summary>
        /// Scratch records filled field by field and then handed to the Public_Fuc add methods; the
        /// same three are reused for every record.
        /// </summary>
        public XLFunctions.struct_box_tray box_tray_bind;
        public XLFunctions.struct_material_box material_box_bind;
        public XLFunctions.struct_material_tray material_tray_bind;

        /// <summary>
        /// Concatenates the flag entries into one string, so IndexOf on a one-character code prefix
        /// tells whether that prefix is a tray or box flag.
        /// </summary>
        public string box_f = String.Join("", XLFunctions.box_flag);
        public string tray_f = String.Join("", XLFunctions.tray_flag);

        /// <summary>
        /// These three hold the same mixed state in different forms and change together in
        /// set_mix_status and clear_All. o_mix is the numeric flag copied into each new box-tray
        /// record.
        /// </summary>
        public bool is_mix = false;
        public string mix_tray = "N";
        public int o_mix = 0;
        
        /// <summary>
        /// Records waiting for upload. Each upload method clears its own list only on success, and
        /// clear_All empties all three.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        public ArrayList box_tray_array = new ArrayList();
        public ArrayList material_tray_array = new ArrayList();

        private System.ComponentModel.IContainer components = null;

        public Form_Main_Box_Tray()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close raises the Closing handler, which cancels while the list view still has rows.
        /// </summary>
        private void bt_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns true when the first character of the scan fits the current step: a tray flag at
        /// order 0, a box flag at order 1. Otherwise it shows "scan tray code" or "scan box code".
        /// </summary>
        private bool MessageInfoStep(int order,string id){
            if(order == 0){
                    if(-1 == (tray_f.IndexOf(id)))
                    {
                        MessageBox.Show("请扫托盘码");
                        return false;
                    }
                    else{return true;}
            }
            else if (order == 1)
            {
                if (-1 == (box_f.IndexOf(id)))
                {
                    MessageBox.Show("请扫箱码");
                   return false;
                }
                else { return true; }
            }
            // Any order other than 0 or 1 refuses every scan without a message.
            return false;
        }   

        private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only Enter (the scanner's terminator) triggers processing; other keys are typed into
            // the box normally.
            if (e.KeyChar == '\r')
            {
                string scan_str = this.txt_scan.Text.Trim();
                // Read before any new tray is accepted, so for a box scan it holds the tray code
                // accepted on an earlier scan.
                String tray_str = this.lb_tray_code.Text;
                // The checks run in order: length of at least 7,
                // XLFunctions.SatisfyIdentifierLength, Public_Fuc.ISNumDigit, then the step check.
                // The first one that fails shows its message and clears the input.
                if (scan_str.Length < 7)
                {
                    MessageBox.Show("未扫描条码或条码异常");
                    this.txt_scan.Text = "";
                }
                else if (!XLFunctions.SatisfyIdentifierLength(scan_str))
                {
                    MessageBox.Show("条码格式不正确");
                    this.txt_scan.Text = "";
                }
                else if(!Public_Fuc.ISNumDigit(scan_str))
                {
                    MessageBox.Show("条码含有非法字符");
                    this.txt_scan.Text = "";
                }
                else if (!MessageInfoStep(order,scan_str.Substring(0,1)))
                {
                    this.txt_scan.Text = "";
                }
                else{
                    if (-1 < tray_f.IndexOf(scan_str.Substring(0, 1)))
                    {
                        if (order == 0)
                        {
                           // The query fills the list view and pending lists with the tray's
                           // existing boxes before the capacity check below reads the row count.
                           bool bool_show_q_tray = this.show_query_tray(scan_str);
                            if (bool_show_q_tray)
                            {
                                // A tray is accepted if the server returned no boxes for it,
                                // fewer boxes than its capacity, or boxes with no labels to read
                                // the capacity from (0). Example: capacity 20 with 20 rows loaded
                                // goes to the else branch, so the tray is cleared and refused.
                                if (tray_num > lv_tray_detail.Items.Count||0 == lv_tray_detail.Items.Count||0 == tray_num)
                                {
                                    // The label and m_tray_code both keep the tray code. Later box
                                    // scans read the label, and the upload and mix checks read the
                                    // field.
                                    this.lb_tray_code.Text = scan_str;
                                    m_tray_code = scan_str;
                                    order = 1;
                                }
                                else
                                {
                                    // Clears the rows and records the query just loaded; order is
                                    // still 0, so the next scan must be another tray.
                                    clear_All();
                                     MessageBox.Show("此托已满，请扫另一托");
                                }
                            }
                            else
                            {
                                // The query failed and has already shown a message and cleared the
                                // input, so nothing else runs.
                                return;
                            }
                        }
                    }
                     if (-1 < box_f.IndexOf(scan_str.Substring(0, 1)))
                    {
                         if(order == 1)
                         {  
                             // Rejects a box that already has a row in the list view for this
                             // tray, before any server call.
                             if (Public_Fuc.lv_is_exist(lv_tray_detail, scan_str))
                             {
                                 MessageBox.Show("此箱已在此托盘中");
                                 this.txt_scan.Text = "";
                                 return;
                             }
                             // Result codes: 0 query failed, 1 bound to another tray, 2 tray full,
                             // 3 mix declined, 6 nothing on the server, and 4 or 5 accepted.
                             int show_q_result =this.show_query_box(scan_str);
                             if (show_q_result == 1)
                             {
                                 MessageBox.Show("此箱已与其他托盘绑定");
                                 this.txt_scan.Text = "";
                                 return;
                             }
                             if (show_q_result == 6)
                             {
                                 MessageBox.Show("此箱为空箱");
                                 this.txt_scan.Text = "";
                                 return;
                             }
                             if (show_q_result == 2)
                             {
                                 MessageBox.Show("此托盘已满");
                                 this.txt_scan.Text = "";
                                 return;
                             }
                             if (show_q_result == 3)
                             {
                                 // Code 3 means the worker answered No to the mixed-tray prompt,
                                 // so the input is cleared without another message.
                                 this.txt_scan.Text = "";
                                 return;
                             }
                             if (show_q_result == 0)
                             {
                                 MessageBox.Show("网络连接超时/失败");
                                 this.txt_scan.Text = "";
                                 return;
                             }
                                 // Only codes 4 and 5 reach here. The new box is inserted at the
                                 // top with quantity 1 and highlighted, while boxes loaded from
                                 // the server sit below.
                                 m_box_code = scan_str;
                                 ListViewItem lv = new ListViewItem();
                                 lv.Text = m_box_code;
                                 lv.SubItems.Add("1");
                                 lv_tray_detail.Items.Insert(0, lv);
                                 Public_Fuc.SetFirstRowBgColor2ListView(lv_tray_detail, Color.Yellow);


                                 // m_material_code_sap and o_mix were just refreshed by
                                 // show_query_box, so the record carries this box's material and
                                 // the tray's current mix state.
                                 box_tray_bind.boxcode = m_box_code;
                                 box_tray_bind.traycode = tray_str;
                                 box_tray_bind.is_mix = o_mix;
                                 box_tray_bind.material_sap = m_material_code_sap;
                                 box_tray_bind.num = 1;

                                 // Added before the full check, so the count includes this box.
                                 // Example: capacity 20 with 19 pending makes 20, and the tray is
                                 // uploaded.
                                 Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
                                 if (tray_is_full())
                                 {
                                     // The && stops at the first failing upload. Lists that did
                                     // upload are already cleared, so a retry with F4 resends only
                                     // the rest.
                                     if (!(upload_material_box() && upload_box_tray() && upload_material_tray()))
                                     {
                                         this.txt_scan.Focus();
                                         return;
                                     }
                                     else
                                     {
                                         // All three uploads succeeded, so the tray is flagged
                                         // with 1; show_query_tray flagged it with 0 when it was
                                         // loaded.
                                         new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                                         clear_All();
                                     }
                                     // After a full tray, the next scan must be a tray code;
                                     // otherwise the step stays on boxes.
                                     order = 0;
                                 }
                                 else
                                 {
                                     order = 1;
                                 }
                                 // Cleared so the next box's show_material_info sets a fresh
                                 // count.
                                 box_num = 0;
                                 m_box_code = "";
                             

                        }
                    }
                    // Runs after any scan that gets past the validation checks, refreshing the
                    // "rows/capacity" label.
                    set_total_num();
                    this.txt_scan.Text = "";
                }
            }
        }



        /// <summary>
        /// Loads a tray's existing bindings (kind 3) for the login area. Box-tray records go into
        /// box_tray_array and the list view, and material-tray records go into material_tray_array.
        /// The first box record and each material-tray record set the mix state. It returns true
        /// even when the server has nothing, which makes the scan a new empty tray, and false after
        /// showing a message on any exception.
        /// </summary>
        private bool show_query_tray(string code)
        {
            try
            {
                allCollectionBean allcollectionbean = new Public_Fuc().GetAllCollection(code, 3, XLFunctions.LoginAreaCode);
                materialBoxCollectBean[] mbcollectbean = allcollectionbean.list_mbc;
                materialTrayCollectBean[] mtcollectbean = allcollectionbean.list_mtc;
                boxTrayCollectBean[] btcollectbean = allcollectionbean.list_btc;

                // If all three lists come back null, nothing is loaded and the tray is not
                // flagged.
                if (btcollectbean != null || mbcollectbean != null || mtcollectbean != null)
                {
                    if (mbcollectbean != null)
                    {
                        // Each pass overwrites material_box_bind and nothing is added to
                        // material_box_array, so only the last record stays in the scratch struct.
                        foreach (materialBoxCollectBean mbc in mbcollectbean)
                        {
                            material_box_bind.boxcode = mbc.box_code;
                            material_box_bind.material = mbc.code;
                            material_box_bind.material_sap = mbc.material_code;
                            material_box_bind.num = mbc.num;
                        }
       }
                    if (btcollectbean != null)
                    {
                        foreach (boxTrayCollectBean btc in btcollectbean)
                        {
                            box_tray_bind.boxcode = btc.box_code;
                            box_tray_bind.traycode = btc.tray_code;
                            box_tray_bind.material_sap = btc.material_code;
                            box_tray_bind.num = btc.num;
                            box_tray_bind.is_mix = btc.is_mix;

                            Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
                            ListViewItem lv = new ListViewItem();
                            lv.Text = btc.box_code;
                            lv.SubItems.Add(btc.num.ToString());
                            // Add appends, so rows loaded from the server keep the server's order.
                            lv_tray_detail.Items.Add(lv);
                        }
                        // The first box record decides the mix state for the whole tray. If the
                        // tray is not mixed, the material shown and compared against later is the
                        // first record's material; when its boxes hold no labels, the next box
                        // scanned shows it and sets the capacity.
                        if (btcollectbean[0].is_mix == 1)
                        {
                            is_mix = true;
                            set_mix_status();
                        }
                        else
                        {
                            if (mbcollectbean != null)
                            {
                                show_material_info(mbcollectbean[0].code);
                            }
                            box_num = 0;
                            before_material = btcollectbean[0].material_code;
                        }
                    }
                    if (mtcollectbean != null)
                    {
                        foreach (materialTrayCollectBean mtc in mtcollectbean)
                        {
                            material_tray_bind.material = mtc.code;
                            material_tray_bind.traycode = mtc.tray_code;
                            material_tray_bind.material_sap = mtc.material_code;
                            material_tray_bind.num = mtc.num;
                            material_tray_bind.is_mix = mtc.is_mix;

                            Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);
                            // Any mixed material-tray record turns mixing on. Otherwise
                            // before_material ends up with the last record's material code.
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
                    // Flags the tray code with kind 3 and value 0 once its data has been loaded.
                    new Public_Fuc().set_is_ok(code, 3, 0);
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                this.txt_scan.Text = "";
                return false;
            }
        }

        /// <summary>
        /// Checks a scanned box (kind 2) against the server and returns a result code for the scan
        /// handler. It refreshes the material labels and capacity from the box's first material
        /// record. On a material change it asks the worker to confirm a mixed tray, and it queues
        /// the box's material-box records for upload.
        /// </summary>
        private int show_query_box(string code){
            try{
                allCollectionBean allcollectionbean = new Public_Fuc().GetAllCollection(code, 2, XLFunctions.LoginAreaCode);
                    materialBoxCollectBean[] mbcollectbean = allcollectionbean.list_mbc;
                    materialTrayCollectBean[] mtcollectbean = allcollectionbean.list_mtc;
                    boxTrayCollectBean[] btcollectbean = allcollectionbean.list_btc;
                    if (btcollectbean != null ||mbcollectbean != null || mtcollectbean != null)
                    {
                        if (btcollectbean != null)
                        {
                            // Only the first box-tray record is compared. A link to this same tray
                            // passes, and the list-view check in the caller has already caught
                            // boxes shown on screen.
                            if (btcollectbean[0].tray_code != m_tray_code)
                            {
                                return 1;
                            }
                        }
                        if (mbcollectbean != null)
                        {
                            // Runs before the mix test, so tray_num, box_num and the labels follow
                            // this box's material (tray_num only while the tray is not mixed).
                            show_material_info(mbcollectbean[0].code);
                            if (!is_mix)
                            {
                                // An empty tray takes any material without a prompt; the box's
                                // material becomes before_material below.
                                if (box_tray_array.Count != 0 || material_tray_array.Count != 0)
                                {
                                    if (before_material == mbcollectbean[0].material_code)
                                    {
                                        // Same material: the tray counts as full when the pending
                                        // records already equal capacity. Example: 20 of 20
                                        // returns 2 before the new box is added.
                                        if (box_tray_array.Count == tray_num)
                                        {
                                            return 2;
                                        }
                                    }
                                    else
                                    {
                                        // The prompt asks the worker to confirm a mixed tray, with
                                        // a caption saying this cannot be undone. Yes turns mixing
                                        // on and sets tray_num to 999.
                                        if (MessageBox.Show("确认混托？", "确认后不可恢复", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            is_mix = true;
                                            set_mix_status();
                                            // Every pending record is marked mixed. Each element
                                            // is cast out, changed and stored back into its slot,
                                            // so the list holds the changed record.
                                            for (int j = 0; j < box_tray_array.Count; j++)
                                            {
                                                XLFunctions.struct_box_tray tempbt = (XLFunctions.struct_box_tray)box_tray_array[j];
                                                tempbt.is_mix = 1;
                                                box_tray_array[j] = tempbt;
                                            }
                                            for (int j = 0; j < material_tray_array.Count; j++)
                                            {
                                                XLFunctions.struct_material_tray tempmt = (XLFunctions.struct_material_tray)material_tray_array[j];
                                                tempmt.is_mix = 1;
                                                material_tray_array[j] = tempmt;
                                            }
                                        }
                                        else
                                        {
                                            return 3;
                                        }
                                    }
                                }
                            }
                            // Every material record of the box is queued for upload, not only the
                            // first one used for the checks.
                            foreach (materialBoxCollectBean mbc in mbcollectbean)
                            {
                                material_box_bind.boxcode = mbc.box_code;
                                material_box_bind.material = mbc.code;
                                material_box_bind.material_sap = mbc.material_code;
                                material_box_bind.num = mbc.num;
                                Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                            }
                            before_material = mbcollectbean[0].material_code;

                        }
                        // Flags the box code with kind 2 and value 0 after a successful check.
                        new Public_Fuc().set_is_ok(code, 2, 0);
                        // 4 when the box's material-box record count equals the expected box
                        // count, otherwise 5; the caller treats both as accepted.
                        if (mbcollectbean.Length == box_num)
                        {
                            return 4;
                        }
                    }
                    else
                    {
                        // Nothing linked to this code on the server; the caller reports it as an
                        // empty box.
                        return 6;
                    }
                    return 5;
                }
                catch (Exception)
                {
                    // Any exception, including a network failure, becomes code 0, which the caller
                    // reports as a timeout or connection failure.
                    return 0;
                }
        }

        /// <summary>
        /// Mixed: shows the mixed-tray label, sets capacity to 999, and sets the text and numeric
        /// flags. Not mixed: clears the label and flags but leaves tray_num as it was.
        /// </summary>
        private void set_mix_status(){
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
        /// Full only on exact equality with capacity: 20 pending against 20 is full, 19 is not.
        /// </summary>
        private bool tray_is_full()
        {
            if (box_tray_array.Count == tray_num)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
            /// <summary>
            /// Fetches material info for a material code. When info comes back, it updates the
            /// labels, num, box_num and m_material_code_sap, and sets capacity unless the tray is
            /// mixed; when none does, nothing changes and it returns false.
            /// </summary>
            private bool show_material_info(string code){
                materialInfoBean mib = new Public_Fuc().GetMaterialInfo(code);
                if (mib != null)
                {   
                    this.lb_material_sap.Text = mib.material_sap_code;
                    this.lb_material_sap_name.Text = mib.material_sap_name;
                    num = mib.material_num;
                    box_num = mib.material_box_count;
                    if(!is_mix)
                    {
                         // A missing or zero unit count falls back to 9999. For example, 0 gives
                         // 9999 and 24 gives 24.
                         if (mib.material_hu_count < 1)
                         {
                             tray_num = 9999;
                         }
                         else
                         {
                             tray_num = mib.material_hu_count;
                         }
                    }
                    m_material_code_sap = mib.material_sap_code;
                    return true;
                }
                   else return false;
            }
        

        /// <summary>
        /// Shows list-view rows against capacity, e.g. 3 rows on a 20-box tray give "3/20" and on a
        /// mixed tray "3/999".
        /// </summary>
        private void set_total_num(){
            this.lb_box_num_total.Text = lv_tray_detail.Items.Count.ToString() + "/" + tray_num;
        }

        /// <summary>
        /// Copies the pending material-box records into service beans and uploads them. On success
        /// it shows a message and clears the list. On a rejection or exception it shows a message,
        /// returns false and keeps the records for a retry.
        /// </summary>
        private bool upload_material_box()
        {
             materialBoxCollectBean[] material_box_lob = new materialBoxCollectBean[material_box_array.Count];

            for (int i = 0; i < material_box_array.Count; i++)
            {
                materialBoxCollectBean mbb = new materialBoxCollectBean();
                mbb.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;
                mbb.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;
                mbb.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
                mbb.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;
                material_box_lob[i] = mbb;
            }
            // An empty list skips the call and counts as success, so the && chain in the callers
            // goes on to the next upload.
            if(material_box_lob == null || material_box_lob.Length == 0)
                return true;
            try
            {
                 // The user name goes with "^inner" appended for this upload and the material-tray
                 // upload, but plain for the box-tray upload.
                 if(Public_Fuc.UploadMaterialBoxCollection(material_box_lob,XLFunctions.LoginAreaCode,XLFunctions.LoginName+"^inner"))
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
            catch (Exception)
            {
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }

        /// <summary>
        /// Same pattern as upload_material_box for box-tray records, including is_mix. It clears
        /// box_tray_array only on success and leaves an empty list as a success without calling the
        /// service.
        /// </summary>
        private bool upload_box_tray()
        {
            boxTrayCollectBean[] box_tray_lob = new boxTrayCollectBean[box_tray_array.Count];

            for (int i = 0; i < box_tray_array.Count; i++)
            {
                boxTrayCollectBean mbb = new boxTrayCollectBean();
                mbb.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
                mbb.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
                mbb.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
                mbb.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
                mbb.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;
                box_tray_lob[i] = mbb;
            }
            if (box_tray_lob == null || box_tray_lob.Length == 0)
                return true;
            try
            {
                if (Public_Fuc.UploadBoxTrayCollection(box_tray_lob, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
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
        /// Same pattern for material-tray records. It also clears the scan box on an empty list,
        /// success or rejection, but not when the call throws.
        /// </summary>
        private bool upload_material_tray()
        {
            materialTrayCollectBean[] material_tray_lob = new materialTrayCollectBean[material_tray_array.Count];

            for (int i = 0; i < material_tray_array.Count; i++)
            {
                materialTrayCollectBean mbb = new materialTrayCollectBean();
                mbb.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
                mbb.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
                mbb.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
                mbb.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
                mbb.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;
                material_tray_lob[i] = mbb;
            }
            if (material_tray_lob == null || material_tray_lob.Length == 0)
            {
                this.txt_scan.Text = "";
                return true;
            }
            try
            {
                if (Public_Fuc.UploadMaterialTrayCollection(material_tray_lob, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner"))
                {
                    MessageBox.Show("上传成功");
                    material_tray_array.Clear();
                    this.txt_scan.Text = "";
                    return true;
                }
                else
                {
                    MessageBox.Show("上传失败");
                    this.txt_scan.Text = "";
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
        /// Resets the three scratch records, then clears all lists and labels before the first
        /// scan.
        /// </summary>
        private void Form_Main_Box_Tray_Load(object sender, System.EventArgs e)
        {
            material_box_bind = new XLFunctions.struct_material_box();
            material_tray_bind = new XLFunctions.struct_material_tray();
            box_tray_bind = new XLFunctions.struct_box_tray();

            clear_All();
            this.txt_scan.Focus();   
        }

        private void bt_end_tray_Click(object sender, System.EventArgs e)
        {
            bt_end_tray_button();
        }

        /// <summary>
        /// Ends the current tray by hand; F4 calls this too. A tray with no rows is simply reset.
        /// Otherwise the three lists are uploaded as when the tray fills. On failure nothing is
        /// cleared, so the worker can try again.
        /// </summary>
        private void bt_end_tray_button()
        {
            // The tray label is set only once a tray is accepted, so an empty label means there is
            // nothing to end.
            string tray_code = this.lb_tray_code.Text;
            if (tray_code == "")
            {
                MessageBox.Show("请扫描托盘码");
                this.txt_scan.Focus();
            }
            else
            {
                // A tray with no rows is reset without calling the server.
                if (lv_tray_detail.Items.Count == 0)
                {
                    this.clear_All();
                    order = 0;
                    set_total_num();
                }
                else
                {
                    if (!(upload_material_box() && upload_box_tray() && upload_material_tray()))
                    {
                        this.txt_scan.Focus();
                        return;
                    }
                    else
                    {
                        // Flags the tray as done, as a full tray does, and returns the step to
                        // tray scanning before the reset.
                        new Public_Fuc().set_is_ok(m_tray_code, 3, 1);
                        order = 0;
                    }
                    this.clear_All();
                }
            }
        }


        /// <summary>
        /// Empties the pending lists, rows and labels, and clears the mix state, capacity and
        /// before_material. order, m_tray_code, box_num and m_material_code_sap keep their values,
        /// so callers set order themselves.
        /// </summary>
        private void clear_All()
        {
            material_tray_array.Clear();
            material_box_array.Clear();
            box_tray_array.Clear();

            tray_num = 0;
            mix_tray = "N";
            is_mix = false;
            o_mix = 0;
            this.lb_tray_code.Text = "";
            this.lb_box_num_total.Text = "0/0";
            this.lb_material_sap.Text = "";
            this.lb_material_sap_name.Text = "";
            this.lb_tray_code.Text = "";
            this.lb_mix.Text = "";
            this.txt_scan.Text = "";
            lv_tray_detail.Items.Clear();
            set_total_num();
            this.txt_scan.Focus();
            before_material = "";
        }


        /// <summary>
        /// Puts the cursor back in the scan box whenever the form becomes active, so scans land
        /// there.
        /// </summary>
        private void Form_Main_Box_Tray_Activated(object sender, System.EventArgs e)
        {
            this.txt_scan.Focus(); 
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the scan box has focus: F9
        /// closes and F4 ends the tray.
        /// </summary>
        private void Form_Main_Box_Tray_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(Keys.F9 == e.KeyCode)
            {
                this.Close();
            }
            else if(Keys.F4 == e.KeyCode)
            {
                this.bt_end_tray_button();
            }
        }

        /// <summary>
        /// Refuses to close while rows are shown. A successful upload or an empty-tray reset clears
        /// the rows, and only then can the form close.
        /// </summary>
        private void Form_Main_Box_Tray_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lv_tray_detail.Items.Count != 0)
            {
                MessageBox.Show("当前托盘中有数据未上传，请先手工结束当前托操作");
                e.Cancel = true;
            }
        }

        private void label8_ParentChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the component container, when there is one, before the base form.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the 240x320 maximized layout, with the scan box at the top right and the tray
		/// list in the middle. It wires the Enter, button, load, activation, key and closing
		/// handlers, and enables KeyPreview so that the form-level F4/F9 handling sees keys first.
		/// </summary>
		private void InitializeComponent()
		{
            this.label_tray_code = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.bt_end_tray = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.lv_tray_detail = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.lb_tray_code = new System.Windows.Forms.Label();
            this.lb_box_code = new System.Windows.Forms.Label();
            this.lb_material_sap_name = new System.Windows.Forms.Label();
            this.lb_material_sap = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lb_box_num_total = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_scan = new System.Windows.Forms.TextBox();
            this.lb_mix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_tray_code
            // 
            this.label_tray_code.Location = new System.Drawing.Point(7, 14);
            this.label_tray_code.Name = "label_tray_code";
            this.label_tray_code.Size = new System.Drawing.Size(44, 20);
            this.label_tray_code.Text = "托码:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 20);
            this.label3.Text = "箱码:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "物料名称:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Text = "物料编号:";
            // 
            // bt_end_tray
            // 
            this.bt_end_tray.Location = new System.Drawing.Point(3, 297);
            this.bt_end_tray.Name = "bt_end_tray";
            this.bt_end_tray.Size = new System.Drawing.Size(72, 18);
            this.bt_end_tray.TabIndex = 22;
            this.bt_end_tray.Text = "F4.托结束";
            this.bt_end_tray.Click += new System.EventHandler(this.bt_end_tray_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Location = new System.Drawing.Point(165, 297);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(72, 18);
            this.bt_exit.TabIndex = 21;
            this.bt_exit.Text = "F9.返回";
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // lv_tray_detail
            // 
            this.lv_tray_detail.Columns.Add(this.columnHeader2);
            this.lv_tray_detail.Columns.Add(this.columnHeader3);
            this.lv_tray_detail.FullRowSelect = true;
            this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_tray_detail.Location = new System.Drawing.Point(4, 134);
            this.lv_tray_detail.Name = "lv_tray_detail";
            this.lv_tray_detail.Size = new System.Drawing.Size(234, 157);
            this.lv_tray_detail.TabIndex = 17;
            this.lv_tray_detail.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "箱码";
            this.columnHeader2.Width = 190;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width = 40;
            // 
            // lb_tray_code
            // 
            this.lb_tray_code.Location = new System.Drawing.Point(48, 14);
            this.lb_tray_code.Name = "lb_tray_code";
            this.lb_tray_code.Size = new System.Drawing.Size(169, 20);
            // 
            // lb_box_code
            // 
            this.lb_box_code.Location = new System.Drawing.Point(69, 62);
            this.lb_box_code.Name = "lb_box_code";
            this.lb_box_code.Size = new System.Drawing.Size(169, 20);
            // 
            // lb_material_sap_name
            // 
            this.lb_material_sap_name.Location = new System.Drawing.Point(69, 38);
            this.lb_material_sap_name.Name = "lb_material_sap_name";
            this.lb_material_sap_name.Size = new System.Drawing.Size(168, 20);
            // 
            // lb_material_sap
            // 
            this.lb_material_sap.Location = new System.Drawing.Point(39, 86);
            this.lb_material_sap.Name = "lb_material_sap";
            this.lb_material_sap.Size = new System.Drawing.Size(168, 20);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 20);
            this.label5.Text = "托盘明细:";
            // 
            // lb_box_num_total
            // 
            this.lb_box_num_total.Location = new System.Drawing.Point(163, 111);
            this.lb_box_num_total.Name = "lb_box_num_total";
            this.lb_box_num_total.Size = new System.Drawing.Size(30, 20);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(121, 110);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.Text = "合计:";
            this.label8.ParentChanged += new System.EventHandler(this.label8_ParentChanged);
            // 
            // txt_scan
            // 
            this.txt_scan.Location = new System.Drawing.Point(180, 0);
            this.txt_scan.Name = "txt_scan";
            this.txt_scan.Size = new System.Drawing.Size(58, 21);
            this.txt_scan.TabIndex = 23;
            this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
            // 
            // lb_mix
            // 
            this.lb_mix.Location = new System.Drawing.Point(79, 110);
            this.lb_mix.Name = "lb_mix";
            this.lb_mix.Size = new System.Drawing.Size(36, 20);
            // 
            // Form_Main_Box_Tray
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lb_mix);
            this.Controls.Add(this.txt_scan);
            this.Controls.Add(this.lb_box_num_total);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_material_sap_name);
            this.Controls.Add(this.lb_material_sap);
            this.Controls.Add(this.lb_tray_code);
            this.Controls.Add(this.lb_box_code);
            this.Controls.Add(this.label_tray_code);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bt_end_tray);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.lv_tray_detail);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_Main_Box_Tray";
            this.Text = "箱托绑定";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Main_Box_Tray_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Box_Tray_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Box_Tray_KeyUp);
            this.Activated += new System.EventHandler(this.Form_Main_Box_Tray_Activated);
            this.ResumeLayout(false);

        }
    }
}
