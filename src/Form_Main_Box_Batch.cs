/*
 * Runs a handheld screen that records how many units of one material go into a box, step by step
 * through the `order` field. Scanning a box code (order 0) loads the box's existing records from
 * the server into `material_box_array` and the list view, and reads any material-type restriction
 * for the box. Scanning a material code (order 1) checks it against that restriction and the box's
 * current material, then fills in the quantity to pack. Submitting with F4 or the button (order 2)
 * checks the quantity against the packaging base, uploads the whole array, and on success updates
 * the list and resets to order 0.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Bind {
    public partial class Form_Main_Box_Batch : Form {
        /// <summary>
        /// Scratch struct reused to build each entry before it is added to `material_box_array`; it
        /// is reset at load and overwritten field by field.
        /// </summary>
        public XLFunctions.struct_material_box material_box_bind;
        /// <summary>
        /// Scan step: 0 waits for a box code, 1 for a material code, 2 for the quantity to be
        /// confirmed. MessageInfoStep and the scan and submit handlers all branch on it.
        /// </summary>
        public int order = 0;
        public int box_num = 0;
        public string m_tray_code = "";
        public string m_box_code = "";
        public string m_material_code = "";
        public string m_material_code_sap = "";
        public int num = 0;
        /// <summary>
        /// Box prefixes joined into one string, so that `IndexOf` on a code's first character tells
        /// whether the code is a box code.
        /// </summary>
        public string box_f = string.Join("", XLFunctions.box_flag);
        public string material_f = string.Join("", XLFunctions.material_flag_manual);
        /// <summary>
        /// Holds `struct_material_box` entries waiting to be sent; upload_material_box sends every
        /// entry in it at once.
        /// </summary>
        public ArrayList material_box_array = new ArrayList();
        /// <summary>
        /// Material type the current box accepts; empty means any type is accepted.
        /// </summary>
        private string currentCodeType = "";

        public Form_Main_Box_Batch() {
            InitializeComponent();
        }

        private void bt_exit_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void bt_submit_Click(object sender, EventArgs e) {
            bt_submit_button();
        }

        /// <summary>
        /// Shared by the submit button and the F4 key; does something only at order 2, with a box
        /// scanned and a valid quantity entered.
        /// </summary>
        private void bt_submit_button() {
            string numText = txt_material_num.Text;
            // An empty or "0" quantity ends the submit without any message and leaves the step
            // unchanged.
            if (numText == "0" || numText.Length == 0) return;

            string materialCode = lb_material_code.Text;
            string boxCode = lb_box_code.Text;
            string materialSap = lb_material_sap.Text;

            if (order == 2) {
                if (boxCode == "") {
                    MessageBox.Show("请先扫描箱码");
                    txt_scan.Text = "";
                    return;
                }
                // A number outside Int32 range is refused like any other wrong number.
                int total;
                if (!Public_Fuc.IsNumeric(numText) || !int.TryParse(numText.Trim(), out total)) {
                    MessageBox.Show("请填写正确的数字");
                    txt_material_num.Focus();
                    return;
                }
                // A negative quantity is also dropped without a message.
                if (total < 0) return;
                // The packaging base was filled in by show_material_info during the material scan
                // that set order 2.
                int packageNum = int.Parse(lb_package_num.Text.Trim());
                // Adds the quantity already shown for this box, so the check below covers the
                // box's running total. Example: base 10 and the row shows 6; entering 5 gives 11
                // and is refused, entering 4 gives 10 and passes.
                for (int idx = 0; idx < lv_box_detail.Items.Count; idx++) {
                    ListViewItem item = lv_box_detail.Items[idx];
                    if (item.Text == lb_box_code.Text) {
                        total += int.Parse(item.SubItems[1].Text);
                        break;
                    }
                }
                if (total > packageNum) {
                    MessageBox.Show("所填数量大于基数");
                    txt_material_num.Focus();
                    return;
                }

                material_box_bind.material = materialCode;
                material_box_bind.boxcode = boxCode;
                material_box_bind.num = Convert.ToInt32(numText);
                material_box_bind.material_sap = materialSap;
                // The entry is queued before the upload because upload_material_box sends the
                // whole array. The array is emptied only after a successful upload; a failed one
                // puts back the array as it was, so submitting again does not add the entry twice.
                ArrayList queued = (ArrayList)material_box_array.Clone();
                Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);

                if (!upload_material_box()) {
                    material_box_array = queued;
                    txt_scan.Focus();
                    return;
                }

                // The box's old row, if any, is removed and a new row with old plus new quantity
                // is put at the top and highlighted, so the latest box is always first.
                lv_box_detail.BeginUpdate();
                if (lv_box_detail.Items.Count > 0) {
                    int existing = 0;
                    for (int idx = 0; idx < lv_box_detail.Items.Count; idx++) {
                        ListViewItem item = lv_box_detail.Items[idx];
                        if (item.Text == boxCode) {
                            lv_box_detail.Items.Remove(item);
                            existing = int.Parse(item.SubItems[1].Text);
                            break;
                        }
                    }
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = boxCode;
                    existing += int.Parse(numText);
                    newItem.SubItems.Add(existing.ToString());
                    lv_box_detail.Items.Insert(0, newItem);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_box_detail, Color.Yellow);
                } else {
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = boxCode;
                    newItem.SubItems.Add(numText);
                    lv_box_detail.Items.Insert(0, newItem);
                    Public_Fuc.SetFirstRowBgColor2ListView(lv_box_detail, Color.Yellow);
                }
                lv_box_detail.EndUpdate();
                // After a successful upload the box restriction, the fields and the step are all
                // reset, so the next scan must be a box code.
                currentCodeType = "";
                clear_All();
                order = 0;
            } else {
                MessageBox.Show("请扫物料");
                return;
            }
            txt_scan.Text = "";
            set_total_num();
            txt_scan.Focus();
        }

        private void Form_Main_Box_Batch_Load(object sender, EventArgs e) {
            material_box_bind = default(XLFunctions.struct_material_box);
            clear_All();
            txt_scan.Focus();
        }

        /// <summary>
        /// Returns 0 when the box can be used, 1 when the server reports it full, -1 when a server
        /// query fails or the box's material has no info, and -2 when any exception is thrown;
        /// txt_scan_KeyPress shows a message for each nonzero result.
        /// </summary>
        private int show_query_box(string code) {
            try {
                interPort.allCollectionBean collection = new Public_Fuc().GetAllCollection(code, 2, XLFunctions.LoginAreaCode);
                interPort.materialBoxCollectBean[] beans = collection.list_mbc;
                // With no records the box is treated as new: the result is 0 and neither the array
                // nor the list changes.
                if (beans != null) {
                    int full = new Public_Fuc().QueryBoxFull(code, XLFunctions.LoginAreaCode);
                    if (full == -1) {
                        return -1;
                    }
                    if (full == 1) {
                        return 1;
                    }
                    // Shows the material already in the box, taken from the first record, so a
                    // later material scan must match it.
                    if (!show_material_info(beans[0].code)) return -1;

                    // Loads the server's existing records into the local array. A later upload
                    // resends them together with the new entry. A scan of the box that failed
                    // after this point left them there already, so the array starts empty.
                    material_box_array.Clear();
                    int box_total = 0;
                    foreach (interPort.materialBoxCollectBean bean in beans) {
                        box_total += bean.num;
                        material_box_bind.boxcode = bean.box_code;
                        material_box_bind.material = bean.code;
                        material_box_bind.material_sap = bean.material_code;
                        material_box_bind.num = bean.num;
                        Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);
                    }

                    // Rows loaded from the server go to the end of the list, unlike submitted
                    // rows, which go to the top.
                    lv_box_detail.BeginUpdate();
                    if (lv_box_detail.Items.Count > 0) {
                        ListViewItem found = null;
                        bool isFound = false;
                        for (int idx = 0; idx < lv_box_detail.Items.Count; idx++) {
                            found = lv_box_detail.Items[idx];
                            if (found.Text == beans[0].box_code) {
                                isFound = true;
                                break;
                            }
                        }
                        if (isFound && found != null) {
                            // The displayed quantity is the box's total, replacing whatever the
                            // row showed before.
                            found.SubItems[1].Text = box_total.ToString();
                        } else {
                            ListViewItem newItem = new ListViewItem();
                            newItem.Text = beans[0].box_code;
                            newItem.SubItems.Add(box_total.ToString());
                            lv_box_detail.Items.Add(newItem);
                        }
                    } else {
                        ListViewItem newItem = new ListViewItem();
                        newItem.Text = beans[0].box_code;
                        newItem.SubItems.Add(box_total.ToString());
                        lv_box_detail.Items.Add(newItem);
                    }
                    lv_box_detail.EndUpdate();
                }
                return 0;
            } catch (Exception) {
                return -2;
            }
        }

        /// <summary>
        /// Checks that a code's first character fits the current step, shows a prompt and returns
        /// false if not; at order 2 every scan is refused until the quantity is submitted.
        /// </summary>
        private bool MessageInfoStep(int order, string id) {
            if (order == 0) {
                if (box_f.IndexOf(id) < 0) {
                    MessageBox.Show("请扫箱码");
                    return false;
                }
                return true;
            }
            if (order == 1) {
                string allFlags = string.Join("", XLFunctions.material_flag_all);
                if (allFlags.IndexOf(id) < 0) {
                    MessageBox.Show("请扫物料码");
                    return false;
                }
                // A prefix may be a known material type and still be refused here when it is not
                // one of the manual (non-serial) prefixes.
                if (material_f.IndexOf(id) < 0) {
                    MessageBox.Show("请扫非序列号类型物料条码");
                    return false;
                }
                return true;
            }
            if (order == 2) {
                MessageBox.Show("请先确认数量");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Acts only on Enter, which ends a scan or a typed code; the text box is emptied on every
        /// path that returns.
        /// </summary>
        private void txt_scan_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r') return;

            string code = txt_scan.Text.Trim();
            // Shape checks come first, before any step check or server call.
            if (code.Length < 4) {
                MessageBox.Show("未扫描条码或条码异常");
                txt_scan.Text = "";
                return;
            }
            if (!XLFunctions.SatisfyIdentifierLength(code)) {
                MessageBox.Show("条码格式不正确");
                txt_scan.Text = "";
                return;
            }
            if (!Public_Fuc.ISNumDigit(code)) {
                MessageBox.Show("条码含有非法字符");
                txt_scan.Text = "";
                return;
            }
            // Only the first character decides the kind of code, for both the step check and the
            // branches below.
            if (!MessageInfoStep(order, code.Substring(0, 1))) {
                txt_scan.Text = "";
                return;
            }

            // A box code does something only at order 0; MessageInfoStep has already refused box
            // codes at any other step.
            if (box_f.IndexOf(code.Substring(0, 1)) > -1) {
                if (order == 0) {
                    int result = show_query_box(code);
                    if (result == -1) {
                        MessageBox.Show("服务器请求处理失败");
                        txt_scan.Text = "";
                        return;
                    }
                    if (result == -2) {
                        MessageBox.Show("网络连接超时/失败");
                        txt_scan.Text = "";
                        return;
                    }
                    if (result == 1) {
                        MessageBox.Show("此箱已满，请扫另一箱");
                        txt_scan.Text = "";
                        return;
                    }
                    // Per the checks below, "-2" and "-1" are errors and "0" means no restriction;
                    // any other value is kept as the type that material codes must match.
                    currentCodeType = Public_Fuc.QueryBoxCodeType(code.Trim(), XLFunctions.LoginAreaCode);
                    if (currentCodeType == "-2") {
                        MessageBox.Show("网络连接超时/失败");
                        txt_scan.Text = "";
                        currentCodeType = "";
                        return;
                    }
                    if (currentCodeType == "-1") {
                        MessageBox.Show("服务处理异常，联系开发人员");
                        txt_scan.Text = "";
                        currentCodeType = "";
                        return;
                    }
                    if (currentCodeType == "0") {
                        currentCodeType = "";
                    }
                    // The box is accepted only after every check passes, and order moves to 1 so
                    // the next scan must be a material.
                    m_box_code = code;
                    lb_box_code.Text = code;
                    order = 1;
                }
                txt_scan.Focus();
            }

            // This check is not an else of the box branch, so it is evaluated even after a box
            // code has just been handled.
            if (material_f.IndexOf(code.Substring(0, 1)) > -1) {
                if (order == 1) {
                    if (currentCodeType != "") {
                        // The six characters after the prefix are compared with the box's type, so
                        // codes shorter than seven characters cannot be checked here.
                        string codeType = code.Substring(1, 6);
                        if (codeType != currentCodeType) {
                            MessageBox.Show("该箱中不允许装该类型的物料");
                            txt_scan.Text = "";
                            return;
                        }
                    }
                    // If the box already holds a material, shown by the box scan, only that same
                    // code is accepted.
                    if (lb_material_code.Text.Trim().Length != 0 && code != lb_material_code.Text.Trim()) {
                        MessageBox.Show("箱中已有物料跟扫描物料不一致");
                        txt_scan.Text = "";
                        return;
                    }
                    // Also fills in the remaining quantity as the default for the quantity field
                    // before order moves to 2.
                    if (!show_material_info(code)) {
                        MessageBox.Show("此条码无料号");
                        txt_scan.Text = "";
                        return;
                    }
                    m_material_code = code;
                    order = 2;
                    txt_material_num.Focus();
                }
            }
            txt_scan.Text = "";
            set_total_num();
        }

        /// <summary>
        /// Resets every field, the array and the step, but not the list view, so the session's box
        /// list stays on screen.
        /// </summary>
        private void clear_All() {
            material_box_array.Clear();
            lb_package_num.Text = "";
            txt_material_num.Text = "";
            box_num = 0;
            m_tray_code = "";
            m_box_code = "";
            m_material_code = "";
            m_material_code_sap = "";
            num = 0;
            lb_box_code.Text = "";
            lb_material_code.Text = "";
            // Immediately replaced by set_total_num below, which counts the rows.
            lb_box_num_total.Text = "0";
            lb_material_sap.Text = "";
            lb_material_sap_name.Text = "";
            txt_scan.Text = "";
            txt_scan.Focus();
            order = 0;
            set_total_num();
        }

        /// <summary>
        /// The total is the number of rows, that is the number of distinct boxes listed, not the
        /// sum of quantities.
        /// </summary>
        private void set_total_num() {
            lb_box_num_total.Text = lv_box_detail.Items.Count.ToString();
        }

        /// <summary>
        /// Returns false when the server has no info for the code; otherwise fills the labels and
        /// sets the quantity field to what is left to fill in the scanned box.
        /// </summary>
        private bool show_material_info(string code) {
            interPort.materialInfoBean info = new Public_Fuc().GetMaterialInfo(code);
            if (info == null) return false;

            int packed = 0;
            lb_material_code.Text = code;
            lb_material_sap.Text = info.material_sap_code;
            lb_material_sap_name.Text = info.material_sap_name;
            lb_package_num.Text = info.material_box_count.ToString();
            string boxCode = lb_box_code.Text;
            // Only entries whose box matches the box label count, so the result depends on the box
            // label and the array at the time of the call.
            for (int idx = 0; idx < material_box_array.Count; idx++) {
                XLFunctions.struct_material_box entry = (XLFunctions.struct_material_box)material_box_array[idx];
                if (boxCode == entry.boxcode) packed += entry.num;
            }
            // Example: a base of 10 with array entries of 4 and 2 for this box gives a default of
            // 4.
            txt_material_num.Text = (info.material_box_count - packed).ToString();
            box_num = info.material_box_count;
            m_material_code_sap = info.material_sap_code;
            return true;
        }

        private void Form_Main_Box_Batch_Activated(object sender, EventArgs e) {
            txt_scan.Focus();
        }

        /// <summary>
        /// Converts every queued entry into a bean and sends them in one call; returns true on
        /// success or when nothing is queued.
        /// </summary>
        private bool upload_material_box() {
            interPort.materialBoxCollectBean[] beans = new interPort.materialBoxCollectBean[material_box_array.Count];
            for (int idx = 0; idx < material_box_array.Count; idx++) {
                XLFunctions.struct_material_box entry = (XLFunctions.struct_material_box)material_box_array[idx];
                interPort.materialBoxCollectBean bean = new interPort.materialBoxCollectBean();
                bean.code = entry.material;
                bean.box_code = entry.boxcode;
                bean.material_code = entry.material_sap;
                bean.num = entry.num;
                beans[idx] = bean;
            }

            // An empty array skips the server call and counts as a success.
            if (beans == null || beans.Length == 0) {
                return true;
            }
            try {
                // The upload is sent under the login name with "^inner" appended, together with
                // the login area code.
                if (Public_Fuc.UploadMaterialBoxCollection(beans, XLFunctions.LoginAreaCode, XLFunctions.LoginName + "^inner")) {
                    MessageBox.Show("上传成功");
                    // The queue is cleared only on success. After a failure the entries queued
                    // before the submit stay and are sent again with the next upload.
                    material_box_array.Clear();
                    return true;
                }
                MessageBox.Show("上传失败");
                return false;
            } catch (Exception) {
                MessageBox.Show("网络连接超时或者失败");
                return false;
            }
        }

        /// <summary>
        /// KeyPreview lets the form receive F4 and F9 even while a text box has focus.
        /// </summary>
        private void Form_Main_Box_Batch_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F9) {
                this.Close();
            } else if (e.KeyCode == Keys.F4) {
                bt_submit_button();
            }
        }
    }
}
