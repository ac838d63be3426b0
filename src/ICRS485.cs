/*
 * Adds no members; the constructor passes the object array to ICBase.
 */
using static DalteLin.Interface;

namespace DalteLin
{
    class ICRS485 : ICBase
    {
        public ICRS485(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
