/*
 * Scans serial-number material codes into a box on a handheld form, using a two-step state held in
 * order: at 0 only a box code is accepted, and at 1 material codes are accepted. A box scan calls
 * show_query_box, which reloads the bindings the server already holds for that box into the list
 * and three ArrayLists. Each accepted material scan adds a row and a binding. When the row count
 * reaches box_num, or the user ends the box with F4, the bindings are uploaded, set_is_ok marks
 * the box done, and clear_All resets the form. Closing is cancelled while the list still has rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Web.Services.Protocols;

namespace PDA_Bind
{
	public class Form_Main_Material_Box_Serial : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lb_box_code;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lb_material_sap_name;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lb_material_sap;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lb_material_code;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bt_end_box;
		private System.Windows.Forms.Button bt_exit;
		private System.Windows.Forms.ListView lv_box_detail;
		private System.Windows.Forms.Label lb_material_num_total;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txt_scan;

		public Form_Main_Material_Box_Serial()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.lb_box_code = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lb_material_sap_name = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lb_material_sap = new System.Windows.Forms.Label();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.lb_material_code = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.bt_end_box = new System.Windows.Forms.Button();
			this.bt_exit = new System.Windows.Forms.Button();
			this.lv_box_detail = new System.Windows.Forms.ListView();
			this.lb_material_num_total = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txt_scan = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lb_box_code
			// 
			this.lb_box_code.Location = new System.Drawing.Point(41, 81);
			this.lb_box_code.Name = "lb_box_code";
			this.lb_box_code.Size = new System.Drawing.Size(107, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 82);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 20);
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
			// columnHeader1
			// 
			this.columnHeader1.Text = "物料条码";
			this.columnHeader1.Width = 231;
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
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 20);
			this.label1.Text = "物料条码:";
			// 
			// bt_end_box
			// 
			this.bt_end_box.Location = new System.Drawing.Point(4, 297);
			this.bt_end_box.Name = "bt_end_box";
			this.bt_end_box.Size = new System.Drawing.Size(72, 18);
			this.bt_end_box.TabIndex = 27;
			this.bt_end_box.Text = "F4.箱结束";
			this.bt_end_box.Click += new System.EventHandler(this.bt_end_box_Click);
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
			// lv_box_detail
			// 
			this.lv_box_detail.Columns.Add(this.columnHeader1);
			this.lv_box_detail.FullRowSelect = true;
			this.lv_box_detail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lv_box_detail.Location = new System.Drawing.Point(3, 104);
			this.lv_box_detail.Name = "lv_box_detail";
			this.lv_box_detail.Size = new System.Drawing.Size(234, 184);
			this.lv_box_detail.TabIndex = 21;
			this.lv_box_detail.View = System.Windows.Forms.View.Details;
			// 
			// lb_material_num_total
			// 
			this.lb_material_num_total.Location = new System.Drawing.Point(186, 81);
			this.lb_material_num_total.Name = "lb_material_num_total";
			this.lb_material_num_total.Size = new System.Drawing.Size(25, 20);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(154, 82);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(36, 20);
			this.label8.Text = "合计:";
			// 
			// txt_scan
			// 
			this.txt_scan.Location = new System.Drawing.Point(162, 3);
			this.txt_scan.Name = "txt_scan";
			this.txt_scan.Size = new System.Drawing.Size(78, 21);
			this.txt_scan.TabIndex = 29;
			this.txt_scan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_scan_KeyPress);
			// 
			// Form_Main_Material_Box_Serial
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.txt_scan);
			this.Controls.Add(this.lb_material_num_total);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lb_box_code);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lb_material_sap_name);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lb_material_sap);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lb_material_code);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bt_end_box);
			this.Controls.Add(this.bt_exit);
			this.Controls.Add(this.lv_box_detail);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Form_Main_Material_Box_Serial";
			this.Text = "物箱绑定-序列号";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Form_Main_Material_Box_Serial_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Material_Box_Serial_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_Main_Material_Box_Serial_KeyUp);
			this.Activated += new System.EventHandler(this.Form_Main_Material_Box_Serial_Activated);
			this.ResumeLayout(false);
		}
		#endregion

		//创建扫码参数
		public int order = 0;//1.扫箱码 2.扫料码
		/// <summary>
		/// Capacity taken from material_box_count in show_material_info; box_is_full compares the
		/// list row count against it.
		/// </summary>
		public int box_num = 0;   //箱容量
		public string m_box_code = "";//箱条码		
		public string m_material_code = "";//物料条码
		public string m_material_code_sap = "";//物料编码
		/// <summary>
		/// Per-code quantity from the material info, copied into each new material-box binding.
		/// </summary>
		public int num = 0;//物料元数量
		/// <summary>
		/// SAP code of the material already in the box; while it is set, a scan of a different SAP
		/// code is rejected if the box already has rows and bindings.
		/// </summary>
		public string before_material = "";//上一次扫描的物料

		/// <summary>
		/// Each prefix string is tested with IndexOf against a scan's first character, so any
		/// joined flag character matches.
		/// </summary>
		public string box_f =String.Join("", XLFunctions.box_flag);//箱前缀标识
		public string material_f = String.Join("", XLFunctions.material_flag_auto);     //料前缀标识
		public string tray_f = String.Join("", XLFunctions.tray_flag);//托盘前缀标识
		
		///详情信息
		public ArrayList material_box_array=new ArrayList();
		/// <summary>
		/// Only show_query_box fills box_tray_array and material_tray_array, and they are sent back
		/// when a scan fills the box.
		/// </summary>
		public ArrayList box_tray_array = new ArrayList();
		public ArrayList material_tray_array = new ArrayList();

		//标记需要做有效性检查的箱body
        public string material_verify = String.Join("", XLFunctions.material_verify_flag);     //需要校验二搬的料包前缀标识

		///扫描条码的集合
		public XLFunctions.struct_box_tray box_tray_bind;
		/// <summary>
		/// Scratch binding values that are filled field by field and then handed to the Public_Fuc
		/// Add helpers.
		/// </summary>
		public XLFunctions.struct_material_box material_box_bind;
		public XLFunctions.struct_material_tray material_tray_bind;

		//动态加入的listviewitem
		public ListViewItem lvi = new ListViewItem();

		///当前箱所装条码类型，””则新扫描的可以是任意类型的条码
		private string currentCodeType = "";
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Returns 0 when any exception occurs, 4 when the server already holds exactly box_num
		/// material codes for this box, and 5 otherwise. For example, a capacity of 20 with 20
		/// stored codes gives 4; finding no bindings at all also gives 5.
		/// </summary>
		private int show_query_box(String code)
		{
			try
			{
				interPort.allCollectionBean allCollectBean = new Public_Fuc().GetAllCollection(code, 2, XLFunctions.LoginAreaCode);
				interPort.materialBoxCollectBean[] materialBoxCollectList = allCollectBean.list_mbc;
				interPort.materialTrayCollectBean[] materialTrayCollectList = allCollectBean.list_mtc;
				interPort.boxTrayCollectBean[] boxTrayCollectList = allCollectBean.list_btc;
				
				if (boxTrayCollectList != null || materialBoxCollectList != null || materialTrayCollectList != null)
				{
					if (boxTrayCollectList != null)
					{
						foreach (interPort.boxTrayCollectBean btc in boxTrayCollectList)
						{
							box_tray_bind.boxcode = btc.box_code;
							box_tray_bind.traycode = btc.tray_code;
							box_tray_bind.material_sap = btc.material_code;
							box_tray_bind.num = btc.num;
							box_tray_bind.is_mix = btc.is_mix;
							Public_Fuc.AddBoxToTrayArray(box_tray_array, box_tray_bind);
						}
					}

					if (materialBoxCollectList != null)
					{
						// Loading the first stored code's material info sets box_num before the
						// full-box check below, and sets the labels, num and m_material_code_sap.
						show_material_info(materialBoxCollectList[0].code);
						foreach (interPort.materialBoxCollectBean mbc in materialBoxCollectList)
						{
							lvi = new ListViewItem();
							lvi.Text = mbc.code;
							lv_box_detail.Items.Add(lvi);
							material_box_bind.boxcode = mbc.box_code;
							material_box_bind.material = mbc.code;
							material_box_bind.material_sap = mbc.material_code;
							material_box_bind.num = mbc.num;
							Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);							
						}
						// New scans must match the SAP code of the first stored material.
						before_material = materialBoxCollectList[0].material_code;
					}
					
					if (materialTrayCollectList != null)
					{
						foreach (interPort.materialTrayCollectBean mtc in materialTrayCollectList)
						{
							material_tray_bind.material = mtc.code;
							material_tray_bind.traycode = mtc.tray_code;
							material_tray_bind.material_sap = mtc.material_code;
							material_tray_bind.num = mtc.num;
							material_tray_bind.is_mix = mtc.is_mix;
							Public_Fuc.AddMaterialToTrayArray(material_tray_array, material_tray_bind);
						}
					}

					// A full box keeps its flag; only a box with room is marked open (0) below.
					if (materialBoxCollectList != null && materialBoxCollectList.Length == box_num)
					{
						return 4;
					}
					// Flag 0 marks the box as open; after a successful upload the same call is
					// made with 1.
					new Public_Fuc().set_is_ok(code, 2,0);
					return 5;
				}
				return 5;
			}

			catch (System.Exception)
			{
				MessageBox.Show("网络连接超时或者失败");
				return 0;
			}
		}

		/// <summary>
		/// At order 0 the first character must be a box prefix. At order 1 it must be in
		/// material_flag_all and also in material_f, each failing check showing its own message.
		/// Any other order value is rejected.
		/// </summary>
		private Boolean MessageInfoStep(int order, String id)
		{
			if (order == 0)
			{
				if (box_f.IndexOf(id)==-1)
				{
					MessageBox.Show("请扫箱码");
					return false;
				}
				else
				{
					return true;
				}
			}
			else if (order == 1)
			{
                String material_f_all = String.Join("", XLFunctions.material_flag_all);
				if (material_f_all.IndexOf(id)==-1)
				{
					MessageBox.Show("请扫物料码");
					return false;
				}
				else
				{
                    if (material_f.IndexOf(id) == -1)
					{
						MessageBox.Show("请扫序列号类型物料条码");
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Works only on Enter. The checks run in this order: length, identifier format,
		/// characters, step. Then the box branch and the material branch run, each selected by the
		/// first character and gated by order.
		/// </summary>
		private void txt_scan_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				string txtCode = txt_scan.Text.Trim();
				string boxcode = lb_box_code.Text;


				// Codes shorter than 7 are dropped without a message; the type check below reads
				// characters 1 to 6 and needs this length.
				if (txtCode.Length < 7)
				{
					txt_scan.Text = "";
					return;
				}


				if (!XLFunctions.SatisfyIdentifierLength(txtCode))
				{
					MessageBox.Show("条码格式不正确");
					txt_scan.Text = "";//清空当前窗口显示的数据
					return;//不再处理该条数据
				}


				if (!Public_Fuc.ISNumDigit(txtCode))
				{
					MessageBox.Show("条码含有非法字符");
					txt_scan.Text = "";//清空当前窗口显示的数据
					return;//不再处理该条数据
				}

				//判断信息是否符合步骤要求
				if (!MessageInfoStep(order, txtCode.Substring(0, 1)))
				{
					txt_scan.Text = "";
					return;
				}



				///箱条码
				if (box_f.IndexOf(txtCode.Substring(0, 1)) > -1)
				{
					if (order == 0)
					{
						// An exception inside show_query_box shows its own message, so a network
						// failure here shows two messages.
						int resval = show_query_box(txtCode);
						if (resval == 0)
						{
							MessageBox.Show("网络连接超时/失败");
							txt_scan.Text = "";
							txt_scan.Focus();
							clear_All();
							return;
						}

						if (resval == 4)
						{
							MessageBox.Show("此箱已满，请扫另一箱");
							txt_scan.Text = "";
							txt_scan.Focus();
							clear_All();//清空窗体
							return;
						}

						///处理箱中类型
						currentCodeType = Public_Fuc.QueryBoxCodeType(txtCode.Trim(), XLFunctions.LoginAreaCode);

						if (currentCodeType == "-2")
						{
							MessageBox.Show("网络连接超时/失败");
							txt_scan.Text = "";
							currentCodeType = "";
							clear_All();
							return;
						}
						if (currentCodeType == "-1")
						{
							MessageBox.Show("服务处理异常，联系开发人员");
							txt_scan.Text = "";
							currentCodeType = "";
							clear_All();
							return;
						}
						if (currentCodeType == "0")
						{
							currentCodeType = "";
						}
						// order moves to 1 only after every box check has passed.
						m_box_code = txtCode;
						lb_box_code.Text = txtCode;
						order = 1;
					}
				}

				//物料码
				if (material_f.IndexOf(txtCode.Substring(0, 1)) > -1)
				{
					if (order == 1)
					{
						if (currentCodeType != "")
						{
							// For a box type "123456", only codes whose characters 1 to 6 are
							// "123456" pass, such as "X123456…".
							if (txtCode.Substring(1, 6) != currentCodeType)
							{
								MessageBox.Show("该箱中不允许装该类型的物料");
								txt_scan.Text = "";
								return;
							}
						}
						

						//是否为需要做二搬有效性检查的料码
						if(material_verify.IndexOf(txtCode.Substring(0,1))>-1)
						{
							// -2, -1 and 1 reject the scan; any other result lets it continue.
							int exist_two_day = Public_Fuc.QueryMaterialCodeExist2Day(txtCode.Trim());
							if(exist_two_day == -2)
							{
								MessageBox.Show("请求校验超时,检查网络连接是否正常");
								txt_scan.Text = "";
								return;
							}
							else if(exist_two_day == -1)
							{
								MessageBox.Show("校验异常，联系开发人员");
								txt_scan.Text = "";
								return;
							}								
							else if(exist_two_day == 1)
							{
								MessageBox.Show("该物料条码已被扫描，请扫另外的物料条码");
								txt_scan.Text = "";
								return;
							}
						}
							
							
						// This reloads box_num, num and the SAP code from this code before the
						// capacity check runs.
						if (!show_material_info(txtCode))
						{
							MessageBox.Show("此条码无料号");
							txt_scan.Text = "";
							return;
						}


						// Checked before adding, so a box already at capacity takes no more codes.
						// With box_num 0 and an empty list this also reports full.
						if (box_is_full())
						{
							MessageBox.Show("此箱已满,请手动结束此箱");
							txt_scan.Text = "";
							return;
						}

						// Rejects a code that already appears in the list.
						if (Public_Fuc.lv_is_exist(lv_box_detail, txtCode))
						{
							MessageBox.Show("此编码已扫描");
							txt_scan.Text = "";
							return;						
						}
						if (before_material != "")
						{
							if (before_material != m_material_code_sap)
							{
								if (lv_box_detail.Items.Count > 0)
								{
									if(material_box_array.Count>0)
									{
										MessageBox.Show("同箱中不能放置不同物料");
										txt_scan.Text = "";
										return;
									}				
								}
							}
						}

						before_material = m_material_code_sap;
						lvi = new ListViewItem(txtCode);
						// The newest code goes on top and its row is highlighted.
						lv_box_detail.Items.Insert(0,lvi);
						Public_Fuc.SetFirstRowBgColor2ListView( lv_box_detail, Color.Yellow);

						material_box_bind.material = txtCode;
						// boxcode was read from lb_box_code when the handler started.
						material_box_bind.boxcode = boxcode;
						material_box_bind.num = num;
						material_box_bind.material_sap = m_material_code_sap;
						///加入物料物箱对照集合
						Public_Fuc.AddMaterialToBoxArray(material_box_array, material_box_bind);

						if (box_is_full())
						{
							// The three uploads run in order, and short-circuiting stops at the
							// first failure. On a failure the rows stay in the list and order
							// remains 1.
							if (!upload_material_box() || !upload_box_tray() || !upload_material_tray())
							{ 
								txt_scan.Focus();
								return;				
							}							
							new Public_Fuc().set_is_ok(m_box_code, 2,1);
							///清空当前显示的托盘箱料集合
							clear_All();
							currentCodeType = "";
							order = 0;
						}
					}
					
				}
				// Every scan that gets this far clears the input and refreshes the count label.
				txt_scan.Text = "";
				set_total_num();

			}

		}

		//退出
		private void bt_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		//结束/装满一箱
		private void bt_end_box_Click(object sender, System.EventArgs e)
		{
			bt_end_box_button();
		}
		
		/// <summary>
		/// Needs a scanned box and at least one row. It uploads only the material-box bindings; on
		/// success it marks the box complete and returns to order 0.
		/// </summary>
		private void bt_end_box_button()
		{
			if(m_box_code=="")
			{
				MessageBox.Show("未扫描到箱码");
			}
			else
			{
				if(lv_box_detail.Items.Count==0)
				{
					MessageBox.Show("箱中无物料");
				}
				else
				{
					if(!upload_material_box())
					{
						txt_scan.Focus();
						return;
					}

					// This runs only after the upload succeeds, so a failed upload leaves the box
					// unflagged.
					new Public_Fuc().set_is_ok(m_box_code, 2, 1);
					///清空当前显示的托盘箱料集合
					order = 0;
					lv_box_detail.Items.Clear();
					lb_box_code.Text = "";
					box_num = 0;
					txt_scan.Text = "";
					currentCodeType = "";
					set_total_num();
					clear_All();
				}				
			}
			txt_scan.Focus();
		}
		
		//装入窗体时加载控件
		private void Form_Main_Material_Box_Serial_Load(object sender, System.EventArgs e)
		{
			// The scratch bindings are created before any scan can use them.
			material_box_bind = new XLFunctions.struct_material_box();
			material_tray_bind = new XLFunctions.struct_material_tray();
			box_tray_bind = new XLFunctions.struct_box_tray();

			clear_All();
			txt_scan.Focus();
		}

		/// <summary>
		/// 根据物料编码 查询信息
		/// </summary>
		private bool show_material_info(string code)
		{
			// A null result returns false and leaves every field and label unchanged.
			interPort.materialInfoBean mi = new Public_Fuc().GetMaterialInfo(code);
			if (mi != null)
			{
				lb_material_code.Text = code;
				lb_material_sap.Text = mi.material_sap_code;
				lb_material_sap_name.Text = mi.material_sap_name;
				num = mi.material_num;
				box_num = mi.material_box_count;
				m_material_code_sap = mi.material_sap_code;
				return true;
			}
			return false;
		}

		private void set_total_num()
		{
			// Three rows with a capacity of 20 show "3/20".
			lb_material_num_total.Text = lv_box_detail.Items.Count.ToString() + "/" + box_num.ToString();
		}
		//上传
		private bool upload_material_box()
		{
			// Copies each stored binding into a service bean. An empty list returns true without
			// any network call.
			interPort.materialBoxCollectBean[] mbcs = new interPort.materialBoxCollectBean[material_box_array.Count];
			for (int i = 0; i < material_box_array.Count; i++)
			{
				interPort.materialBoxCollectBean mbc = new interPort.materialBoxCollectBean();
				mbc.code = ((XLFunctions.struct_material_box)material_box_array[i]).material;
				mbc.box_code = ((XLFunctions.struct_material_box)material_box_array[i]).boxcode;
				mbc.material_code = ((XLFunctions.struct_material_box)material_box_array[i]).material_sap;
				mbc.num = ((XLFunctions.struct_material_box)material_box_array[i]).num;
				mbcs[i] = mbc;
			}
			if (mbcs == null || mbcs.Length == 0)
			{
				return true;
			}
			else
			{	
				try
				{
					// Material uploads add "^inner" to the login name; the box-tray upload sends
					// it plain.
					if (Public_Fuc.UploadMaterialBoxCollection(mbcs, XLFunctions.LoginAreaCode, XLFunctions.LoginName+"^inner"))
					{
						MessageBox.Show("上传成功");
						// Bindings are cleared only after a confirmed upload, so a failed call
						// keeps them for the next attempt.
						material_box_array.Clear();
						return true;
					}
					MessageBox.Show("上传失败");
					return false;
				}
				catch (System.Exception)
				{
					MessageBox.Show("网络连接超时或者失败");
					return false;
				}	
			}
		}
		//整箱未满情况下，上传物箱托关系
		private bool upload_box_tray()
		{

			interPort.boxTrayCollectBean[] btcs = new interPort.boxTrayCollectBean[box_tray_array.Count];
			for (int i = 0; i < box_tray_array.Count; i++)
		{
				interPort.boxTrayCollectBean btc = new interPort.boxTrayCollectBean();
				btc.box_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).boxcode;
				btc.tray_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).traycode;
				btc.material_code = ((XLFunctions.struct_box_tray)box_tray_array[i]).material_sap;
				btc.num = ((XLFunctions.struct_box_tray)box_tray_array[i]).num;
				btc.is_mix = ((XLFunctions.struct_box_tray)box_tray_array[i]).is_mix;
				btcs[i] = btc;
			}
			if (btcs == null || btcs.Length == 0)
			{
				return true;
			}
			else
			{	
				try
				{
					if (Public_Fuc.UploadBoxTrayCollection(btcs, XLFunctions.LoginAreaCode, XLFunctions.LoginName))
					{
						MessageBox.Show("上传成功");
						box_tray_array.Clear();
						return true;
					}
					MessageBox.Show("上传失败");
					return false;
				}
				catch (System.Exception)
				{
					MessageBox.Show("网络连接超时或者失败");
					return false;
				}	
			}			
		}
		//未整箱情况下，上传物料物托关系
		private bool upload_material_tray()
		{
			interPort.materialTrayCollectBean[] mtcs = new interPort.materialTrayCollectBean[material_tray_array.Count];
			for (int i = 0; i < material_tray_array.Count; i++)
			{
				interPort.materialTrayCollectBean mtc = new interPort.materialTrayCollectBean();
				mtc.code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material;
				mtc.tray_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).traycode;
				mtc.material_code = ((XLFunctions.struct_material_tray)material_tray_array[i]).material_sap;
				mtc.num = ((XLFunctions.struct_material_tray)material_tray_array[i]).num;
				mtc.is_mix = ((XLFunctions.struct_material_tray)material_tray_array[i]).is_mix;
				mtcs[i] = mtc;
			}
			if (mtcs == null || mtcs.Length == 0)
			{
				// This method also clears the scan box on both the empty path and the answered
				// paths.
				txt_scan.Text = "";
				return true;
			}
			else
			{	
				try
				{
					if (Public_Fuc.UploadMaterialTrayCollection(mtcs, XLFunctions.LoginAreaCode, XLFunctions.LoginName+"^inner"))
					{
						MessageBox.Show("上传成功");
						material_tray_array.Clear();
						txt_scan.Text = "";
						return true;
					}
					MessageBox.Show("上传失败");
					txt_scan.Text = "";
					return false;
				}
				catch (System.Exception)
				{
					MessageBox.Show("网络连接超时或者失败");
					return false;
				}	
			}
		}
		//清空窗体
		private void clear_All()
		{
			// Resets the lists, labels and material fields but not order or currentCodeType, which
			// each caller sets itself.
			material_tray_array.Clear();
			material_box_array.Clear();
			box_tray_array.Clear();
			box_num = 0;
			lb_box_code.Text = "";
			lb_material_code.Text = "";
			lb_material_num_total.Text = "0/0";
			lb_material_sap.Text = "";
			lb_material_sap_name.Text = "";
			m_box_code = "";
			m_material_code = "";
			m_material_code_sap = "";
			num = 0;
			txt_scan.Text = "";
			lv_box_detail.Items.Clear();
			set_total_num();
			txt_scan.Focus();
			before_material = "";
		}
		//判断是否可以结束当前箱
		private bool box_is_full()
		{
			// This is an exact equality test, so a count that has gone past box_num does not count
			// as full.
			if (lv_box_detail.Items.Count == box_num)
			{
				return true;
			}
			else
			{	
				return false;
			}
		}

		private void Form_Main_Material_Box_Serial_Activated(object sender, EventArgs e)
		{
			txt_scan.Focus();
		}

		/// <summary>
		/// The form has KeyPreview set, so these keys reach it even while txt_scan has focus. F9
		/// closes the form and F4 ends the box.
		/// </summary>
		private void Form_Main_Material_Box_Serial_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F9)
			{
				this.Close();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.F4)
			{
				bt_end_box_button();
			}

		}

		private void Form_Main_Material_Box_Serial_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing by F9 or by the button is blocked until the list is empty, which happens
			// only through an upload or a reset.
			if(lv_box_detail.Items.Count!=0)
			{
				MessageBox.Show("当前箱中有数据未上传，请先手工结束当前箱操作");
				e.Cancel = true;
			}
		}
	}
}
