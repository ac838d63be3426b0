/*
 * Adds no members; the constructor passes the object array to ICBase.
 */
using static DalteLin.Interface;

namespace DalteLin
{
    class ICGSM : ICBase
    {
        public ICGSM(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
