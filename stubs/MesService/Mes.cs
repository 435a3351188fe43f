// Stand-in for the real MES web service (interService, SOAP namespace http://webs/), which cannot
// be had here. This file holds its master data (read from MesService.data), the bindings kept in
// memory while it runs, and the 18 operations that the client calls. Program.cs does the wire.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PDA_Bind.interPort;

namespace MesService
{
    class Mes
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        class Office { public string Code, Name, ShortName; }
        class User { public string Name, Password, Office; public string[] Permissions; }

        /// <summary>The bindings of one area (officeCode).</summary>
        class Area
        {
            public List<materialBoxCollectBean> Mbc = new List<materialBoxCollectBean>();
            public List<materialTrayCollectBean> Mtc = new List<materialTrayCollectBean>();
            public List<boxTrayCollectBean> Btc = new List<boxTrayCollectBean>();
            /// <summary>is_ok per "type|code" (1 material, 2 box, 3 tray).</summary>
            public Dictionary<string, int> IsOk = new Dictionary<string, int>();
            /// <summary>shelf per tray code.</summary>
            public Dictionary<string, string> Shelf = new Dictionary<string, string>();

            public bool TrayHasRows(string tray)
            {
                return Mtc.Any(r => r.tray_code == tray) || Btc.Any(r => r.tray_code == tray);
            }
        }

        readonly List<Office> offices = new List<Office>();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, materialInfoBean> materials = new Dictionary<string, materialInfoBean>();
        readonly Dictionary<string, string> fixedBoxes = new Dictionary<string, string>();
        readonly HashSet<string> splitLabels = new HashSet<string>();
        readonly Dictionary<string, Area> areas = new Dictionary<string, Area>();

