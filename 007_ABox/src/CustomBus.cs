/*
 * Bus used for unrecognized BusType values, adding nothing to its base.
 */
using System.Xml;

namespace ABox
{
    public class CustomBus : BusBase
    {
        public CustomBus(XmlDocument _xmlBus)
            :base(_xmlBus)
        {

        }
    }
}
