/*
 * Client-side helpers for calls to a remote web service, with fail-over between service addresses,
 * plus small list, logging and input-check utilities. Every remote wrapper makes a new
 * interService, points it at GetAvailibleServiceURL(), and makes one call. On any exception it
 * shows a MessageBox, logs the error, drops that address from availibleService and retries once on
 * the next address. If the retry also throws, it returns a method-specific failure value.
 * servicesURL must be filled before the first wrapper call, because the shared availibleService
 * list is refilled from it whenever it runs empty. The Add*Array helpers merge scanned records
 * into ArrayLists by key, and LogInfo appends timestamped lines under .\logs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;
using System.Data.OleDb;
using PDA_Bind.interPort;
using System.Collections;
using System.Runtime;

namespace PDA_Bind
{
    /// <summary>
    ///  2010/12/07号添加，该类是该程序的工具类
    /// </summary>
    public class Public_Fuc
    {
        //可用接口地址
        public static List<string> servicesURL= null; //服务相应地址
        /// <summary>
        /// Both lists are static, so all wrappers and all instances share one fail-over state.
        /// servicesURL is the full configured set and stays null until the caller assigns it.
        /// availibleService is the working subset: its first entry is the address in use, and an
        /// entry leaves it only through RemoveURLFromAvailibleUrl.
        /// </summary>
        public static List<string> availibleService = new List<string>();  //当前可用服务接口地址

        /// <summary>
        /// 2010/12/07号添加，该函数返回一个可用的服务接口
        /// </summary>
        /// <returns></returns>
        public static string GetAvailibleServiceURL()
        {
            // Refill happens only when the working list is completely empty, and it copies
            // servicesURL in order. Example: servicesURL = [A, B]. The first call fills [A, B] and
            // returns A. If A is removed the list becomes [B]. If B is then removed it is empty,
            // and the next call refills [A, B] and starts over at A. The foreach reads
            // servicesURL, so it must not be null by the time the list first runs empty.
            if (availibleService.Count <= 0)
            {
                //如果没有处理可用的接口，就重设一遍
                foreach (string url in servicesURL)
                {
                    availibleService.Add(url);
                }
            }

            // This is reached only when servicesURL itself has no entries, so the refill added
            // nothing.
            if (availibleService.Count <= 0)
            {
                return null; //所有的接口都不能用
            }

            // No round-robin is done; the same address is returned until it is removed.
            return availibleService[0]; //把第一个接口传过去
        }

        /// <summary>
        /// 2010/12/07号添加，该函数把无法使用的接口从接口列表中删除
        /// </summary>
        /// <param name="url"></param>
        public static void RemoveURLFromAvailibleUrl(string url)
        {
            // List.Remove deletes only the first equal entry and does nothing if the address is
            // absent. If servicesURL holds the same address twice, one failure leaves the second
            // copy in place.
            availibleService.Remove(url);
        }

        /// <summary>
        /// 2010/12/07号添加，查询20位料箱条码
        /// </summary>
        /// <param name="code">料箱条码</param>
        /// <returns>整数 正数表示有效的盘数，负数表示无效</returns>
        public static int Query20DigistSingleBoxCode(string code, string area)
        {
            // Query20DigistSingleBoxCode is the template for the other wrappers. It makes one
            // attempt on the current address and one retry on the next. The service's own positive
            // or negative result is passed straight back, and -2 is returned only when both
            // attempts throw.
            interService t_service = null;
            try
            {
                t_service = new interService();
                t_service.Url = GetAvailibleServiceURL();
                return t_service.iQuerySeperatorBoxcode(code, area);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    // MessageBox.Show is modal, so this log line is written only after the
                    // operator dismisses the dialog.
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    // Removal must come before the lookup, otherwise GetAvailibleServiceURL would
                    // hand back the same failed address. With [A, B] and A failing, the retry goes
                    // to B. With a single configured address the list empties, is refilled, and
                    // the retry goes to that same address again.
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.iQuerySeperatorBoxcode(code, area);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    // This branch does not remove the retry address, so the next call starts on it
                    // again.
                    return -2;
                }
            }
        }

        /// <summary>
        /// 2010/12/07号添加，获取物料条码对应的物料信息，数量
        /// </summary>
        /// <param name="code">物料条码</param>
        /// <returns>物料信息，错误信息</returns>
        public materialInfoBean GetMaterialInfo(string code)
        {

            // The empty bean made here is what the caller gets when both attempts fail, because
            // neither assignment below runs if its call throws.
            materialInfoBean bean = new materialInfoBean();
            interService t_service = null;

            try
            {
                t_service = new interService();
                t_service.Url = GetAvailibleServiceURL();
                // Only characters 2 to 7 are sent, so code needs at least 7 characters. Example:
                // "A123456X" gives "123456".
                string t_code = code.Substring(1, 6); //取第2位起的6位字符
                bean = t_service.IMaterialInfo(t_code);
                
                return bean;
            }
            catch (Exception error)
            {
                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    string t_code = code.Substring(1, 6);
                    bean = t_service.IMaterialInfo(t_code);
                    return bean;

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员");
                    LogInfo(t_service.Url + "服务都无法使用：" + retryError.Message);
                    // Unlike Query20DigistSingleBoxCode, this branch also drops the second
                    // address. With two addresses both are gone, and the next call refills the
                    // list from servicesURL.
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return bean;
                }
            }
        }


        /// <summary>
        /// 获取一个物料上的所有集合包装
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="area"></param>
        /// <returns></returns>
        public allCollectionBean GetAllCollection(string code, int type, string area)
        {
            // The same attempt, retry and remove pattern applies here. On double failure the
            // caller receives this freshly constructed allCollectionBean rather than null.
            allCollectionBean abean = new allCollectionBean();

            interService t_service = null;

            
            try
            {
                t_service = new interService();
                t_service.Url = GetAvailibleServiceURL();
                abean = t_service.IQueryCollection(code, type, area);
                return abean;
            }
            catch (Exception error)
            {
                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    abean = t_service.IQueryCollection(code, type, area);
                    return abean;

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员");
                    LogInfo(t_service.Url + "服务都无法使用：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return abean;
                }
            }
        }

        /// <summary>
        /// 查询物料条码是否存在
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static int QueryMaterialCodeExist2Day(string code)
        {
            // Here the proxy is built outside the try, so the catch path always has a non-null
            // t_service.
            interService t_service = new interService();
            try
            {
                t_service.Url = GetAvailibleServiceURL();
                return t_service.IMaterialCodeExist2Days(code);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IMaterialCodeExist2Days(code);
                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员");
                    LogInfo(t_service.Url + "服务都无法使用：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    // -2 marks that both attempts threw. Any other value comes from
                    // IMaterialCodeExist2Days itself.
                    return -2;
                }
            }
        }

        #region 日期计算

        /// <summary>
        /// 2010/12/06号添加，返回从1970/1/1 到现在的毫秒数
        /// </summary>
        /// <returns></returns> 
        public static double GetMillionSencond2Now()
        {
            // The difference is taken between two local wall-clock values, so the count includes
            // the local UTC offset. Example: at 1970-01-01 08:00 local time it returns 28,800,000
            // (8 × 3,600,000 ms).
            DateTime lDateTime = System.DateTime.Now;
            DateTime d = new DateTime(1970, 1, 1);
            return lDateTime.Subtract(d).TotalMilliseconds;
        }

        #endregion

        #region 程序工具函数
        public static void AddMaterialToBoxArray(ArrayList list, XLFunctions.struct_material_box material)
        {
            // Linear search for an entry with the same boxcode and material. Only the first match
            // is updated.
            for (int i = 0; i < list.Count; i++)
            {
                XLFunctions.struct_material_box t_material = (XLFunctions.struct_material_box)list[i];
                if (t_material.boxcode == material.boxcode && t_material.material == material.material)
                {
                    // The quantity accumulates while material_sap takes the newer value. Example:
                    // an existing num of 5 plus an incoming num of 3 leaves one entry with num 8.
                    t_material.num += material.num;
                    t_material.material_sap = material.material_sap;
                    //料箱里的数量加上
                    list[i] = t_material;
                    return;
                }
            }

            // No match, so the record is appended. A list filled only through this method
            // therefore holds one entry per boxcode/material pair.
            list.Add(material);
        }

        public static void AddMaterialToTrayArray(ArrayList list, XLFunctions.struct_material_tray material)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Same merge as AddMaterialToBoxArray, keyed on traycode and material instead.
                XLFunctions.struct_material_tray t_material = (XLFunctions.struct_material_tray)list[i];
                if (t_material.traycode == material.traycode && t_material.material == material.material)
                {
                    t_material.num += material.num;
                    t_material.material_sap = material.material_sap;
                    // Besides num and material_sap, the mixed flag is also taken from the incoming
                    // record.
                    t_material.is_mix = material.is_mix; //是否混料，也更新一下
                    //料箱里的数量加上
                    list[i] = t_material;
                    return;
                }
            }

            list.Add(material);
        }

        public static void AddBoxToTrayArray(ArrayList list, XLFunctions.struct_box_tray box)
        {
            for (int i = 0; i < list.Count; i++)
            {
                XLFunctions.struct_box_tray t_box = (XLFunctions.struct_box_tray)list[i];
                // Keyed on traycode and boxcode. Unlike the two methods above, every field is
                // overwritten, so num is replaced, not summed. Example: existing 5 and incoming 3
                // leaves 3.
                if (t_box.traycode == box.traycode && t_box.boxcode == box.boxcode)
                {
                    t_box.is_mix = box.is_mix;
                    t_box.material_sap = box.material_sap;
                    t_box.num = box.num;
                    list[i] = t_box;
                    return;
                }
            }

            list.Add(box);
        }
        #endregion

        /// <summary>
        /// 2010/10/04日添加，物料条码数量从客户端录入
        /// </summary>
        /// <param name="code"></param>
        /// <param name="num"></param>
        /// <returns>整数 返回>=0表示修改后余下的量，<0 表示错误</returns>
        public static int UpdateMaterialCodeNum(string code, int num, string area)
        {
            interService t_service = null;
            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                // The remaining quantity or error code comes straight from IUpdateMaterialCodeNum.
                // -2 is added only when both attempts throw.
                return t_service.IUpdateMaterialCodeNum(code, num, area);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务

                    return t_service.IUpdateMaterialCodeNum(code, num, area);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return -2;
                }
            }
        }

        /// <summary>
        /// 2010/10/04日添加，查询后台配置的物料条码数量
        /// </summary>
        /// <param name="code"></param>
        /// <returns>返回整数 >0表示配置的数量，<0 表示错误 </returns>
        public static int QueryMaterialCodeNum(string code, string area)
        {
            // QueryMaterialCodeNum uses the same fail-over as the other wrappers, but its
            // double-failure value differs.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IQueryMaterialCodeNum(code, area);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务

                    return t_service.IQueryMaterialCodeNum(code, area);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    // The double-failure value here is -3, not the -2 most other wrappers use, so
                    // callers must test for this specific value.
                    return -3;
                }
            }
        }

        /// <summary>
        /// 2010/10/05日更新，把料盘结批数据上传
        /// </summary>
        /// <param name="mtc"></param>
        /// <returns></returns>
        public static bool UploadMaterialTrayCollection(materialTrayCollectBean[] mtc, string area, string name)
        {
            // When both attempts throw, control leaves the inner catch without returning and
            // reaches the final return false.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IGetMaterialTray(mtc, area, name);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IGetMaterialTray(mtc, area, name);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                }

            }
            // Reached only from the inner catch. Both successful paths return the service's own
            // bool.
            return false;
        }
        /// <summary>
        /// 2010/10/05日更新，把料箱结批数据上传
        /// </summary>
        /// <param name="btc"></param>
        /// <returns></returns>
        public static bool UploadBoxTrayCollection(boxTrayCollectBean[] btc, string area, string name)
        {
            // Same structure as UploadMaterialTrayCollection, sending boxTrayCollectBean records
            // through IGetBoxTray.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IGetBoxTray(btc, area, name);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IGetBoxTray(btc, area, name);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);

                }
            }
            // Reached only after both the first call and the retry have thrown.
            return false;
        }

        /// <summary>
        /// 2010/10/06日更新，把料箱结批数据上传
        /// </summary>
        /// <param name="mbc"></param>
        /// <returns></returns>
        public static bool UploadMaterialBoxCollection(materialBoxCollectBean[] mbc, string area, string name)
        {
            // Same upload pattern, but the double-failure false is returned inside the catch
            // rather than after it.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IGetMaterialBox(mbc, area, name);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IGetMaterialBox(mbc, area, name);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return false;

                }
            }
        }

        /// <summary>
        /// 2010/12/15号添加，替换料盘或者料箱
        /// </summary>
        /// <param name="type_new">类型.1</param>
        /// <param name="code_original"></param>
        /// <param name="code_new"></param>
        /// <returns></returns>
        public static int ReplaceCollection(int type_new, string code_original, string code_new, string area, string name)
        {
            // The two codes, the type and the user name go to the service unchanged. -2 on double
            // failure.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IReplaceCollection(type_new, code_original, code_new, area, name);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);

                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IReplaceCollection(type_new, code_original, code_new, area, name);

                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理");
                    LogInfo(t_service.Url + "服务无法连接：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return -2;
                }
            }
        }

        /// <summary>
        /// 2010/12/15号添加，解包料盘或者料箱
        /// </summary>
        /// <param name="m_type"></param>
        /// <param name="code"></param>
        /// <param name="area"></param>
        /// <returns>=0成功，非0错误</returns>
        public static int DelCollection(int m_type, string code, string area)
        {
            // As in QueryMaterialCodeExist2Day, the proxy is created before the try. 0 means
            // success, and -2 is added for double failure.
            interService t_service = new interService();
            try
            {
                t_service.Url = GetAvailibleServiceURL();
                return t_service.IDelCollection(m_type, code, area);

            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IDelCollection(m_type, code, area);
                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员");
                    LogInfo(t_service.Url + "服务都无法使用：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    return -2;
                }
            }
        }

        /// <summary>
        /// 2010/10/02日添加，当点击登录时进行验证，成功则更新该程序的登录名及工厂代码等
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="pwd">密码</param>
        /// <returns>
        /// 
        /// 工厂代码为空 , 返回0 : 登录失败
        /// 工厂代码不为空, 返回1:登录成功
        /// 工厂代码不为空,但代码不在权限范围类 返回4: 工厂代码没有权限
        /// 工厂代码为空 , 返回-1:连接错误
        /// 工厂代码为空 , 返回-2:系统故障，请联系管理员
        /// 
        /// </returns>
        public static factoryBean Login(string user, string pwd)
        {
            // The factoryBean from getOfficeCode carries the status codes listed above. Only the
            // -2 case is built locally.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.getOfficeCode(user, pwd);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员处理。现在切换至另一个服务处理");
                    LogInfo(t_service.Url + "服务无法连接：" + error.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.getOfficeCode(user, pwd);
                }
                catch (Exception retryError)
                {
                    MessageBox.Show(t_service.Url + "服务无法连接，联系相关人员");
                    LogInfo(t_service.Url + "服务都无法使用：" + retryError.Message);
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    // A fresh bean is built because neither service call produced one. Its other
                    // fields keep their defaults, so callers should check status first.
                    factoryBean bean = new factoryBean();
                    bean.status = -2; //登录异常
                    return bean;
                }
            }
        }

        #region 查询集合包装



        /// <summary>
        /// 20101003号添加，检验该盘是否满盘
        /// </summary>
        /// <param name="code"></param>
        /// <param name="area"></param>
        /// <returns>
        /// 整数 >0已经满盘，<0表示错误
        /// </returns>
        public int QueryTrayMaterialFull(string code, string area)
        {
            // These query wrappers are instance methods, so they need a Public_Fuc object even
            // though they use only static state. Here the error is logged before the dialog
            // appears.
            interService t_service = null;

            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IQueryTrayMaterialFull(code, area);
            }
            catch (Exception error)
            {

                try
                {
                    //主服务器连接失败，切换至其他服务器
                    LogInfo(t_service.Url + "无法访问：" + error.Message);
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理，现将切换到另一个服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务

                    return t_service.IQueryTrayMaterialFull(code, area);

                }
                catch (Exception retryError)
                {
                    LogInfo(t_service.Url + "无法访问：" + retryError.Message);
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理，现将切换到另一个服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                }
            }
            // Reached by falling out of the inner catch after both attempts threw.
            return -2;
        }

        /// <summary>
        /// 20101003号添加，检验该箱是否满箱
        /// </summary>
        /// <param name="code"></param>
        /// <param name="area"></param>
        /// <returns>
        /// 整数 >0已经满箱，<0表示错误
        /// </returns>
        public int QueryBoxFull(string code, string area)
        {
            // Any positive value means the box is full. -2 is added for double failure.
            interService t_service = null;
            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IQueryBoxFull(code, area);
            }
            catch (Exception error)
            {

                try
                {
                    LogInfo(t_service.Url + "无法访问：" + error.Message);
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理，现将切换至另一服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IQueryBoxFull(code, area);

                }
                catch (Exception retryError)
                {
                    LogInfo(t_service.Url + "无法访问：" + retryError.Message);
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    // -2 here means only that both addresses failed, not anything about the box
                    // itself.
                    return -2;

                }
            }
        }

        /// <summary>
        /// 20101003号添加，检验该料盘是否满盘
        /// </summary>
        /// <param name="code"></param>
        /// <param name="area"></param>
        /// <returns>
        /// 整数 >0表示满箱数量，<0表示错误
        /// </returns>
        public int QueryTrayBoxFull(string code, string area)
        {
            // Returns the service's full-box count for the tray, or -2 after falling out of the
            // catch.
            interService t_service = null;
            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IQueryTrayBoxFull(code, area);
            }
            catch (Exception error)
            {

                try
                {
                    LogInfo(t_service.Url + "无法访问：" + error.Message);
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理，现将切换至另一服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务
                    return t_service.IQueryTrayBoxFull(code, area);

                }
                catch (Exception retryError)
                {
                    LogInfo(t_service.Url + "无法访问：" + retryError.Message);
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理");
                    RemoveURLFromAvailibleUrl(t_service.Url);
                }

            }
            return -2;
        }
        /// <summary>
        /// 查询该料箱编码对应的类型：1- 固定料盘分装箱；2 – 混装分装箱；3 – 混装料盘装箱
        /// </summary>
        /// <param name="boxcode"></param>
        /// <param name="area"></param>
        /// <returns>
        /// 不同类型的料箱，"-2"表示错误
        /// </returns>
        public static string QueryBoxCodeType(string boxcode, string area)
        {
            // The type comes back as a string, so the failure marker is the string "-2", not a
            // number.
            interService t_service = null;
            try
            {
                t_service = new interService();

                t_service.Url = GetAvailibleServiceURL();
                return t_service.IQueryFixedMaterialBoxCodeType(boxcode, area);
            }
            catch (Exception error)
            {

                try
                {
                    LogInfo(t_service.Url + "无法访问：" + error.Message);
                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理，现将切换到另一个服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务

                    return t_service.IQueryFixedMaterialBoxCodeType(boxcode, area);

                }
                catch (Exception retryError)
                {
                    LogInfo(t_service.Url + "无法访问：" + retryError.Message);
                    MessageBox.Show(t_service.Url + "无法访问，联系相关人员处理");
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    // Callers must compare against the text "-2".
                    return "-2";

                }
            }
        }
        #endregion



        /// <summary>
        /// 将该物料装箱或者装盘的信息更新为OK.或者将该箱或者把的信息更新为OK
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <returns>true :更新OK, false:更新失败</returns>
        public bool set_is_ok(string code, int type, int ok)
        {
            // The area is not a parameter; it is read from XLFunctions.LoginAreaCode at call time,
            // so it reflects whatever login area is current.
            interService t_service = null;

            try
            {
                t_service = new interService();
                t_service.Url = GetAvailibleServiceURL();
                return t_service.ISetIsOK(code, type, ok, XLFunctions.LoginAreaCode);
            }
            catch (Exception error)
            {

                try
                {
                    LogInfo(t_service.Url + "无法访问" + error.Message);

                    //主服务器连接失败，切换至其他服务器
                    MessageBox.Show(t_service.Url + "服务无法访问，联系相关人员处理，现将切换至另一个服务");
                    RemoveURLFromAvailibleUrl(t_service.Url);
                    t_service.Url = GetAvailibleServiceURL(); //获取下一个可用的服务

                    return t_service.ISetIsOK(code, type, ok, XLFunctions.LoginAreaCode);

                }
                catch (Exception retryError)
                {
                    LogInfo(t_service.Url + "无法访问：" + retryError.Message);
                    MessageBox.Show(t_service.Url + "服务无法访问，联系相关人员处理");
                    RemoveURLFromAvailibleUrl(t_service.Url);

                    // false covers both a service-reported failure and the case where both
                    // attempts threw.
                    return false;

                }
            }
        }



        #region 工具方法
        /// <summary>
        /// 写登录名到登录的配置文件中
        /// </summary>
        /// <param name="loginName"></param>
        public static void WriteLoginInfo(string loginName)
        {
            try
            {
                // The path is the directory of the running assembly's first module, so login.ini
                // sits beside the executable regardless of the current directory.
                string curExeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\";

                FileStream lStream = null;
                // The file is created empty first, so the FileMode.Truncate below always finds it.
                if (!File.Exists(curExeDir + "\\login.ini"))
                {
                    lStream = File.Create(curExeDir + "\\login.ini");
                    lStream.Close();
                }

                // Truncate discards previous content, so the file only ever holds the latest user.
                lStream = new FileStream(curExeDir + "\\login.ini", FileMode.Truncate, FileAccess.Write);
                StreamWriter sw = new StreamWriter(lStream);

                // The whole file is this single key=value line.
                sw.WriteLine("lastuser=" + loginName);

                sw.Close();
                lStream.Close();
            }
            catch (Exception ex)
            {
                // Write errors are logged rather than rethrown, so a failed save never blocks
                // login.
                LogInfo("登录文件写入错误：" + ex.Message);
            }

        }

        /// <summary>
        /// 把ListView中的第一行换成另一个颜色，其余行为白色
        /// 一般用于已完成的批次高亮显示
        /// </summary>
        /// <param name="view"></param>
        public static void SetFirstRowBgColor2ListView(ListView view, Color color)
        {
            // An empty ListView is left untouched.
            if (view.Items.Count < 1)
            {
                return;
            }
            // Every row is repainted, so a row highlighted earlier loses its colour once it is no
            // longer first.
            for (int i = 0; i < view.Items.Count; i++)
            {
                ListViewItem item = view.Items[i];
                if (i == 0)
                {
                    item.BackColor = color;
                }
                else
                {
                    item.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// 2010/07/30日添加，该方法用来检验输入的字符串只能是大写字母和数字
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool ISNumDigit(string s)
        {
            // At least one character is required. Only ASCII uppercase letters and digits pass:
            // "AB12" is true, while "ab12", "AB-1" and "" are false.
            return System.Text.RegularExpressions.Regex.IsMatch(s, "^[A-Z0-9]+$");
        }

        /// <summary>
        /// 2010/07/19日添加,记录LOG日志信息
        /// </summary>
        /// <param name="message"></param>
        public static void LogInfo(string message)
        {
            // The path is relative to the process's current directory, unlike WriteLoginInfo,
            // which uses the executable's directory.
            string curExeDir = ".\\logs\\app.log";
            // The folder is created on first use so that the file creation below does not fail.
            bool exists = System.IO.Directory.Exists(".\\logs\\");
            if (!exists)
            {
                System.IO.Directory.CreateDirectory(".\\logs\\");
            }
            // "HH" is the 24-hour clock, so 13:05 and 01:05 stay apart.
            string now = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // LogInfo has no try/catch of its own, so an I/O error here reaches the caller,
            // including code already inside a catch block.
            if (!File.Exists(curExeDir))
            {
                File.Create(curExeDir).Close();
            }
            // Append mode adds to the end, so earlier entries are kept across runs.
            using (FileStream logFile = new FileStream(curExeDir, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(logFile))
                {
                    // Each entry is one line: the timestamp, a space, then the message.
                    sw.WriteLine(now + " " + message);
                    sw.Flush();
                    sw.Close();
                    logFile.Close();
                }
            }

        }

        /// <summary>
        /// ListView里是否存在某一个字符串
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool lv_is_exist(ListView lv, string value)
        {
            // Only the item's Text, the first column, is compared. The comparison is exact and
            // case-sensitive. An empty list returns false.
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查字符串是否是数值类型的
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumeric(string str)
        {
            // Accepts an optional leading minus followed by one or more digits. "-12" and "007"
            // pass, while "1.5", "+3" and "" fail. A null string makes IsMatch throw
            // ArgumentNullException.
            System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(@"^[-]?\d+?\d*$");
            return reg1.IsMatch(str);
        }
        #endregion

    }
}
