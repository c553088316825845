/*
 * Public string fields for a device node, with link-flag and card-info settings each split into
 * object, format, number and enable; none is initialised, so all start null.
 */
namespace ABox
{
    public class DeviceNodeTag
    {
        public string interfaceName;
        public string deviceName;
        public string linkFlag;
        public string deviceAddr;
        public string showProtocol;
        public string linklFlagObject;
        public string LinkFlagFormat;
        public string LinkFlagNo;
        public string LinkFlagEnable;
        public string CardInfoObject;
        public string CardInfoFormat;
        public string CardInfoNo;
        public string CardInfoEnable;
    }
}
