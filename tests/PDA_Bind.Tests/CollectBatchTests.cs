using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PDA_Bind.interPort;
using Xunit;

namespace PDA_Bind.Tests
{
    /// <summary>Menu 2 (manual collection): Form_Main_Material_Box_Tray_Batch, Form_Main_Box_Batch, Form_Main_Tray_Whole and Form_Main_Change_Num.</summary>
    public class CollectBatchTests
    {
        // batch material 200001: box_count 100, hu_count 2
        const string K1 = "K2000010000000000001", K2 = "K2000010000000000002", K3 = "K2000010000000000003";
        /// <summary>
        /// Tray codes are T plus nine digits and box codes are B plus twelve digits; a tray-like
        /// code of another length, such as the one in ScanBoxTakesTheFocusBackAfterAMessage, is
        /// refused with a format message.
        /// </summary>
        const string T1 = "T000000001", T2 = "T000000002";
        const string B1 = "B000000000001", B2 = "B000000000002";
        /// <summary>
        /// The tests expect nothing to answer at this address, so every upload through it fails
        /// with the three DeadUpload messages.
        /// </summary>
        const string Dead = "http://127.0.0.1:9/a";
        /// <summary>
        /// These are the three messages of one failed upload, in order: the first service fails and
        /// the client switches, then the second fails, then the upload is reported failed.
        /// </summary>
        static readonly string[] DeadUpload = { Dead + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理", Dead + "服务无法连接，联系相关人员处理", "上传失败" };

        /// <summary>The login menu, menu 2, then the job's key, with only that job's permission.</summary>
        static Driver Open(string permission, Keys job)
        {
            // This replaces the permission list, so only the chosen job is allowed.
            XLFunctions.permission = new[] { permission };
            // D2 picks menu 2 from the login menu, and the job key then picks the form.
            return new Driver().Key(Keys.D2).Key(job);
        }

        static Driver Quantity(Driver d, string num, Keys key)
        {
            // Which key uploads depends on the form: F3 in the tray forms, F4 in
            // Form_Main_Box_Batch.
            return d.Type("txt_material_num", num).Key(key);
        }

        /// <summary>Empties the tray list, so that a run that went wrong still closes the form
        /// (its Closing refuses while rows are unsent); what the run left is checked on the stand-in.</summary>
        static Driver Leave(Driver d)
        {
            // Only the form's list is cleared; rows already uploaded stay in the service, which is
            // where the assertions read them.
            return d.Do(f => Driver.Get<ListView>(f, "lv_tray_detail").Items.Clear());
        }

        static string Num(Form f)
        {
            return Driver.Get<TextBox>(f, "txt_material_num").Text;
        }

        static string Row(Form f, string list, int i)
        {
            ListViewItem item = Driver.Get<ListView>(f, list).Items[i];
            // The item text is the code and the second column is its quantity, giving for example
            // B1 + " 70".
            return item.Text + " " + item.SubItems[1].Text;
        }

        /// <summary>Packs two labels (30 + 40) into a box as Form_Main_Material_Box_Tray_Batch leaves it.</summary>
        static void PackBox(Service service, string box)
        {
            // This puts 30 + 40 = 70 in the box, so a later label there defaults to 100 - 70 = 30.
            Assert.True(service.Proxy.IGetMaterialBox(new[]
            {
                new materialBoxCollectBean { code = K1, box_code = box, material_code = "2000010001", num = 30 },
                new materialBoxCollectBean { code = K2, box_code = box, material_code = "2000010001", num = 40 },
            }, "2100", "admin"));
        }

        [Fact]
        public void MaterialBoxTrayBatchTrayEndsByItselfAtHuCountBoxes()
        {
            using (Service service = new Service())
            {
                List<string> seen = new List<string>();
                // K1's default quantity is box_count 100. The first F3 goes to the dead address;
                // after switching back, the second F3 uploads it. B2 then takes K2 at 60, and the
                // tray ends with its hu_count of 2 boxes without F4.
                Driver d = Open("物箱托绑定作业手工", Keys.D1).Scan(T1).Scan(B1).Scan(K1)
                    .Do(f => seen.Add(Num(f)))
                    .Do(f => Service.Use(Dead)).Key(Keys.F3).Do(f => Service.Use(service.Url)).Key(Keys.F3)
                    .Scan(B2).Scan(K2);
                Leave(Quantity(d, "60", Keys.F3)).Run(new Form_Menu());
                Assert.Equal(new[] { "100" }, seen);
                Assert.Equal(DeadUpload.Concat(new[] { "上传成功", "上传成功", "上传成功" }), d.Messages);
                allCollectionBean tray = service.Query(T1, 3);
                Assert.Equal(new[] { B1, B2 }, tray.list_btc.Select(r => r.box_code).OrderBy(c => c));
                Assert.Equal(new[] { 60, 100 }, tray.list_mbc.Select(r => r.num).OrderBy(n => n));
                Assert.Equal(1, service.Proxy.IQueryTrayMaterialFull(T1, "2100"));
            }
        }

        [Fact]
        public void MaterialBoxTrayBatchReopenedTrayCountsItsBoxesAndIsRefusedWhenFull()
        {
            using (Service service = new Service())
            {
                // F4 ends the tray after one box. Reopening T1 lets one more box in; after that
                // box the tray holds hu_count 2 boxes, and a third scan of T1 is refused.
                Driver d = Open("物箱托绑定作业手工", Keys.D1).Scan(T1).Scan(B1).Scan(K1).Key(Keys.F3).Key(Keys.F4)
                    .Scan(T1).Scan(B2).Scan(K2).Key(Keys.F3)
                    .Scan(T1);
                Leave(d).Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功", "上传成功", "上传成功", "此托已满，请扫其他托" }, d.Messages);
                Assert.Equal(2, service.Query(T1, 3).list_btc.Length);
            }
        }

        [Fact]
        public void ReopenedBoxCountsAllItsLabelsAndWrongQuantitiesAreRefused()
        {
            using (Service service = new Service())
            using (Relay relay = new Relay(service))
            {
                List<string> seen = new List<string>();
                string type = "IQueryFixedMaterialBoxCodeType";
                // With the box-type query failing at the relay, the scan of B1 gives the switch
                // message, the second failure and a timeout message, and the box is not opened;
                // the next scan succeeds.
                string[] typeFails = { relay.Url + "无法访问，联系相关人员处理，现将切换到另一个服务", relay.Url + "无法访问，联系相关人员处理", "网络连接超时/失败" };
                PackBox(service, B1);
                // B1 already holds 70, so its row reads 70 and K3 defaults to the remaining 30.
                Driver d = Open("物箱托绑定作业手工", Keys.D1).Scan(T1)
                    .Do(f => relay.Fail = type).Scan(B1).Do(f => relay.Fail = null).Scan(B1)
                    .Do(f => seen.Add(Row(f, "lv_tray_detail", 0)))
                    .Scan(K3).Do(f => seen.Add(Num(f)));
                // 31 is above the remaining 30, and 3x is not a number; neither is uploaded.
                Quantity(d, "31", Keys.F3);
                Quantity(d, "3x", Keys.F3);
                Quantity(d, "30", Keys.F3).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { B1 + " 70", "30" }, seen);
                Assert.Equal(typeFails.Concat(new[] { "所填数量大于基数", "数量错误", "上传成功", "上传成功" }), d.Messages);
                Assert.Equal(100, service.Query(B1, 2).list_mbc.Sum(r => r.num));

                // Form_Main_Box_Batch on a box packed by Form_Main_Material_Box_Tray_Batch
                PackBox(service, B2);
                // Form_Main_Box_Batch counts the same 70 on B2. The only quantity sent is 31,
                // which is refused, so B2 stays at 70.
                d = Open("装箱绑定作业手工", Keys.D2)
                    .Do(f => relay.Fail = type).Scan(B2).Do(f => relay.Fail = null).Scan(B2)
                    .Do(f => seen.Add(Row(f, "lv_box_detail", 0)))
                    .Scan(K1).Do(f => seen.Add(Num(f)));
                Quantity(d, "31", Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { B1 + " 70", "30", B2 + " 70", "30" }, seen);
                Assert.Equal(typeFails.Concat(new[] { "所填数量大于基数" }), d.Messages);
                Assert.Equal(70, service.Query(B2, 2).list_mbc.Sum(r => r.num));
            }
        }

