namespace DalteLin.Properties
{
    /// <summary>
    /// The program's resource class; the form's images live in frmMain.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("DalteLin.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
