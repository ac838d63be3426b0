/*
 * Derives from ICBase, forwarding the interface object array to the base constructor.
 */
using System.IO.Ports;
using System.Timers;

namespace DalteLin
{
    class ICRF1 : ICBase
    {
        public ICRF1(IfaceObj[] ICObjects) : base(ICObjects)
        {
        }
    }
}
