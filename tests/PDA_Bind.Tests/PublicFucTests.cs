/*
 * Tests shared helpers: fail-over order of Public_Fuc's address list, the identifier length check,
 * XDataTable parsing, the merge rules of the three Add…Array helpers, and service round trips for
 * upload, query and the tray-full answer. Service.Use resets both the configured and the available
 * lists, so the first test starts from a known order without any service running.
 */
using System.Collections;
using PDA_Bind.interPort;
using Xunit;

namespace PDA_Bind.Tests
{
    public class PublicFucTests
    {
        [Fact]
        public void FailOverMovesToNextAddressAndRefillsWhenAllFailed()
        {
            Service.Use("http://a", "http://b");
            Assert.Equal("http://a", Public_Fuc.GetAvailibleServiceURL());
            Public_Fuc.RemoveURLFromAvailibleUrl("http://a");
            Assert.Equal("http://b", Public_Fuc.GetAvailibleServiceURL());
            Public_Fuc.RemoveURLFromAvailibleUrl("http://b");
            // Once both addresses are removed, the list is refilled from servicesURL and the first
            // address comes back.
            Assert.Equal("http://a", Public_Fuc.GetAvailibleServiceURL());
        }

        [Fact]
        public void IdentifierLengthFollowsFirstLetter()
        {
            // For J, 20 and 22 characters pass and 18 fails. C passes at 7 and B at 13, while T at
            // 9 and X at 10 fail.
            Assert.True(XLFunctions.SatisfyIdentifierLength("J1000010000000000001"));
            Assert.True(XLFunctions.SatisfyIdentifierLength("J100001000000000000001"));
            Assert.False(XLFunctions.SatisfyIdentifierLength("J100001000000000001"));
            Assert.True(XLFunctions.SatisfyIdentifierLength("C200001"));
            Assert.True(XLFunctions.SatisfyIdentifierLength("B000000000001"));
            Assert.False(XLFunctions.SatisfyIdentifierLength("T00000001"));
            Assert.False(XLFunctions.SatisfyIdentifierLength("X000000001"));
        }

        [Fact]
        public void DataTableColumnNeedsADataTypeOnlyForNumbers()
        {
            Garvedor.XDataTable table = new Garvedor.XDataTable();
            table.InitDataTable("name\u0003code\u0002columnType\u0003string\u0001name\u0003n\u0002columnType\u0003number\u0002dataType\u0003INT", "A1\u00027");
            Assert.Equal(typeof(string), table.Columns["code"].DataType);
            // Assert.Equal compares against a boxed value, so it only passes if the INT column
            // stored an Int32 7 rather than the string.
            Assert.Equal(7, table.Rows[0]["n"]);
        }

        [Fact]
        public void MergesAddMaterialQuantitiesAndReplaceBoxQuantity()
        {
            ArrayList boxes = new ArrayList();
            // Box B1 with material M twice adds up, 5 + 3 = 8, while material N adds a second
            // entry.
            Public_Fuc.AddMaterialToBoxArray(boxes, new XLFunctions.struct_material_box { boxcode = "B1", material = "M", num = 5 });
            Public_Fuc.AddMaterialToBoxArray(boxes, new XLFunctions.struct_material_box { boxcode = "B1", material = "M", num = 3 });
            Public_Fuc.AddMaterialToBoxArray(boxes, new XLFunctions.struct_material_box { boxcode = "B1", material = "N", num = 1 });
            Assert.Equal(2, boxes.Count);
            Assert.Equal(8, ((XLFunctions.struct_material_box)boxes[0]).num);

            ArrayList trays = new ArrayList();
            Public_Fuc.AddMaterialToTrayArray(trays, new XLFunctions.struct_material_tray { traycode = "T1", material = "M", num = 5 });
            // Tray merging also adds, 5 + 3 = 8, and takes is_mix 1 from the later entry.
            Public_Fuc.AddMaterialToTrayArray(trays, new XLFunctions.struct_material_tray { traycode = "T1", material = "M", num = 3, is_mix = 1 });
            XLFunctions.struct_material_tray tray = (XLFunctions.struct_material_tray)trays[0];
            Assert.Single(trays);
            Assert.Equal(8, tray.num);
            Assert.Equal(1, tray.is_mix);

            ArrayList boxTrays = new ArrayList();
            Public_Fuc.AddBoxToTrayArray(boxTrays, new XLFunctions.struct_box_tray { traycode = "T1", boxcode = "B1", num = 5 });
            // Box-on-tray merging keeps the later num, 3, instead of adding, while B2 adds a
            // second entry.
            Public_Fuc.AddBoxToTrayArray(boxTrays, new XLFunctions.struct_box_tray { traycode = "T1", boxcode = "B1", num = 3 });
            Public_Fuc.AddBoxToTrayArray(boxTrays, new XLFunctions.struct_box_tray { traycode = "T1", boxcode = "B2", num = 1 });
            Assert.Equal(2, boxTrays.Count);
            Assert.Equal(3, ((XLFunctions.struct_box_tray)boxTrays[0]).num);
        }

        private static materialBoxCollectBean Row(string code, string box, int num)
        {
            return new materialBoxCollectBean { code = code, box_code = box, num = num, material_code = "1000010001" };
        }

        [Fact]
        public void UploadThenQueryShowsRowsAndReuploadReplacesNum()
        {
            using (Service service = new Service())
            {
                // Uploading the same label and box again replaces num 1 with 4 rather than adding
                // a row.
                Assert.True(Public_Fuc.UploadMaterialBoxCollection(new[] { Row("J1000010000000000001", "B000000000001", 1) }, "2100", "admin"));
                Assert.True(Public_Fuc.UploadMaterialBoxCollection(new[] { Row("J1000010000000000001", "B000000000001", 4) }, "2100", "admin"));
                allCollectionBean all = new Public_Fuc().GetAllCollection("B000000000001", 2, "2100");
                Assert.Single(all.list_mbc);
                Assert.Equal(4, all.list_mbc[0].num);
                Assert.Equal("admin", all.list_mbc[0].operation_person);
                // A type 2 query fills only the box-label list.
                Assert.Null(all.list_mtc);
                Assert.Null(all.list_btc);
                // The same box queried under area "2200" returns nothing.
                Assert.Null(new Public_Fuc().GetAllCollection("B000000000001", 2, "2200").list_mbc);
            }
        }

        [Fact]
        public void TrayWithHuCountBoxesAnswersFull()
        {
            using (Service service = new Service())
            {
                Public_Fuc.UploadMaterialBoxCollection(new[] { Row("J1000010000000000001", "B000000000001", 1), Row("J1000010000000000002", "B000000000002", 1) }, "2100", "admin");
                Public_Fuc.UploadBoxTrayCollection(new[] { new boxTrayCollectBean { box_code = "B000000000001", tray_code = "T000000001", num = 1, material_code = "1000010001" } }, "2100", "admin");
                Assert.Equal(1, new Public_Fuc().QueryTrayBoxFull("T000000001", "2100"));
                Public_Fuc.UploadBoxTrayCollection(new[] { new boxTrayCollectBean { box_code = "B000000000002", tray_code = "T000000001", num = 1, material_code = "1000010001" } }, "2100", "admin");
                Assert.Equal(0, new Public_Fuc().QueryTrayBoxFull("T000000001", "2100"));
            }
        }
    }
}
