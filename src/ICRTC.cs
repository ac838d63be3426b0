/*
 * Adds no members; the constructor passes the object array to ICBase.
 */
using static DalteLin.Interface;

namespace DalteLin
{
    class ICRTC : ICBase
    {
        public ICRTC(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
