namespace DalteLin
{
    class ICReset : ICBase
    {
        /// <summary>
        /// Adds no behaviour of its own; get and set come from ICBase.
        /// </summary>
        public ICReset(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }
    }
}
