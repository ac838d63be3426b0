/*
 * Adds no members; the constructor passes the object array to ICBase.
 */
using static DalteLin.Interface;


namespace DalteLin
{
    class ICData : ICBase
    {
        public ICData(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
            
        }
    }
}
