using System.Windows.Forms;
using Xunit;
namespace miniAlert.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void LoginFillsStatics()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                DialogResult r = TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes);
                Assert.True(r == DialogResult.OK, boxes.All);
            }
            Assert.Equal("张三", Form1.g_userName2);
            server.Stop();
        }
    }
}
