/*
 * Groups one instance of each business-layer helper, EdsConfig among them, plus a ushort SO_No
 * starting at zero.
 */
namespace COBox.COBox配置程序.业务层
{
    public class Professions
    {
        public Scan ScanBus = new Scan();
        public Config ConfigCObox = new Config();
        public UIRefresh RefreshUIShow = new UIRefresh();
        public ushort SO_No = 0;
        public CfgClient Comm_CO=new CfgClient();
        public EdsConfig EDSConfig = new EdsConfig();
    }
}
