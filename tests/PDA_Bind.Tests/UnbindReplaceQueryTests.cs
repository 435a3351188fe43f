/*
 * Tests that drive the handheld forms with key presses and scans against a local Service, then
 * check the recorded dialog texts and the bindings the service reports. Each test starts a Service
 * in a using block and seeds it with Bind. It then logs in through Form_Login, picks a menu with a
 * digit key and scans codes. The chained Driver steps take effect in Run, so the Do assertions and
 * the Answer callback act during the run. Across these tests, the second argument to service.Query
 * is 1 for J labels, 2 for B boxes and 3 for T trays.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PDA_Bind.interPort;
using Xunit;

namespace PDA_Bind.Tests
{
    /// <summary>Unbind (menu 3), replace (menu 4), query and shelf upload (menu 5).</summary>
    public class UnbindReplaceQueryTests
    {
        /// <summary>
        /// The J, B and T prefixes mark material labels, boxes and trays; every query below uses
        /// the kind number that matches the prefix.
        /// </summary>
        const string J1 = "J1000010000000000001", J2 = "J1000010000000000002", J3 = "J1000010000000000003", J4 = "J1000010000000000004";
        const string B1 = "B000000000001", B2 = "B000000000002", T1 = "T000000001", T2 = "T000000002";

        /// <summary>J1, J2 in B1 on T1; J4 in B2 on T2; J3 on T2.</summary>
        private static void Bind()
        {
            // Each upload is asserted true, so a failed seed stops the test before any form is
            // shown.
            Assert.True(Public_Fuc.UploadMaterialBoxCollection(new[]
            {
                new materialBoxCollectBean { code = J1, box_code = B1, num = 1, material_code = "1000010001" },
                new materialBoxCollectBean { code = J2, box_code = B1, num = 1, material_code = "1000010001" },
                new materialBoxCollectBean { code = J4, box_code = B2, num = 1, material_code = "1000010001" },
            }, "2100", "admin"));
            Assert.True(Public_Fuc.UploadBoxTrayCollection(new[]
            {
                new boxTrayCollectBean { box_code = B1, tray_code = T1, num = 2, material_code = "1000010001" },
                new boxTrayCollectBean { box_code = B2, tray_code = T2, num = 1, material_code = "1000010001" },
            }, "2100", "admin"));
            Assert.True(Public_Fuc.UploadMaterialTrayCollection(new[]
            {
                new materialTrayCollectBean { code = J3, tray_code = T2, num = 1, material_code = "1000010001" },
            }, "2100", "admin"));
        }

        /// <summary>The program's way in: log in (as admin) on the login screen.</summary>
        private static Driver Login(Service service, string user = "admin")
        {
            // Service.Use runs first so the app talks to this test's service before the login key
            // is sent; every user here shares the same password.
            return new Driver()
                .Do(f => Service.Use(service.Url))
                .Type("txt_user", user).Type("txt_pwd", "123456").Key(Keys.F1);
        }

        /// <summary>
        /// Query reports a missing relation as a null list rather than an empty one, so this turns
        /// null into 0 for count checks.
        /// </summary>
        private static int Count<T>(T[] rows)
        {
            return rows == null ? 0 : rows.Length;
        }

        [Fact]
        public void UnbindEachModeFromItsMenuKeyRemovesItsBindings()
        {
            using (Service service = new Service())
            {
                Bind();
                // Menu 3 opens unbind; the next digit picks the mode, then F9 confirms the scanned
                // code. Mode 02 on B1 clears its material list (J2 was still there) but keeps its
                // tray row, which mode 03 then removes.
                Driver d = Login(service).Key(Keys.D3)
                    .Key(Keys.D1).Scan(J1).Key(Keys.F9)   // 01 material
                    .Do(f => Assert.Equal(0, Count(service.Query(J1, 1).list_mbc)))
                    .Key(Keys.D2).Scan(B1).Key(Keys.F9)   // 02 box's materials
                    .Do(f => Assert.Equal(new[] { 0, 1 }, new[] { Count(service.Query(B1, 2).list_mbc), Count(service.Query(B1, 2).list_btc) }))
                    .Key(Keys.D3).Scan(B1).Key(Keys.F9)   // 03 box's tray
                    .Do(f => Assert.Null(service.Query(B1, 2).list_btc));
                d.Run(new Form_Login());
                // Each F9 produces a confirmation followed by a success message, so six messages
                // come from three unbinds.
                Assert.Equal(new[] { "确认解绑此物料条码？", "解绑成功", "确认解绑此箱码？", "解绑成功", "确认解绑此箱码与托盘关系？", "解绑成功" }, d.Messages);
                // J2 went with B1's materials in mode 02, not with J1 in mode 01.
                Assert.Null(service.Query(J2, 1).list_mbc);

                // 04 tray keeps the labels in its boxes, 05 all removes them too.
                Bind();
                d = Login(service).Key(Keys.D3)
                    .Key(Keys.D4).Scan(T1).Key(Keys.F9)
                    .Key(Keys.D5).Scan(T2).Key(Keys.F9);
                d.Run(new Form_Login());
                Assert.Equal(new[] { "确认解绑此托盘码？", "解绑成功", "确定解绑?", "解绑成功" }, d.Messages);
                // Mode 04 on T1 drops only the box-to-tray link, so B1 keeps both labels. Mode 05
                // on T2 drops J3, B2's tray link and also J4 inside B2.
                allCollectionBean t1 = service.Query(T1, 3), t2 = service.Query(T2, 3);
                Assert.True(t1.list_btc == null && t2.list_mtc == null && t2.list_btc == null);
                Assert.Equal(2, Count(service.Query(B1, 2).list_mbc));
                Assert.Null(service.Query(B2, 2).list_mbc);
            }
        }

        [Fact]
        public void UnbindRefusesBatchLabelsAndReportsCodesWithNoBinding()
        {
            using (Service service = new Service())
            {
                Bind();
                Driver d = Login(service).Key(Keys.D3).Key(Keys.D1)
                    .Scan("P200001000000000001")
                    .Scan(J3).Scan("J1000010000000000009");
                // Answer runs with the current dialog already in Messages. The refused batch label
                // is message 1, so J3's confirmation is message 2 and gets No, which keeps J3
                // bound. The unknown J label's confirmation is message 3 and gets Yes, which leads
                // to the no-binding message.
                d.Answer = text => text == "确认解绑此物料条码？" && d.Messages.Count == 2 ? DialogResult.No : DialogResult.Yes;
                d.Run(new Form_Login());
                Assert.Equal(new[] { "型号批次管控条码不允许解绑", "确认解绑此物料条码？", "确认解绑此物料条码？", "该条码不存在绑定关系" }, d.Messages);
                Assert.NotNull(service.Query(J3, 1).list_mtc);
            }
        }

        [Fact]
        public void ReplaceMovesBindingsOfMaterialBoxAndTrayToTheNewLabel()
        {
            using (Service service = new Service())
            {
                Bind();
                const string J9 = "J1000010000000000009", B9 = "B000000000009", T9 = "T000000009";
                // Menu 4 takes codes in old/new pairs, so three pairs give three success messages.
                Driver d = Login(service).Key(Keys.D4)
                    .Scan(J1).Scan(J9).Scan(B1).Scan(B9).Scan(T1).Scan(T9);
                d.Run(new Form_Login());
                Assert.Equal(new[] { "替换成功", "替换成功", "替换成功" }, d.Messages);
                Assert.Null(service.Query(J1, 1).list_mbc);
                Assert.Null(service.Query(B1, 2).list_mbc);
                Assert.Null(service.Query(T1, 3).list_btc);
                // The tray query lists the labels of the boxes on the tray, so T9 shows J9 in J1's
                // place, ahead of J2.
                allCollectionBean t9 = service.Query(T9, 3);
                Assert.Equal(B9, t9.list_btc[0].box_code);
                Assert.Equal(new[] { J9, J2 }, new[] { t9.list_mbc[0].code, t9.list_mbc[1].code });
            }
        }

        [Fact]
        public void ReplaceRefusesABoundNewLabelAndLabelsOfTwoKinds()
        {
            using (Service service = new Service())
            {
                Bind();
                // After J1→J2 is refused because J2 is already bound, the next scan starts a new
                // pair, so B1 is paired with T2 and fails the same-kind check.
                Driver d = Login(service).Key(Keys.D4)
                    .Scan(J1).Scan(J2).Scan(B1).Scan(T2);
                d.Run(new Form_Login());
                Assert.Equal(new[] { "新条码已存在绑定关系", "新旧标签条码类型不同!" }, d.Messages);
                // Neither refused pair changes anything: J1 stays in B1 and B1 stays on its tray.
                Assert.Equal(B1, service.Query(J1, 1).list_mbc[0].box_code);
                Assert.NotNull(service.Query(B1, 2).list_btc);
            }
        }

        [Fact]
        public void QueryListsBindingsOfMaterialBoxAndTrayAndSendsTheTraysShelf()
        {
            using (Service service = new Service())
            {
                Bind();
                List<string[]> seen = new List<string[]>();
                // Captures the detail rows as code/quantity, then the total label, the material
                // fields and the box and tray labels, for one snapshot per scan.
                System.Action<Form> read = f =>
                {
                    List<string> s = new List<string>();
                    foreach (ListViewItem i in Driver.Get<ListView>(f, "lv_tray_detail").Items)
                    {
                        s.Add(i.Text + "/" + i.SubItems[1].Text);
                    }
                    s.Add(Driver.Get<Label>(f, "lb_num_total").Text);
                    s.Add(Driver.Get<Label>(f, "lb_material_sap").Text + " " + Driver.Get<Label>(f, "material_name").Text);
                    s.Add(Driver.Get<Label>(f, "lb_box_code").Text + " " + Driver.Get<Label>(f, "lb_tray_code").Text);
                    seen.Add(s.ToArray());
                };
                Driver d = Login(service).Key(Keys.D5)
                    .Do(f =>
                    {
                        ComboBox factories = Driver.Get<ComboBox>(f, "factoryNames");
                        // For admin the factory list has two entries, and the first is selected on
                        // open.
                        Assert.Equal(new object[] { "一厂", "二厂" }, factories.Items.Cast<object>().ToArray());
                        Assert.Equal("一厂", factories.Text);
                    })
                    .Scan(J1).Do(read).Scan(B1).Do(read).Scan(T1).Do(read).Scan("S000000001");
                d.Run(new Form_Login());
                Assert.Equal(new[] { J1 + "/1", "1 物数/   箱数", "1000010001 序列号物料", B1 + " " + T1 }, seen[0]);
                // A box query lists every label in the box, so the total becomes 2.
                Assert.Equal(new[] { J1 + "/1", J2 + "/1", "2 物数/   箱数", "1000010001 序列号物料", B1 + " " + T1 }, seen[1]);
                // A tray query lists its boxes with their label counts, counts boxes instead of
                // labels and leaves the box label blank.
                Assert.Equal(new[] { B1 + "/2", "0 物数/1 箱数", "1000010001 序列号物料", " " + T1 }, seen[2]);
                Assert.Equal(new[] { "确认需要上传吗？", "上传成功：托盘T000000001货架S000000001" }, d.Messages);
            }
        }

        [Fact]
        public void QueryOfACodeWithNoBindingOrInAnotherFactoryShowsNone()
        {
            using (Service service = new Service())
            {
                Bind();
                Driver d = Login(service).Key(Keys.D5)
                    .Scan("J1000010000000000009")
                    .Do(f => Driver.Get<ComboBox>(f, "factoryNames").SelectedIndex = 1).Scan(J1);
                d.Run(new Form_Login());
                Assert.Equal(new[] { "无此条码的绑定关系", "无此条码的绑定关系" }, d.Messages);
            }
        }

        [Fact]
        public void QueryOpensWithNoAreaForAUserWhoseAreaIsLeftOutOfTheList_AndQueriesOnceOneIsPicked()
        {
            using (Service service = new Service())
            {
                Bind();
                // This login only establishes the hq user, whose area is not in the factory list.
                Login(service, "hq").Run(new Form_Login());
                // shown as menu 5 shows it, but on its own, so that a Load that throws fails the test instead of hanging the menu
                int picked = 0, rows = 0;
                Driver d = new Driver()
                    .Do(f => picked = Driver.Get<ComboBox>(f, "factoryNames").SelectedIndex)
                    .Do(f => Driver.Get<ComboBox>(f, "factoryNames").SelectedIndex = 0).Scan(J1)
                    .Do(f => rows = Driver.Get<ListView>(f, "lv_tray_detail").Items.Count);
                d.Run(new Form_Query());
                Assert.Empty(d.Messages);
                // -1 means no factory was selected on load; once the first is picked, J1 queries
                // without any dialog and shows one row.
                Assert.Equal(new[] { -1, 1 }, new[] { picked, rows });
            }
        }
    }
}
