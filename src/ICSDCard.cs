/*
 * Derives from ICBase, giving the interface object array to its base constructor.
 */
using System.IO.Ports;
using System.Timers;

namespace DalteLin
{
    class ICSDCard : ICBase
    {
        public ICSDCard(IfaceObj[] ICObjects) : base(ICObjects)
        {
        }
    }
}
