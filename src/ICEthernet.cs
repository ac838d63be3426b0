/*
 * Derives from ICBase and passes the interface object array straight to it.
 */
using System.IO.Ports;
using System.Timers;

namespace DalteLin
{
    class ICEthernet : ICBase
    {
        public ICEthernet(IfaceObj[] ICObjects) : base(ICObjects)
        {
        }
    }
}
