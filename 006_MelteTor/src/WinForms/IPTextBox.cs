using System.Windows.Forms;

namespace MelteTor.WinForms
{
    /// <summary>
    /// IP地址输入框（ConfigParaFrom 用 IPAddress.TryParse 校验输入）
    /// </summary>
    public class IPTextBox : TextBox
    {
    }
}
