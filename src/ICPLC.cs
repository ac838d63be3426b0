namespace DalteLin
{
    class ICPLC : ICBase
    {
        /// <summary>
        /// Adds no behaviour of its own; get and set come from ICBase.
        /// </summary>
        public ICPLC(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
