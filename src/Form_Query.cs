/*
 * Implements a handheld query screen that looks up what a scanned barcode is bound to and can
 * upload a tray-to-shelf binding. Enter in the scan box drives everything: the code is first
 * checked for length, then either handled as a shelf code for upload or validated and classified
 * by its first character. Classification sets the shared type field, getAllCollection fetches the
 * bindings for the selected area, and query fills the list and labels. show_material_info and
 * set_total_num then finish the display, and clear_All resets the labels, the list and is_mix
 * before each scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDA_Bind.interPort;

namespace PDA_Bind
{
    public class Form_Query : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button bt_exit;
		/// <summary>
		/// Mixed-tray flag, written by query from the last tray entry it reads and reset by
		/// clear_All; the Enter handler reads it after query.
		/// </summary>
		public bool is_mix = false;
		public string mix_tray = "N";
		public string before_material = "";
		/// <summary>
		/// Each flag set is joined into one string, so IndexOf on a code's first character tests
		/// whether that prefix belongs to the set.
		/// </summary>
		public string box_f = string.Join("",XLFunctions.box_flag);
		public string material_f = string.Join("",XLFunctions.material_flag_all);
		public string tray_f = string.Join("",XLFunctions.tray_flag);
		/// <summary>
		/// Scan kind chosen by prefix: 1 material, 2 box, 3 tray. It is set before getAllCollection
		/// and read inside query to decide which rows to list.
		/// </summary>
		int type = 0;
		private System.Windows.Forms.Label lb_tray_code;
		private System.Windows.Forms.Label lb_box_code;
		private System.Windows.Forms.Label lb_num_total;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lb_material_sap;
		private System.Windows.Forms.ListView lv_tray_detail;
		private System.Windows.Forms.ColumnHeader lv_col_code;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TextBox txt_scan;
		private System.Windows.Forms.Label lb_material_code;
		private System.Windows.Forms.Label lb_mix;
        private System.Windows.Forms.ComboBox factoryNames;
        private Label label5;
        private Label material_name;
        /// <summary>
        /// Holds a scanned ten-character shelf code while its upload runs, and is emptied
        /// afterwards.
        /// </summary>
        public string shelf_no = "";
        private System.Windows.Forms.Label label7;
		private System.ComponentModel.IContainer components = null;

		public Form_Query()
		{
			//
			// Windows Form 设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base form
		/// release the window.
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
		/// Lays out a 240x320 screen. The sample label texts are placeholders that clear_All wipes
		/// on load, and lb_material_code stays hidden because it only carries the material code
		/// used for the info lookup.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.bt_exit = new System.Windows.Forms.Button();
			this.lb_tray_code = new System.Windows.Forms.Label();
			this.lb_box_code = new System.Windows.Forms.Label();
			this.lb_num_total = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lb_material_sap = new System.Windows.Forms.Label();
			this.lv_tray_detail = new System.Windows.Forms.ListView();
			this.lv_col_code = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.txt_scan = new System.Windows.Forms.TextBox();
			this.lb_material_code = new System.Windows.Forms.Label();
			this.lb_mix = new System.Windows.Forms.Label();
			this.factoryNames = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.material_name = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 20);
			this.label2.Text = "托盘码:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 20);
			this.label3.Text = "箱码:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(3, 292);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(37, 20);
			this.label4.Text = "合计:";
			// 
			// bt_exit
			// 
			this.bt_exit.Location = new System.Drawing.Point(165, 295);
			this.bt_exit.Name = "bt_exit";
			this.bt_exit.Size = new System.Drawing.Size(72, 20);
			this.bt_exit.TabIndex = 9;
			this.bt_exit.Text = "F9.返回";
			this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
			// 
			// lb_tray_code
			// 
			this.lb_tray_code.Location = new System.Drawing.Point(60, 76);
			this.lb_tray_code.Name = "lb_tray_code";
			this.lb_tray_code.Size = new System.Drawing.Size(180, 20);
			this.lb_tray_code.Text = "1234567890";
			// 
			// lb_box_code
			// 
			this.lb_box_code.Location = new System.Drawing.Point(46, 96);
			this.lb_box_code.Name = "lb_box_code";
			this.lb_box_code.Size = new System.Drawing.Size(150, 20);
			this.lb_box_code.Text = "1234567890123";
			// 
			// lb_num_total
			// 
			this.lb_num_total.Location = new System.Drawing.Point(46, 292);
			this.lb_num_total.Name = "lb_num_total";
			this.lb_num_total.Size = new System.Drawing.Size(35, 20);
			this.lb_num_total.Text = "20";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(-1, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 20);
			this.label1.Text = "物料编码:";
			// 
			// lb_material_sap
			// 
			this.lb_material_sap.Location = new System.Drawing.Point(71, 36);
			this.lb_material_sap.Name = "lb_material_sap";
			this.lb_material_sap.Size = new System.Drawing.Size(166, 20);
			this.lb_material_sap.Text = "333333";
			// 
			// lv_tray_detail
			// 
			this.lv_tray_detail.Columns.Add(this.lv_col_code);
			this.lv_tray_detail.Columns.Add(this.columnHeader3);
			this.lv_tray_detail.FullRowSelect = true;
			this.lv_tray_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lv_tray_detail.Location = new System.Drawing.Point(0, 119);
			this.lv_tray_detail.Name = "lv_tray_detail";
			this.lv_tray_detail.Size = new System.Drawing.Size(240, 170);
			this.lv_tray_detail.TabIndex = 52;
			this.lv_tray_detail.View = System.Windows.Forms.View.Details;
			// 
			// lv_col_code
			// 
			this.lv_col_code.Text = "条码";
			this.lv_col_code.Width = 165;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "数量";
			this.columnHeader3.Width = 82;
			// 
			// txt_scan
			// 
			this.txt_scan.Location = new System.Drawing.Point(165, 8);
			this.txt_scan.Name = "txt_scan";
			this.txt_scan.Size = new System.Drawing.Size(75, 21);
			this.txt_scan.TabIndex = 61;
			this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
			// 
			// lb_material_code
			// 
			this.lb_material_code.Location = new System.Drawing.Point(179, 0);
			this.lb_material_code.Name = "lb_material_code";
			this.lb_material_code.Size = new System.Drawing.Size(61, 22);
			this.lb_material_code.Text = "隐藏控件";
			this.lb_material_code.Visible = false;
			// 
			// lb_mix
			// 
			this.lb_mix.Location = new System.Drawing.Point(204, 96);
			this.lb_mix.Name = "lb_mix";
			this.lb_mix.Size = new System.Drawing.Size(36, 20);
			// 
			// factoryNames
			// 
			this.factoryNames.Location = new System.Drawing.Point(60, 7);
			this.factoryNames.Name = "factoryNames";
			this.factoryNames.Size = new System.Drawing.Size(99, 22);
			this.factoryNames.TabIndex = 71;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 20);
			this.label5.Text = "物料描述:";
			// 
			// material_name
			// 
			this.material_name.Location = new System.Drawing.Point(71, 56);
			this.material_name.Name = "material_name";
			this.material_name.Size = new System.Drawing.Size(168, 20);
			this.material_name.Text = "物料名";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(-1, 9);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(55, 20);
			this.label7.Text = "厂区码:";
			// 
			// Form_Query
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.material_name);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.factoryNames);
			this.Controls.Add(this.lb_material_code);
			this.Controls.Add(this.txt_scan);
			this.Controls.Add(this.lv_tray_detail);
			this.Controls.Add(this.lb_mix);
			this.Controls.Add(this.lb_num_total);
			this.Controls.Add(this.lb_box_code);
			this.Controls.Add(this.lb_material_sap);
			this.Controls.Add(this.lb_tray_code);
			this.Controls.Add(this.bt_exit);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Form_Query";
			this.Text = "关系查询";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Form_Query_Load);
			this.Activated += new System.EventHandler(this.Form_Query_Activated);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Query_KeyUp);
			this.ResumeLayout(false);
		}

		private void bt_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		/// <summary>
		/// Only Enter acts. The displayed material, box and tray are read before clear_All, so the
		/// tray shown by the previous scan is still available for a shelf upload.
		/// </summary>
		private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
			{		
				string code = txt_scan.Text.Trim();
				string material_code = lb_material_code.Text;
				string box_code = lb_box_code.Text;
				string tray_code = lb_tray_code.Text;
				clear_All();
				// Any code shorter than seven characters is rejected before any other check.
				if(code.Length < 7)
				{
					MessageBox.Show("未扫描条码或条码异常");
					txt_scan.Text = "";
				}else
				{
                    // A ten-character code that starts with neither T nor Z is a shelf code, so
                    // "A012345678" goes to upload while "T012345678" goes to the identifier-length
                    // check.
                    if (!code.StartsWith("T") && !code.StartsWith("Z") && code.Length == 10)
                    {
                        shelf_no = code;
                        this.txt_scan.Text = "";
                        // Cancel returns without clearing; OK requires a tray shown from an
                        // earlier scan and a chosen area before any service call.
                        if (System.Windows.Forms.MessageBox.Show("确认需要上传吗？", "注意", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK )
                        {
                            if (tray_code == "")
                            {
                                MessageBox.Show("请扫描托盘码!");
                                return;
                            }
                            if (factoryNames.Text == "")
                            {
                                MessageBox.Show("请选择厂区号!");
                                return;
                            }
                            interPort.interService service = null;

                            try
                            {
                                service = new PDA_Bind.interPort.interService();
                                // The service URL comes from a shared pool of available addresses.
                                service.Url = Public_Fuc.GetAvailibleServiceURL();

                                string areaCode = XLFunctions.QueryLoginAreaCode(factoryNames.Text);

                                try
                                {
                                    string message = service.upLoadDate(tray_code, shelf_no, areaCode);            // 上传系统
                                    System.Windows.Forms.MessageBox.Show(message);
                                }
                                catch (System.Exception error)
                                {
                                    // One retry: the failing URL is dropped from the pool and the
                                    // upload is resent to the next available one.
                                    System.Windows.Forms.MessageBox.Show(service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                                    PDA_Bind.Public_Fuc.LogInfo(service.Url + "服务无法连接：" + error.Message);
                                    PDA_Bind.Public_Fuc.RemoveURLFromAvailibleUrl(service.Url);
                                    service.Url = PDA_Bind.Public_Fuc.GetAvailibleServiceURL();
                                    string message = service.upLoadDate(tray_code, shelf_no, areaCode);
                                    System.Windows.Forms.MessageBox.Show(message);
                                }
                            }
                            catch (System.Exception error)
                            {
                                // A failure in the retry or in the area lookup lands here and
                                // drops the current URL as well, so one scan can remove two
                                // addresses from the pool.
                                System.Windows.Forms.MessageBox.Show(service.Url + "服务无法连接，联系相关人员");
                                PDA_Bind.Public_Fuc.LogInfo(service.Url + "服务都无法使用：" + error.Message);
                                PDA_Bind.Public_Fuc.RemoveURLFromAvailibleUrl(service.Url);
                            }
                            // After an upload attempt the shelf code is not returned early; it
                            // continues into the digit check and prefix classification below.
                            clear_All();
                            shelf_no = "";
                        }
                        else return;
                    }
                    else         
                    {
                        if (!XLFunctions.SatisfyIdentifierLength(code))
                        {
                            MessageBox.Show("条码格式不正确");
                            txt_scan.Text = "";
                            return;
                        }
                    }
					if(!Public_Fuc.ISNumDigit(code))
					{
						MessageBox.Show("条码包含非法字符");
						txt_scan.Text = "";
					}else
					{
						// Prefixes are tested tray, then box, then material, so a first character
						// found in more than one set is treated as the earlier kind.
						if(tray_f.IndexOf(code.Substring(0,1))>-1)
						{
							type=3;
							allCollectionBean collect_all = getAllCollection(code,type);

							if(query(collect_all))
							{
								// Non-mixed trays show material info; mixed trays show the mixed
								// label instead. The box label is blanked because a tray holds
								// several boxes.
								if(!is_mix)
								{
									// query has refilled the hidden label after clear_All emptied
									// it, so the material code is read again here.
									material_code = lb_material_code.Text;
									show_material_info(material_code,collect_all);								
								}
								else
								{
									lb_mix.Text = "混托";
									set_total_num(collect_all);
								}
								lb_box_code.Text = "";
							}
							else
							{
								clear_All();
							}
						}
						else if(box_f.IndexOf(code.Substring(0,1))>-1)
						{
							type=2;
							allCollectionBean collect_all = getAllCollection(code,type);
							if(query(collect_all))	
							{
								material_code = lb_material_code.Text;
								show_material_info(material_code,collect_all);
								lb_box_code.Text = code;
							}
							else
							{
								clear_All();
							}
						}
						else if(material_f.IndexOf(code.Substring(0,1))>-1)
						{
							type=1;
							allCollectionBean collect_all = getAllCollection(code,type);
							if(query(collect_all))
							{
								material_code = lb_material_code.Text;
								show_material_info(material_code,collect_all);
							}
							else
							{
								clear_All();
							}
						}else
						{
							clear_All();
						}
					}
					txt_scan.Text = "";
				}
			}
		}

		/// <summary>
		/// Returns null after showing a message when the selected area has no code or the lookup
		/// throws; the caller passes that null straight to query.
		/// </summary>
		allCollectionBean getAllCollection(string code,int type)
		{
			try
			{
				string area_code = XLFunctions.QueryLoginAreaCode(factoryNames.Text);
				if(area_code == "")
				{
					MessageBox.Show("未能找到厂区码");
					return null;
				}
				return new Public_Fuc().GetAllCollection(code,type,area_code);
			}
			catch (Exception)
			{
				MessageBox.Show("网络连接超时或者失败");
				return null;
			}
		}


		/// <summary>
		/// Returns false with a message when all three lists are null; empty but non-null lists
		/// count as found. A null argument throws on the first member access and is reported as a
		/// network failure.
		/// </summary>
		bool query(allCollectionBean all)
		{
			try{
				materialBoxCollectBean[] mbcs = all.list_mbc;
				materialTrayCollectBean[] mtcs = all.list_mtc;
				boxTrayCollectBean[] btcs = all.list_btc;
            if (mbcs != null || btcs != null || mtcs != null)
				{
					int total_num = 0;
					int box_num= 0;
					if(mbcs!=null)
					{
						foreach(materialBoxCollectBean b in mbcs)
						{
							// Material-box rows are listed and counted for material and box scans
							// only; for every kind they fill the box and material labels when
							// those are still empty.
							if(type!=3)
							{
								System.Windows.Forms.ListViewItem tmp = new System.Windows.Forms.ListViewItem();
								tmp.Text = b.code;
								tmp.SubItems.Add(b.num.ToString());
								lv_tray_detail.Items.Add(tmp);
								total_num++;
							}
							if(lb_box_code.Text == "")
							{
								lb_box_code.Text = b.box_code;
							}
							if(lb_material_code.Text == "")
							{
								lb_material_code.Text = b.code;
							}
						}
					}

					if(mtcs!=null)
					{
						foreach(materialTrayCollectBean t in mtcs)
						{

							System.Windows.Forms.ListViewItem tmp = new System.Windows.Forms.ListViewItem();
							tmp.Text = t.code;
							tmp.SubItems.Add(t.num.ToString());
							lv_tray_detail.Items.Add(tmp);
							total_num++;
							// Each entry overwrites is_mix, so the last tray entry read decides
							// mixed or not.
							if(t.is_mix == 1)
							{
								this.is_mix = true;								
							}
							else
							{
								this.is_mix = false;
							}
							if(lb_tray_code.Text == "")
							{
								lb_tray_code.Text = t.tray_code;
							}

							if(lb_material_code.Text == "")
							{
								lb_material_code.Text = t.code;
							}						
						}
					}

					if(btcs != null)
					{					
						foreach(boxTrayCollectBean n in btcs)
						{
							// Box-tray rows are listed only for tray scans, but every one is
							// counted as a box and overwrites is_mix.
							if(type ==3)
							{
								System.Windows.Forms.ListViewItem tmp = new System.Windows.Forms.ListViewItem();
								tmp.Text = n.box_code;
								tmp.SubItems.Add(n.num.ToString());
								lv_tray_detail.Items.Add(tmp);								
							}
							box_num++;

							if(n.is_mix == 1)
							{
								this.is_mix = true;								
							}else
							{
								this.is_mix = false;
							}

							if(lb_tray_code.Text == "")
							{
								lb_tray_code.Text = n.tray_code;
							}
						}
					}
					// Only a tray scan fills in the box count; material and box scans show the
					// item count with the box slot blank.
					if(type == 1)
					{
						lb_num_total.Text = total_num.ToString() + " 物数/   箱数";
					}else if(type == 2)
					{
						lb_num_total.Text = total_num.ToString() + " 物数/   箱数";
					}else if(type == 3)
					{
						lb_num_total.Text =  total_num.ToString() + " 物数/" + box_num + " 箱数";						
					}					

				}
				else
				{
					MessageBox.Show("无此条码的绑定关系");
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				MessageBox.Show("网络连接超时或者失败");
				return false;
			}
		}

		private void Form_Query_Load(object sender, System.EventArgs e)
		{
			this.clear_All();
			this.txt_scan.Focus();
            foreach (XLFunctions.struct_officeInfo infoMsg in XLFunctions.OfficeInfoList)
            {
                // Two fixed short names are left out of the area list.
                if (infoMsg.shortName == "1" || infoMsg.shortName == "九牧集团")
                    continue;
                factoryNames.Items.Add(infoMsg.shortName);
            }
            // With no login area, the first item is selected. A login short area that is not in
            // the list, or an empty list, selects nothing, and the user picks the area.
            if (XLFunctions.LoginAreaCode == null || XLFunctions.LoginAreaCode == "")
            {
                factoryNames.SelectedIndex = factoryNames.Items.Count > 0 ? 0 : -1;
            }
            else
            {
                int index = factoryNames.Items.IndexOf(XLFunctions.LoginShortArea);
                factoryNames.SelectedIndex = index;
            }
		}
		/// <summary>
		/// Resets is_mix together with the labels, so a later non-tray scan never inherits a mixed
		/// flag.
		/// </summary>
		void clear_All()
		{
            this.is_mix = false;
			lb_box_code.Text = "";
            material_name.Text = "";
			lb_material_code.Text = "";
			lb_material_sap.Text = "";
			lb_tray_code.Text = "";
			lb_mix.Text = "";
			txt_scan.Text = "";
			lv_tray_detail.Items.Clear();
			set_total_num(null);
			txt_scan.Focus();
			before_material= "";
		}

		/// <summary>
		/// Looks up the material by code; when nothing comes back, no labels are changed and false
		/// is returned.
		/// </summary>
		bool show_material_info(string code,allCollectionBean all)
		{
			materialInfoBean mif = new Public_Fuc().GetMaterialInfo(code);
			if(mif!=null)
			{
				lb_material_sap.Text = mif.material_sap_code;
                material_name.Text = mif.material_sap_name;
                set_total_num(all);
				return true;
			}
			return false;
		}

		void set_total_num(allCollectionBean all)
		{
			// A null collection resets the total label to its empty template.
			if(all == null)
			{
				lb_num_total.Text = "   物数/   箱数";
			}
			else{
				materialBoxCollectBean[]mbcs = all.list_mbc;
				materialTrayCollectBean[]mtcs= all.list_mtc;
				boxTrayCollectBean[] btcs = all.list_btc;
				string show_box_code = lb_box_code.Text.Trim();
				string show_tray_code = lb_tray_code.Text.Trim();
				int total_num = 0;
				int box_num =0;
				if(mbcs!=null && mbcs.Length >0)
				{
					// One material-box entry takes its own quantity, with zero counted as one;
					// several entries count those whose box code matches the shown box, so three
					// entries with two on the shown box give two.
					if(mbcs.Length == 1)
					{
						box_num = mbcs[0].num;
						if(box_num == 0)
							box_num = 1;
					}else
					{
                        foreach(materialBoxCollectBean tmp in mbcs)
                        {
                        	if(tmp.box_code.Trim() == show_box_code)
                        	{
                        		box_num++;
                        	}
                        }
                    }
				}

				if(mtcs!=null && mtcs.Length>0)
				{
                    total_num = mtcs.Length;
				}

				// A non-empty box-tray list overrides the tray entry count, so the box list length
				// wins when both are present.
				if(btcs!=null && btcs.Length>0)
				{
                    total_num = btcs.Length;
				}
            }
		}

		private void Form_Query_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F9 closes the form even while the scan box has focus, because KeyPreview is on.
			if(e.KeyCode ==System.Windows.Forms.Keys.F9)
			{
				this.Close();
			}
		}

		/// <summary>
		/// Scan focus is restored whenever the form is activated again, such as after a message box
		/// closes.
		/// </summary>
		private void Form_Query_Activated(object sender, System.EventArgs e)
		{
			this.txt_scan.Focus();
		}
    }
}
