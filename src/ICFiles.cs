/*
 * Adds no members; the constructor passes the object array to ICBase.
 */
using static DalteLin.Interface;

namespace DalteLin
{
    class ICFiles : ICBase
    {
        public ICFiles(IfaceObj[] ICObjects) :
            base(ICObjects)
        {

        }
    }
}
