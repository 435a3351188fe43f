using System.Windows.Forms;

namespace PDA_Bind
{
    /// <summary>
    /// 二维码打印
    /// </summary>
    partial class Form_Print : Form
    {
       
    }
}
