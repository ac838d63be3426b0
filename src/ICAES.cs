/*
 * Derives from ICBase, handing its interface object array to the base constructor.
 */
using System.IO.Ports;
using System.Timers;

namespace DalteLin
{
    class ICAES : ICBase
    {
        public ICAES(IfaceObj[] ICObjects) : base(ICObjects)
        {
        }
    }
}
