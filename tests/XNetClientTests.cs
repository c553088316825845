using System.Globalization;
using System.Text;
using System.Threading;
using MultiLanguage;
using XNetClient;
using Xunit;

namespace Tests
{
    public class XNetClientTests
    {
        [Fact]
        public void Crc16IsTheModbusCrcOfTheFirstLenBytes()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789XYZ");
            Assert.Equal(0x4B37, CRC.GetCRC16(data, 9));
        }

        [Fact]
        public void LanguageFollowsTheUiCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("中文", Language.GetString("中文", "English"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("English", Language.GetString("中文", "English"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = old;
            }
        }
    }
}
