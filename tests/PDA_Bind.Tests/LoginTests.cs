/*
 * Runs Form_Login through Driver and checks the message boxes seen and the login state that
 * XLFunctions holds afterwards. The first step of each test sets the service list, so it takes
 * effect after the login form is shown and before F1 submits. The third test needs no Service
 * because both of its addresses fail.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace PDA_Bind.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Only direct children of the form are looked at. The names are sorted so the comparison
        /// does not depend on control order.
        /// </summary>
        private static string[] EnabledButtons(Form menu)
        {
            List<string> names = new List<string>();
            foreach (Control c in menu.Controls)
            {
                if (c is Button && c.Enabled)
                {
                    names.Add(c.Name);
                }
            }
            names.Sort();
            return names.ToArray();
        }

        [Fact]
        public void GoodUserOpensMenuWithButtonsOfPermissions()
        {
            using (Service service = new Service())
            {
                string[] enabled = null;
                // The last step runs on whatever form is on top after F1, which is the menu when
                // login succeeds.
                Driver d = new Driver()
                    .Do(f => Service.Use(service.Url))
                    .Type("txt_user", "query").Type("txt_pwd", "123456").Key(Keys.F1)
                    .Do(f => enabled = EnabledButtons(f));
                d.Run(new Form_Login());
                Assert.Empty(d.Messages);
                Assert.Equal(new[] { "bt_exit", "bt_query_menu" }, enabled);
                Assert.Equal("2100", XLFunctions.LoginAreaCode);
                Assert.Equal("一厂", XLFunctions.LoginShortArea);
                Assert.Equal(3, XLFunctions.OfficeInfoList.Count);
                // Maps an office short name to its area code, using the three-entry office list
                // loaded at login.
                Assert.Equal("2200", XLFunctions.QueryLoginAreaCode("二厂"));
            }
        }

        [Fact]
        public void WrongPasswordAndOfficeOutsideListOpenNothing()
        {
            using (Service service = new Service())
            {
                // Both attempts use the same login form. The final step checks that no other form
                // came on top.
                Driver d = new Driver()
                    .Do(f => Service.Use(service.Url))
                    .Type("txt_user", "admin").Type("txt_pwd", "wrong").Key(Keys.F1)
                    .Type("txt_user", "guest").Type("txt_pwd", "123456").Key(Keys.F1)
                    .Do(f => Assert.IsType<Form_Login>(f));
                d.Run(new Form_Login());
                Assert.Equal(new[] { "登录失败，用户名或密码错误", "工厂代码没有权限" }, d.Messages);
            }
        }

        [Fact]
        public void EmptyUserIsRefusedAndNoServiceGivesSystemFault()
        {
            // The empty user is refused before any service call. The admin attempt then fails at
            // both addresses in list order before the last message.
            Driver d = new Driver()
                .Do(f => Service.Use("http://127.0.0.1:9/a", "http://127.0.0.1:9/b"))
                .Type("txt_user", "").Key(Keys.F1)
                .Type("txt_user", "admin").Type("txt_pwd", "123456").Key(Keys.F1)
                .Do(f => Assert.IsType<Form_Login>(f));
            d.Run(new Form_Login());
            Assert.Equal(new[]
            {
                "请输入用户名",
                "http://127.0.0.1:9/a服务无法连接，联系相关人员处理。现在切换至另一个服务处理",
                "http://127.0.0.1:9/b服务无法连接，联系相关人员",
                "系统故障，请联系管理员",
            }, d.Messages);
        }
    }
}
