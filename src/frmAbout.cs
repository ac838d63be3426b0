using System;
using System.Reflection;
using System.Windows.Forms;

namespace DalteLin
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            lblTitle.Text = AssemblyTitle;
            // GetVersion brings its own leading space, so none is added after the word here.
            lblVersion.Text = "Версия" + GetVersion();
        }

        public string AssemblyTitle
        {
            get
            {
                // Needs an AssemblyTitleAttribute on the assembly; without one the array is empty
                // and index 0 throws.
                return ((AssemblyTitleAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
            }
        }

        /// <summary>
        /// Версия сборки, с ведущим пробелом: frmMain добавляет её к названию в заголовке окна.
        /// </summary>
        public string GetVersion()
        {
            return " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
