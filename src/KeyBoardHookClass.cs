/*
 * Declares the platform hook API imported from coredll.dll and installs a low-level keyboard hook
 * whose callback passes each keyboard event on unchanged. The hook handle lives in a static field,
 * so all instances share it, and a second StartHook overwrites the handle from the first.
 */
using System;
using System.Runtime.InteropServices;

namespace PDA_Bind
{
    /// <summary>
    /// C#对系统钩子的API调用和回调函数定义
    /// </summary>
    public class KeyBoardHookClass
    {


        #region 私有变量
        /// <summary>
        /// Handle returned by SetWindowsHookEx, zero until StartHook runs.
        /// </summary>
        private static int hKeyboardHook = 0;
        /// <summary>
        /// Keeps the callback delegate referenced so the garbage collector does not reclaim it
        /// while native code still calls through it.
        /// </summary>
        private KeyBoardHookClass.HookProc KeyboardHookProcedure;
        #endregion

        #region 系统钩子、键盘消息处理常量定义
        public enum HookType : int
        {
            WH_KEYBOARD = 2,
            WH_KEYBOARD_LL = 20
        }
        /// <summary>
        /// Mixes virtual-key codes with window message ids such as WM_KEYDOWN, which match the
        /// wParam the hook callback receives.
        /// </summary>
        public enum KeyValueMap : int
        {
            VK_ESCAPE = 27,
            VK_RETURN = 13,
            VK_APP5 = 0xc5,
            VK_APP2 = 0xc2,
            VK_APP1 = 0xc1,
            VK_TEND = 0x73,
            VK_TTALK = 0x72,
            VK_TVOLUMEUP = 0x75,
            VK_TVOLUMEDOWN = 0x76,
            VK_BACK = 8,
            VK_SHIFT = 0x10,
            VK_TAB = 9,
            VK_TSTAR = 0x77,
            VK_TPOUND = 120,
            WM_KEYDOWN = 0x100,
            WM_KEYUP = 0x101,
            WM_SYSKEYDOWN = 260,
            WM_SYSKEYUP = 0x105
        }
        [StructLayout(LayoutKind.Sequential)]
        public struct KeyMSG
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }
        #endregion

        #region 系统钩子、键盘消息处理 动态链接库函数引入
        [DllImport("coredll.dll")]
        public static extern int SetWindowsHookEx(KeyBoardHookClass.HookType idHook, KeyBoardHookClass.HookProc lpfn, IntPtr hInstance, int threadId);
        [DllImport("coredll.dll")]
        public static extern bool UnhookWindowsHookEx(int idHook);
        [DllImport("coredll.dll")]
        public static extern IntPtr GetModuleHandle(string name);
        [DllImport("coredll.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, ref KeyBoardHookClass.KeyMSG lParam);
        #endregion

        #region 安装、卸载系统钩子
        public void StartHook()
        {
            try
            {

                KeyboardHookProcedure = new KeyBoardHookClass.HookProc(KeyboardHookProc);

                // Hook type 20 is the low-level keyboard hook; a zero module handle and thread id
                // 0 request it across all threads.
                hKeyboardHook = KeyBoardHookClass.SetWindowsHookEx(KeyBoardHookClass.HookType.WH_KEYBOARD_LL, KeyboardHookProcedure, IntPtr.Zero, 0);


            }
            catch (Exception ex)
            {
                // Releases whatever handle is stored before rethrowing with the original details
                // and a failure note appended.
                this.StopHook();
                throw new Exception("" + ex.ToString() + "安装钩子失败.");
            }

        }
        public void StopHook()
        {
            try
            {
                KeyBoardHookClass.UnhookWindowsHookEx(hKeyboardHook);
            }
            catch (Exception ex)
            {
                throw new Exception("" + ex.ToString() + "卸下钩子失败.");
            }
        }
        #endregion

        #region
        public delegate int HookProc(int nCode, int wParam, ref KeyBoardHookClass.KeyMSG lParam);
        #endregion

        #region dll中键盘钩子函数体实现
        /// <summary>
        /// Forwards the event to the next hook in the chain unchanged, so keys still reach
        /// applications.
        /// </summary>
        private int KeyboardHookProc(int nCode, int wParam, ref KeyBoardHookClass.KeyMSG lParam)
        {
            return KeyBoardHookClass.CallNextHookEx(hKeyboardHook, nCode, wParam, ref lParam);
        }
        #endregion
    }
}
