/*
 * Picks the Chinese or English text by the UI culture: zh, zh-CN or zh-TW give Chinese, and any
 * other culture gives English.
 */
using System.Threading;

namespace MultiLanguage
{
    public static class Language
    {
        /// <summary>
        /// 按当前界面语言选择中文或英文文本
        /// </summary>
        public static string GetString(string zh, string en)
        {
            return Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh") ? zh : en;
        }
    }
}