        public Mes(string dataFile)
        {
            foreach (string raw in File.ReadAllLines(dataFile))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0) continue;
                switch (f[0])
                {
                    case "office":
                        offices.Add(new Office { Code = f[1], Name = f[2], ShortName = f[3] });
                        break;
                    case "user":
                        users[f[1]] = new User
                        {
                            Name = f[1], Password = f[2], Office = f[3],
                            Permissions = f.Length > 4 ? f[4].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0]
                        };
                        break;
                    case "material":
                        materials[f[1]] = new materialInfoBean
                        {
                            material_sap_code = f[2], material_sap_name = f[3],
                            material_num = int.Parse(f[4]), material_box_count = int.Parse(f[5]), material_hu_count = int.Parse(f[6])
                        };
                        break;
                    case "fixedbox":
                        fixedBoxes[f[1]] = f[2];
                        break;
                    case "split":
                        splitLabels.Add(f[1]);
                        break;
                    default:
                        throw new InvalidDataException("MesService.data: unknown record '" + f[0] + "'");
                }
            }
        }

        /// <summary>The answer of an operation whose handling failed: -1 of its return type, or null
        /// (answered as a SOAP fault) where the return is a bean that has no -1.</summary>
        public static object FailValue(string op)
        {
            switch (op)
            {
                case "IGetMaterialBox":
                case "IGetMaterialTray":
                case "IGetBoxTray":
                case "ISetIsOK":
                    return false;
                case "IQueryFixedMaterialBoxCodeType":
                case "upLoadDate":
                    return "-1";
                case "getOfficeCode":
                    return new factoryBean { status = -1 };
                case "IMaterialInfo":
                case "IQueryCollection":
                    return null;
                default:
                    return -1;
            }
        }

        /// <summary>Calls the operation; the result is an int, bool, string, bean, or null for no return.</summary>
        public object Invoke(string op, Args a)
        {
            switch (op)
            {
                case "getOfficeCode": return GetOfficeCode(a.S(0), a.S(1));
                case "IMaterialInfo": return MaterialInfo(a.S(0));
                case "IQueryCollection": return QueryCollection(a.S(0), a.I(1), AreaOf(a.S(2)));
                case "IMaterialCodeExist2Days": return MaterialCodeExist2Days(a.S(0));
                case "iQuerySeperatorBoxcode": return splitLabels.Contains(a.S(0) ?? "") ? 0 : 1;
                case "IQueryFixedMaterialBoxCodeType":
                    {
                        string key;
                        return fixedBoxes.TryGetValue(a.S(0) ?? "", out key) ? key : "0";
                    }
                case "IQueryBoxFull": return QueryBoxFull(a.S(0), AreaOf(a.S(1)));
                case "IQueryTrayBoxFull": return QueryTrayBoxFull(a.S(0), AreaOf(a.S(1)));
                case "IQueryTrayMaterialFull": return QueryTrayMaterialFull(a.S(0), AreaOf(a.S(1)));
                case "IGetMaterialBox": return GetMaterialBox(a.Beans<materialBoxCollectBean>(0), AreaOf(a.S(1)), Person(a.S(2)));
                case "IGetMaterialTray": return GetMaterialTray(a.Beans<materialTrayCollectBean>(0), AreaOf(a.S(1)), Person(a.S(2)));
                case "IGetBoxTray": return GetBoxTray(a.Beans<boxTrayCollectBean>(0), AreaOf(a.S(1)), Person(a.S(2)));
                case "ISetIsOK": return SetIsOK(a.S(0), a.I(1), a.I(2), AreaOf(a.S(3)));
                case "IDelCollection": return DelCollection(a.I(0), a.S(1), AreaOf(a.S(2)));
                case "IReplaceCollection": return ReplaceCollection(a.I(0), a.S(1), a.S(2), AreaOf(a.S(3)));
                case "IQueryMaterialCodeNum": return QueryMaterialCodeNum(a.S(0), AreaOf(a.S(1)));
                case "IUpdateMaterialCodeNum": return UpdateMaterialCodeNum(a.S(0), a.I(1), AreaOf(a.S(2)));
                case "upLoadDate": return UpLoadDate(a.S(0), a.S(1), AreaOf(a.S(2)));
                default: throw new NotSupportedException("unknown operation " + op);
            }
        }

        Area AreaOf(string code)
        {
            code = code ?? "";
            Area a;
            if (!areas.TryGetValue(code, out a))
            {
                a = new Area();
                areas[code] = a;
            }
            return a;
        }

        static string Person(string name)
        {
            name = name ?? "";
            return name.EndsWith("^inner") ? name.Substring(0, name.Length - "^inner".Length) : name;
        }

        static string Now()
        {
            return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        static T[] OrNull<T>(List<T> list)
        {
            return list.Count == 0 ? null : list.ToArray();
        }

        /// <summary>The material of a label: characters 2-7 are its key.</summary>
        materialInfoBean MaterialOfLabel(string label)
        {
            materialInfoBean m;
            if (label == null || label.Length < 7) return null;
            return materials.TryGetValue(label.Substring(1, 6), out m) ? m : null;
        }

        static bool IsSerial(string label)
        {
            return label.StartsWith("J") || label.StartsWith("E");
        }

        factoryBean GetOfficeCode(string name, string pwd)
        {
            factoryBean bean = new factoryBean();
            User u;
            if (name == null || !users.TryGetValue(name, out u) || u.Password != (pwd ?? ""))
            {
                bean.status = 0;
                return bean;
            }
            Office office = offices.FirstOrDefault(o => o.Code == u.Office);
            if (office == null)
            {
                bean.status = 4;
                bean.officeCode = u.Office;
                return bean;
            }
            bean.status = 1;
            bean.officeCode = office.Code;
            bean.officeName = office.Name;
            bean.shortName = office.ShortName;
            bean.offices = offices.Select(o => new officeBean { officeCode = o.Code, officeName = o.Name, officeShortName = o.ShortName }).ToArray();
            bean.menuList = u.Permissions;
            return bean;
        }

        materialInfoBean MaterialInfo(string key)
        {
            materialInfoBean m;
            return key != null && materials.TryGetValue(key, out m) ? m : null;
        }

        allCollectionBean QueryCollection(string code, int type, Area a)
        {
            List<materialBoxCollectBean> mbc = new List<materialBoxCollectBean>();
            List<materialTrayCollectBean> mtc = new List<materialTrayCollectBean>();
            List<boxTrayCollectBean> btc = new List<boxTrayCollectBean>();
            if (type == 3)
            {
                mtc = a.Mtc.Where(r => r.tray_code == code).ToList();
                btc = a.Btc.Where(r => r.tray_code == code).ToList();
                HashSet<string> boxes = new HashSet<string>(btc.Select(r => r.box_code));
                mbc = a.Mbc.Where(r => boxes.Contains(r.box_code)).ToList();
            }
            else if (type == 2)
            {
                mbc = a.Mbc.Where(r => r.box_code == code).ToList();
                btc = a.Btc.Where(r => r.box_code == code).ToList();
            }
            else if (type == 1)
            {
                mbc = a.Mbc.Where(r => r.code == code).ToList();
                mtc = a.Mtc.Where(r => r.code == code).ToList();
                HashSet<string> boxes = new HashSet<string>(mbc.Select(r => r.box_code));
                btc = a.Btc.Where(r => boxes.Contains(r.box_code)).ToList();
            }
            foreach (boxTrayCollectBean b in btc)
            {
                b.box_num_total = a.Mbc.Where(r => r.box_code == b.box_code).Sum(r => r.num);
            }
            return new allCollectionBean { list_mbc = OrNull(mbc), list_mtc = OrNull(mtc), list_btc = OrNull(btc) };
        }

        int MaterialCodeExist2Days(string code)
        {
            DateTime since = DateTime.Now.AddDays(-2);
            Func<string, bool> recent = d => DateTime.ParseExact(d, DateFormat, CultureInfo.InvariantCulture) >= since;
            foreach (Area a in areas.Values)
            {
                if (a.Mbc.Any(r => r.code == code && recent(r.operation_date))) return 1;
                if (a.Mtc.Any(r => r.code == code && recent(r.operation_date))) return 1;
            }
            return 0;
        }

        int QueryBoxFull(string box, Area a)
        {
            List<materialBoxCollectBean> rows = a.Mbc.Where(r => r.box_code == box).ToList();
            if (rows.Count == 0) return 0;
            materialInfoBean m = MaterialOfLabel(rows[0].code);
            if (m == null || m.material_box_count < 1) return 0;
            int content = rows.Sum(r => IsSerial(r.code) ? 1 : r.num);
            return content >= m.material_box_count ? 1 : 0;
        }

        /// <summary>0 when full (the forms read 0 as full), else 1.</summary>
        int QueryTrayBoxFull(string tray, Area a)
        {
            List<boxTrayCollectBean> rows = a.Btc.Where(r => r.tray_code == tray).ToList();
            if (rows.Count == 0) return 1;
            // The tray's material: that of the labels in its boxes, else the SAP code on its box rows.
            HashSet<string> boxes = new HashSet<string>(rows.Select(r => r.box_code));
            materialBoxCollectBean label = a.Mbc.FirstOrDefault(r => boxes.Contains(r.box_code));
            materialInfoBean m = label != null ? MaterialOfLabel(label.code)
                : materials.Values.FirstOrDefault(x => x.material_sap_code == rows[0].material_code);
            if (m == null || m.material_hu_count < 1) return 1;
            return rows.Count >= m.material_hu_count ? 0 : 1;
        }

        int QueryTrayMaterialFull(string tray, Area a)
        {
            int ok;
            return a.IsOk.TryGetValue("3|" + tray, out ok) && ok == 1 && a.TrayHasRows(tray) ? 1 : 0;
        }

        bool GetMaterialBox(materialBoxCollectBean[] rows, Area a, string person)
        {
            if (rows.Any(r => string.IsNullOrEmpty(r.code) || string.IsNullOrEmpty(r.box_code))) return false;
            foreach (materialBoxCollectBean r in rows)
            {
                r.operation_person = person;
                r.operation_date = Now();
                int i = a.Mbc.FindIndex(x => x.box_code == r.box_code && x.code == r.code);
                if (i >= 0) { r.is_ok = a.Mbc[i].is_ok; a.Mbc[i] = r; } else a.Mbc.Add(r);
            }
            return true;
        }

        bool GetMaterialTray(materialTrayCollectBean[] rows, Area a, string person)
        {
            if (rows.Any(r => string.IsNullOrEmpty(r.code) || string.IsNullOrEmpty(r.tray_code))) return false;
            foreach (materialTrayCollectBean r in rows)
            {
                r.operation_person = person;
                r.operation_date = Now();
                int i = a.Mtc.FindIndex(x => x.tray_code == r.tray_code && x.code == r.code);
                if (i >= 0) { r.is_ok = a.Mtc[i].is_ok; a.Mtc[i] = r; } else a.Mtc.Add(r);
            }
            return true;
        }

        bool GetBoxTray(boxTrayCollectBean[] rows, Area a, string person)
        {
            if (rows.Any(r => string.IsNullOrEmpty(r.box_code) || string.IsNullOrEmpty(r.tray_code))) return false;
            foreach (boxTrayCollectBean r in rows)
            {
                r.operation_person = person;
                r.operation_date = Now();
                int i = a.Btc.FindIndex(x => x.tray_code == r.tray_code && x.box_code == r.box_code);
                if (i >= 0) { r.is_ok = a.Btc[i].is_ok; a.Btc[i] = r; } else a.Btc.Add(r);
            }
            return true;
        }

        /// <summary>type 1 material label, 2 box, 3 tray.</summary>
        bool SetIsOK(string code, int type, int ok, Area a)
        {
            a.IsOk[type + "|" + code] = ok;
            bool any = false;
            foreach (materialBoxCollectBean r in a.Mbc.Where(r => (type == 1 && r.code == code) || (type == 2 && r.box_code == code)))
            {
                r.is_ok = ok; any = true;
            }
            foreach (materialTrayCollectBean r in a.Mtc.Where(r => (type == 1 && r.code == code) || (type == 3 && r.tray_code == code)))
            {
                r.is_ok = ok; any = true;
            }
            foreach (boxTrayCollectBean r in a.Btc.Where(r => (type == 2 && r.box_code == code) || (type == 3 && r.tray_code == code)))
            {
                r.is_ok = ok; any = true;
            }
            return any;
        }

        /// <summary>1 material, 2 box (its labels), 5 box (its tray), 3 tray, 4 tray and the labels
        /// of the boxes on it.</summary>
        int DelCollection(int mode, string code, Area a)
        {
            int removed = 0;
            switch (mode)
            {
                case 1:
                    removed += a.Mbc.RemoveAll(r => r.code == code) + a.Mtc.RemoveAll(r => r.code == code);
                    break;
                case 2:
                    removed += a.Mbc.RemoveAll(r => r.box_code == code);
                    break;
                case 5:
                    removed += a.Btc.RemoveAll(r => r.box_code == code);
                    break;
                case 3:
                case 4:
                    if (mode == 4)
                    {
                        HashSet<string> boxes = new HashSet<string>(a.Btc.Where(r => r.tray_code == code).Select(r => r.box_code));
                        removed += a.Mbc.RemoveAll(r => boxes.Contains(r.box_code));
                    }
                    removed += a.Mtc.RemoveAll(r => r.tray_code == code) + a.Btc.RemoveAll(r => r.tray_code == code);
                    break;
            }
            return removed > 0 ? 1 : 0;
        }

        /// <summary>type 1 material label, 2 box, 3 tray. 1: the new code already has rows;
        /// 2: the old one has none; 0: replaced.</summary>
        int ReplaceCollection(int type, string old, string neu, Area a)
        {
            if (HasRows(type, neu, a)) return 1;
            if (!HasRows(type, old, a)) return 2;
            foreach (materialBoxCollectBean r in a.Mbc)
            {
                if (type == 1 && r.code == old) r.code = neu;
                if (type == 2 && r.box_code == old) r.box_code = neu;
            }
            foreach (materialTrayCollectBean r in a.Mtc)
            {
                if (type == 1 && r.code == old) r.code = neu;
                if (type == 3 && r.tray_code == old) r.tray_code = neu;
            }
            foreach (boxTrayCollectBean r in a.Btc)
            {
                if (type == 2 && r.box_code == old) r.box_code = neu;
                if (type == 3 && r.tray_code == old) r.tray_code = neu;
            }
            int ok;
            if (a.IsOk.TryGetValue(type + "|" + old, out ok))
            {
                a.IsOk.Remove(type + "|" + old);
                a.IsOk[type + "|" + neu] = ok;
            }
            return 0;
        }

        static bool HasRows(int type, string code, Area a)
        {
            switch (type)
            {
                case 1: return a.Mbc.Any(r => r.code == code) || a.Mtc.Any(r => r.code == code);
                case 2: return a.Mbc.Any(r => r.box_code == code) || a.Btc.Any(r => r.box_code == code);
                case 3: return a.TrayHasRows(code);
                default: return false;
            }
        }

        int QueryMaterialCodeNum(string code, Area a)
        {
            materialBoxCollectBean mb = a.Mbc.FirstOrDefault(r => r.code == code);
            if (mb != null) return mb.num;
            materialTrayCollectBean mt = a.Mtc.FirstOrDefault(r => r.code == code);
            return mt != null ? mt.num : -1;
        }

        int UpdateMaterialCodeNum(string code, int num, Area a)
        {
            bool any = false;
            foreach (materialBoxCollectBean r in a.Mbc.Where(r => r.code == code)) { r.num = num; any = true; }
            foreach (materialTrayCollectBean r in a.Mtc.Where(r => r.code == code)) { r.num = num; any = true; }
            return any ? 1 : 0;
        }

        string UpLoadDate(string tray, string shelf, Area a)
        {
            if (!a.TrayHasRows(tray)) return "托盘" + tray + "没有绑定关系";
            a.Shelf[tray] = shelf;
            return "上传成功：托盘" + tray + "货架" + shelf;
        }
    }
}
