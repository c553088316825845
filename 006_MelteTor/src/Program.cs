/*
 * Starts the Windows Forms application. It sends UI-thread exceptions and other unhandled
 * exceptions to error message boxes, then applies command-line options to Appconfig. Next it calls
 * Appconfig.Init and sets the language, and finally runs MainForm until that form closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MelteTor.Common;
using MelteTor.WinForms;

namespace MelteTor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
			//设置应用程序处理异常方式：ThreadException处理
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            //处理UI线程异常
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            //处理非UI线程异常
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            //解析参数
            ParseArgs(args);

            // Runs after ParseArgs, so any SetToolMode or SetLang values from the command line
            // have already been handed to Appconfig when Init is called.
            Appconfig.Init();
            //设置默认的语言
            MultiLanguage.SetNationFromRegedit();
            Application.EnableVisualStyles();
            // WinForms needs this call before the first window is created, so it stays ahead of
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Reads arguments as keyword/value pairs, for example "SetTool X SetLang Y". Each keyword
        /// takes the next argument through ++i, so the loop skips over that value.
        /// </summary>
        private static void ParseArgs(string[] args)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] == "SetTool")
                {
                    Appconfig.SetToolMode(args[++i]);
                }

                else if (args[i] == "SetLang")
                {
                    Appconfig.SetLang(args[++i]);
                }
                else
                {
                    // An unknown token stops parsing, but options already applied stay in effect
                    // and startup goes on.
                    MessageBox.Show("Invalid extension name!\r\n" + args[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// 处理UI线程异常
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string str = GetExceptionMsg(e.Exception, e.ToString());
            MessageBox.Show(str, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 处理非UI线程异常
        /// </summary>        
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // When ExceptionObject is not an Exception, the cast gives null and the event args'
            // ToString text is shown instead.
            string str = GetExceptionMsg(e.ExceptionObject as Exception, e.ToString());
            MessageBox.Show(str, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 生成自定义异常消息
        /// </summary>
        /// <param name="ex">异常对象</param>
        /// <param name="backStr">备用异常消息：当ex为null时有效</param>
        /// <returns>异常字符串文本</returns>
        static string GetExceptionMsg(Exception ex, string backStr)
        {
            // Only the message is reported, with no stack trace or inner exception.
            StringBuilder sb = new StringBuilder();
            if (ex != null)
            {
                sb.AppendLine("【异常信息】：" + ex.Message);
            }
            else
            {
                sb.AppendLine("【未处理异常】：" + backStr);
            }
            return sb.ToString();
        }
    }
}
