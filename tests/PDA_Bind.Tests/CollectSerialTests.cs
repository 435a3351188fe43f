/*
 * Drives menu 1 of the program end to end through Driver. Each test starts a new Service process
 * so bindings begin empty, and seeds it where needed through the service proxy. It then queues
 * scans and key presses on the job forms and, after Run, checks the message boxes in the order
 * they appeared and what Query reports for a tray or box. Open replaces the permission list before
 * queuing the menu keys. In one test a Relay between program and service drops calls of one named
 * operation. The last test needs no service and only checks focus after activation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PDA_Bind.interPort;
using Xunit;

namespace PDA_Bind.Tests
{
    /// <summary>Menu 1 (automatic collection), serial J/E labels.</summary>
    public class CollectSerialTests
    {
        const string Tray = "T000000001", Tray2 = "T000000002";
        const string Box = "B000000000001", Box2 = "B000000000002", Box3 = "B000000000003";

        /// <summary>
        /// Builds a 20-character label from a 13-digit number, e.g. J(3) = "J1000010000000000003".
        /// Pack turns it into material code "100001" + "0001" = "1000010001", the same material
        /// code the seeded rows use.
        /// </summary>
        static string J(int n) { return "J100001" + n.ToString("D13"); }

        /// <summary>The program's way in: menu 1, then the job's key in the collect menu.</summary>
        static Driver Open(string permission, Keys job)
        {
            // The list holds only this one job name, so the menu sees exactly this permission when
            // the queued keys run.
            XLFunctions.permission = new[] { permission };
            // Keys are only queued here; nothing runs until the caller adds its steps and calls
            // Run.
            return new Driver().Key(Keys.D1).Key(job);
        }

        /// <summary>Stores a box as packed before by Form_Main_Material_Box_Serial, as the stand-in would hold it.</summary>
        static void Pack(Service service, string box, params string[] labels)
        {
            // Each label becomes one row of num 1 in the given box, with material code taken from
            // characters 1 to 6, e.g. "J2000010000000000001" gives "2000010001". Area "2100" and
            // user "admin" match the login that Service sets.
            Assert.True(service.Proxy.IGetMaterialBox(labels.Select(l => new materialBoxCollectBean
            {
                code = l, box_code = box, material_code = l.Substring(1, 6) + "0001", num = 1
            }).ToArray(), "2100", "admin"));
        }

        /// <summary>Stands Box on Tray with no labels in it, as unbinding its labels in Form_Del leaves it.</summary>
        static void EmptyBoxOnTray(Service service)
        {
            // Only a box-on-tray row is stored and no label rows, so Box counts as on Tray while
            // holding no labels.
            Assert.True(service.Proxy.IGetBoxTray(new[] { new boxTrayCollectBean { box_code = Box, tray_code = Tray, material_code = "1000010001", num = 1 } }, "2100", "admin"));
        }

        [Fact]
        public void MaterialBoxTraySerial_TwoFullBoxesFillTheTray_AndTheFullTrayIsRefusedWhenScannedAgain()
        {
            using (Service service = new Service())
            {
                // Six labels end up in two boxes on one tray, as the six label rows and two box
                // rows checked below show. Scanning Tray again and pressing F3 then gives the last
                // two messages.
                Driver d = Open("物箱托绑定作业", Keys.D1)
                    .Scan(Tray).Scan(Box).Scan(J(1)).Scan(J(2)).Scan(J(3))
                    .Scan(Box2).Scan(J(4)).Scan(J(5)).Scan(J(6))
                    .Scan(Tray).Key(Keys.F3);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功", "上传成功", "此托已满，请扫其他托", "尚未扫描托盘码" }, d.Messages);
                allCollectionBean q = service.Query(Tray, 3);
                // OrderBy makes the check independent of the order in which the service returns
                // rows.
                Assert.Equal(new[] { Box, Box2 }, q.list_btc.Select(r => r.box_code).OrderBy(c => c));
                Assert.Equal(6, q.list_mbc.Length);
            }
        }

        [Fact]
        public void MaterialBoxTraySerial_BoxOfOtherMaterial_NoEndsQuietly_YesMixesAndF4F3UploadBoxesAsMixed()
        {
            using (Service service = new Service())
            {
                // Box2 holds a label of material 2000010001, while J(n) labels are 1000010001, so
                // loading Box2 onto Tray raises the mixing question.
                Pack(service, Box2, "J2000010000000000001");
                // Counts mixing questions so that only the first one is declined.
                int asked = 0;
                string opened = null;
                // The Do step reads the box label right after the first Box2 scan has been
                // declined.
                Driver d = Open("物箱托绑定作业", Keys.D1)
                    .Scan(Tray).Scan(Box).Scan(J(1)).Scan(J(2)).Scan(J(3))
                    .Scan(Box2)
                    .Do(f => opened = Driver.Get<Label>(f, "lb_box_code").Text)
                    .Scan(Box2).Key(Keys.F4).Key(Keys.F3);
                // Any other message box gets Yes, which Driver turns into OK for OK-only boxes.
                d.Answer = text => text == "确认混托？" && asked++ == 0 ? DialogResult.No : DialogResult.Yes;
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "确认混托？", "确认混托？", "上传成功", "上传成功" }, d.Messages);
                // An empty box label shows that declining the mix left no box open.
                Assert.Equal("", opened);
                boxTrayCollectBean[] btc = service.Query(Tray, 3).list_btc;
                Assert.Equal(2, btc.Length);
                // Both box rows carry is_mix 1, including Box, which was loaded before the mix was
                // accepted.
                Assert.All(btc, r => Assert.Equal(1, r.is_mix));
            }
        }

        [Fact]
        public void MaterialBoxTraySerial_TrayHoldingABoxWithoutLabelsOpens()
        {
            using (Service service = new Service())
            {
                EmptyBoxOnTray(service);
                // An empty Tray2 ended at once leaves the form closable even when Tray cannot open.
                Driver d = Open("物箱托绑定作业", Keys.D1).Scan(Tray).Scan(Box2).Scan(J(1)).Key(Keys.F4).Scan(Tray2).Key(Keys.F3);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功" }, d.Messages);
                // Tray now holds the seeded empty Box plus Box2 from the scan.
                Assert.Equal(new[] { Box, Box2 }, service.Query(Tray, 3).list_btc.Select(r => r.box_code).OrderBy(c => c));
            }
        }

        [Fact]
        public void MaterialBoxSerial_FullBoxUploadsByItself_StaysCompleteWhenScannedAgain_F4EndsAnother()
        {
            using (Service service = new Service())
            {
                // J(1), J(2) and the E label fill Box, which uploads on its own. Rescanning Box is
                // refused, and F4 ends Box2 with its single label.
                Driver d = Open("装箱绑定作业", Keys.D2)
                    .Scan(Box).Scan(J(1)).Scan(J(2)).Scan("E100001000000000001").Scan(Box)
                    .Scan(Box2).Scan(J(4)).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "此箱已满，请扫另一箱", "上传成功" }, d.Messages);
                Assert.Equal(3, service.Query(Box, 2).list_mbc.Length);
                // Every row of the full box carries is_ok 1.
                Assert.All(service.Query(Box, 2).list_mbc, r => Assert.Equal(1, r.is_ok));
                Assert.Equal(J(4), service.Query(Box2, 2).list_mbc.Single().code);
            }
        }

        [Fact]
        public void MaterialBoxSerialAndMaterialBoxTraySerial_BoxRescannedAfterItsTypeQueryFailedIsLoadedOnce()
        {
            using (Service service = new Service())
            using (Relay relay = new Relay(service))
            {
                Pack(service, Box, J(1));
                // Fail is set only around the first Box scan, so only that scan's type query is
                // dropped; the rescan gets through.
                Driver d = Open("装箱绑定作业", Keys.D2)
                    .Do(f => relay.Fail = "IQueryFixedMaterialBoxCodeType").Scan(Box).Do(f => relay.Fail = null).Scan(Box).Key(Keys.F4);
                d.Run(new Form_Menu());
                // The first two messages are left out of the comparison.
                Assert.Equal(new[] { "网络连接超时/失败", "上传成功" }, d.Messages.Skip(2));
                // A num of 1 shows the box's existing label was loaded once and not added again
                // after the rescan.
                Assert.Equal(1, service.Query(Box, 2).list_mbc.Single().num);

                // A new Driver starts with an empty message list, so Skip(2) again leaves out its
                // first two messages.
                d = Open("物箱托绑定作业", Keys.D1).Scan(Tray)
                    .Do(f => relay.Fail = "IQueryFixedMaterialBoxCodeType").Scan(Box).Do(f => relay.Fail = null).Scan(Box).Key(Keys.F4).Key(Keys.F3);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "网络连接超时/失败", "上传成功", "上传成功" }, d.Messages.Skip(2));
                Assert.Equal(1, service.Query(Box, 2).list_mbc.Single().num);
            }
        }

        [Fact]
        public void BoxTray_PackedBoxesFillTheTray_BoxOnOtherTrayIsRefused_F4EndsAnother()
        {
            using (Service service = new Service())
            {
                Pack(service, Box, J(1), J(2), J(3));
                Pack(service, Box2, J(4));
                Pack(service, Box3, "J2000010000000000001");
                // Tray2 already holds a label bound by Form_Main_Material_Tray_Serial; Box3 holds another material, so it mixes Tray2.
                Assert.True(service.Proxy.IGetMaterialTray(new[] { new materialTrayCollectBean { code = J(5), tray_code = Tray2, material_code = "1000010001", num = 1 } }, "2100", "admin"));
                // Tray takes Box and Box2. After Tray2 is scanned, Box is refused because it is
                // bound to Tray, and Box3 asks about mixing, which the default Yes accepts.
                Driver d = Open("箱托绑定作业", Keys.D3)
                    .Scan(Tray).Scan(Box).Scan(Box2)
                    .Scan(Tray2).Scan(Box).Scan(Box3).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功", "此箱已与其他托盘绑定", "确认混托？", "上传成功", "上传成功", "上传成功" }, d.Messages);
                Assert.Equal(new[] { Box, Box2 }, service.Query(Tray, 3).list_btc.Select(r => r.box_code).OrderBy(c => c));
                Assert.Equal(Box3, service.Query(Tray2, 3).list_btc.Single().box_code);
                // Accepting the mix also marks the label row already on Tray2.
                Assert.Equal(1, service.Query(Tray2, 3).list_mtc.Single().is_mix);
            }
        }

        [Fact]
        public void BoxTray_TrayHoldingABoxWithoutLabelsOpens()
        {
            using (Service service = new Service())
            {
                EmptyBoxOnTray(service);
                Pack(service, Box2, J(1));
                // The list is emptied at the end, so that a tray that failed to open still lets the form close.
                Driver d = Open("箱托绑定作业", Keys.D3).Scan(Tray).Scan(Box2).Key(Keys.F4)
                    .Do(f => Driver.Get<ListView>(f, "lv_tray_detail").Items.Clear());
                d.Run(new Form_Menu());
                Assert.Equal(new[] { Box, Box2 }, service.Query(Tray, 3).list_btc.Select(r => r.box_code).OrderBy(c => c));
            }
        }

        [Fact]
        public void MaterialTraySerial_SixLabelsFillTheTray_F4EndsAnother()
        {
            using (Service service = new Service())
            {
                // Tray, J(1) to J(5) and the E label make six labels, which fill the tray, as the
                // six rows below show.
                Driver d = Open("物托绑定作业", Keys.D4).Scan(Tray);
                for (int n = 1; n <= 5; n++)
                {
                    d.Scan(J(n));
                }
                // Tray2 is then opened with J(7), and F4 ends it.
                d.Scan("E100001000000000001").Scan(Tray2).Scan(J(7)).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "上传成功", "上传成功" }, d.Messages);
                Assert.Equal(6, service.Query(Tray, 3).list_mtc.Length);
                Assert.Equal(J(7), service.Query(Tray2, 3).list_mtc.Single().code);
            }
        }

        [Fact]
        public void MaterialTraySerial_BoundAndSplitLabelsAreRefused()
        {
            using (Service service = new Service())
            {
                Pack(service, Box, J(1));
                // J(1) is refused because Pack already put it in Box. The second code is refused
                // for the other reason shown in the second expected message.
                Driver d = Open("物托绑定作业", Keys.D4)
                    .Scan(Tray).Scan(J(1)).Scan("J1000010000000000ZZ1").Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "该物料条码已被扫描，请扫另外的物料条码", "该物料有分箱码，请扫分箱码" }, d.Messages);
                // Nothing reached the service, so the tray's label list is null rather than empty.
                Assert.Null(service.Query(Tray, 3).list_mtc);
            }
        }

        [Fact]
        public void MaterialTraySerial_LabelsScannedAfterMixingAreUploadedAsMixed()
        {
            using (Service service = new Service())
            {
                Driver d = Open("物托绑定作业", Keys.D4)
                    .Scan(Tray).Scan(J(1)).Scan("J2000010000000000001").Scan(J(2)).Key(Keys.F4);
                d.Run(new Form_Menu());
                Assert.Equal(new[] { "确认混托？", "上传成功" }, d.Messages);
                materialTrayCollectBean[] mtc = service.Query(Tray, 3).list_mtc;
                Assert.Equal(3, mtc.Length);
                // All three rows are mixed, including J(1), which was scanned before the mix.
                Assert.All(mtc, r => Assert.Equal(1, r.is_mix));
            }
        }

        [Fact]
        public void MaterialTraySerial_TrayHoldingABoxWithoutLabelsOpens()
        {
            using (Service service = new Service())
            {
                EmptyBoxOnTray(service);
                Driver d = Open("物托绑定作业", Keys.D4).Scan(Tray).Scan(J(1)).Key(Keys.F4);
                d.Run(new Form_Menu());
                // The two expected messages show that both the tray opening and F4 succeeded with
                // the seeded empty box on Tray.
                Assert.Equal(new[] { "上传成功", "上传成功" }, d.Messages);
                Assert.Equal(J(1), service.Query(Tray, 3).list_mtc.Single().code);
            }
        }

        [Fact]
        public void ActivatedJobFormsGiveTheScanBoxTheFocus()
        {
            // These forms are shown on their own, without a menu or service.
            foreach (Form form in new Form[] { new Form_Main_Material_Box_Tray_Serial(), new Form_Main_Material_Box_Serial(), new Form_Main_Box_Tray() })
            {
                bool focused = false;
                // Focus is first moved to the exit button, so txt_scan can only be focused if
                // raising Activated moves it back.
                new Driver()
                    .Do(f => Driver.Get<Button>(f, "bt_exit").Focus())
                    .Activate()
                    .Do(f => focused = Driver.Get<TextBox>(f, "txt_scan").Focused)
                    .Run(form);
                // The form name appears in the failure message, to tell the three forms apart.
                Assert.True(focused, form.Name);
            }
        }
    }
}