        [Fact]
        public void ATrayWhoseBoxesHoldNoLabelsOpensInMaterialBoxTrayBatchAndTrayWhole()
        {
            using (Service service = new Service())
            {
                // box rows with no label rows, as unbinding a box's labels (menu 3 > 2) leaves them
                Assert.True(service.Proxy.IGetBoxTray(new[]
                {
                    new boxTrayCollectBean { box_code = B1, tray_code = T1, material_code = "2000010001", num = 1 },
                    new boxTrayCollectBean { box_code = B2, tray_code = T2, material_code = "2000010001", num = 1 },
                }, "2100", "admin"));
                // A new box on T1 brings the tray to hu_count 2 boxes.
                Driver d = Open("物箱托绑定作业手工", Keys.D1).Scan(T1).Scan("B000000000003").Scan(K1);
                Leave(Quantity(d, "100", Keys.F3)).Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功" }, d.Messages);
                Assert.Equal(2, service.Query(T1, 3).list_btc.Length);

                // T2 is opened here by the tray-whole form, which binds the label to the tray
                // directly.
                d = Open("物托绑定作业手工", Keys.D3).Scan(T2).Scan(K2);
                Quantity(d, "50", Keys.F3).Key(Keys.F4).Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功" }, d.Messages);
                Assert.Equal(50, service.Query(T2, 3).list_mtc.Single().num);
            }
        }

