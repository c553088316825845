// 仅被引用、未使用其中任何类型的命名空间
namespace UNOLib { }
namespace 日志操作 { }
namespace XNetClient.Net { }
namespace I_MultiLanguage { }
namespace COBox.By_System { }
namespace COBox.ScanDevices { }
namespace COBox.COBox配置程序.UI层.EdsCfgBin { }
