namespace DalteLin
{
    class ICRF : ICBase
    {
        /// <summary>
        /// Adds no behaviour of its own; get and set come from ICBase.
        /// </summary>
        public ICRF(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