        [Fact]
        public void BoxBatchPacksALabelQuantityAndRefusesABoxFixedToAnotherMaterial()
        {
            using (Service service = new Service())
            {
                List<string> seen = new List<string>();
                // The label's default quantity is 100. The upload of 40 first fails at the dead
                // address and succeeds after the address is restored.
                Driver d = Open("装箱绑定作业手工", Keys.D2).Scan(B1).Scan(K1)
                    .Do(f => seen.Add(Num(f))).Do(f => Service.Use(Dead));
                Quantity(d, "40", Keys.F4).Do(f => Service.Use(service.Url)).Key(Keys.F4)
                    .Do(f => seen.Add(Row(f, "lv_box_detail", 0)))
                    .Scan("B000000000099").Scan(K2);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "100", B1 + " 40" }, seen);
                Assert.Equal(DeadUpload.Concat(new[] { "上传成功", "该箱中不允许装该类型的物料" }), d.Messages);
                materialBoxCollectBean row = service.Query(B1, 2).list_mbc.Single();
                Assert.Equal(K1 + " 40", row.code + " " + row.num);
                Assert.Null(service.Query("B000000000099", 2).list_mbc);
            }
        }

        [Fact]
        public void TrayWholeTrayEndsAtItsBaseOrF4AndAnEndedTrayIsRefused()
        {
            using (Service service = new Service())
            {
                List<string> seen = new List<string>();
                // The default here is 200, the same as hu_count 2 × box_count 100.
                Driver d = Open("物托绑定作业手工", Keys.D3).Scan(T1).Scan(K1)
                    .Do(f => seen.Add(Num(f)));
                // 150 + 50 reaches 200, so the tray ends and its upload succeeds, and T1 is then
                // refused; T2 takes 10 and is ended with F4.
                Quantity(d, "150", Keys.F3).Scan(K2);
                Quantity(d, "50", Keys.F3)
                    .Scan(T1)
                    .Scan(T2).Scan(K3);
                Quantity(d, "10", Keys.F3).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "200" }, seen);
                Assert.Equal(new[] { "上传成功", "此托已满，请扫另一托盘", "上传成功" }, d.Messages);
                Assert.Equal(new[] { 50, 150 }, service.Query(T1, 3).list_mtc.Select(r => r.num).OrderBy(n => n));
                Assert.Equal(10, service.Query(T2, 3).list_mtc.Single().num);
            }
        }

        [Fact]
        public void ChangeNumShowsAndCorrectsTheQuantityOfABoundLabel()
        {
            using (Service service = new Service())
            {
                List<string> seen = new List<string>();
                // One label is packed under a J code of material 1000010001 and one under a P code
                // of material 2000010001; only the J label is accepted by the form.
                string j = "J1000010000000000001", p = "P200001000000000001";
                Assert.True(Public_Fuc.UploadMaterialBoxCollection(new[]
                {
                    new materialBoxCollectBean { code = j, box_code = B1, material_code = "1000010001", num = 1 },
                    new materialBoxCollectBean { code = p, box_code = B2, material_code = "2000010001", num = 100 },
                }, "2100", "admin^inner"));
                // The J label shows 1 and is changed to 5. J…0002 is not in the service, and the P
                // code is refused as a wrong material code, so the typed 7 is met with a prompt to
                // scan and P stays at 100.
                Driver d = Open("单品基数修改", Keys.D4).Scan(j)
                    .Do(f => seen.Add(Driver.Get<TextBox>(f, "txt_num").Text))
                    .Type("txt_num", "5").Key(Keys.F4)
                    .Scan("J1000010000000000002")
                    .Scan(p).Type("txt_num", "7").Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "1" }, seen);
                Assert.Equal(new[] { "修改成功", "该条码数据库不存在", "非正确物料条码", "请扫描物料条码" }, d.Messages);
                Assert.Equal(5, service.Query(j, 1).list_mbc.Single().num);
                Assert.Equal(100, service.Query(p, 1).list_mbc.Single().num);
            }
        }

        [Fact]
        public void ScanBoxTakesTheFocusBackAfterAMessage()
        {
            using (Service service = new Service())
            {
                List<string> seen = new List<string>();
                // Each pair holds the job's permission name and the digit key that opens it.
                foreach (string[] job in new[] { new[] { "物箱托绑定作业手工", "1" }, new[] { "装箱绑定作业手工", "2" }, new[] { "物托绑定作业手工", "3" } })
                {
                    // The digit keys are consecutive in Keys, so D0 plus 1, 2 or 3 gives D1, D2 or
                    // D3. The focus is moved away first, and the code is one digit too long, to
                    // show the scan box takes the focus back after the message.
                    Driver d = Open(job[0], Keys.D0 + int.Parse(job[1]))
                        .Do(f => Driver.Get<TextBox>(f, "txt_material_num").Focus())
                        .Scan("T00000000001")
                        .Activate()
                        .Do(f => seen.Add(job[0] + Driver.Get<TextBox>(f, "txt_scan").Focused));
                    d.Run(new Form_Menu());
                    Assert.Equal(new[] { "条码格式不正确" }, d.Messages);
                }
                Assert.Equal(new[] { "物箱托绑定作业手工True", "装箱绑定作业手工True", "物托绑定作业手工True" }, seen);
            }
        }
    }
}
