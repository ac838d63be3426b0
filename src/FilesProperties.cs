using System;
using System.Windows.Forms;

namespace DalteLin
{
    public partial class FilesProperties : Form
    {
        /// <summary>
        /// Stays 0 until set_attibutes runs, so calling get_attributes first returns only the bits
        /// of the ticked boxes.
        /// </summary>
        private ushort attributes = 0;

        public FilesProperties()
        {
            InitializeComponent();
        }

        // Only the bits behind the check boxes change; the others are returned as they were set.
        public void set_attibutes(string name, ushort attributes)
        {
            this.attributes = attributes;
            txtName.Text = name;
            chkReadOnly.Checked = (attributes & (ushort)Interface.StrFileAttributes.ReadOnly) != 0;
            chkHidden.Checked = (attributes & (ushort)Interface.StrFileAttributes.Hidden) != 0;
            chkSystem.Checked = (attributes & (ushort)Interface.StrFileAttributes.System) != 0;
            chkArchive.Checked = (attributes & (ushort)Interface.StrFileAttributes.Archive) != 0;
        }

        public ushort get_attributes()
        {
            ushort mask = (ushort)(Interface.StrFileAttributes.ReadOnly | Interface.StrFileAttributes.Hidden | Interface.StrFileAttributes.System | Interface.StrFileAttributes.Archive);
            // The four bits are cleared first so that an unticked box turns its bit off; OR alone
            // could only add bits.
            ushort result = (ushort)(attributes & ~mask);
            if (chkReadOnly.Checked) result |= (ushort)Interface.StrFileAttributes.ReadOnly;
            if (chkHidden.Checked) result |= (ushort)Interface.StrFileAttributes.Hidden;
            if (chkSystem.Checked) result |= (ushort)Interface.StrFileAttributes.System;
            if (chkArchive.Checked) result |= (ushort)Interface.StrFileAttributes.Archive;
            return result;
        }
    }
}
