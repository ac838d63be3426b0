/*
 * Dialog for a new folder name: OK is enabled only while the box holds text, disallowed keystrokes
 * are dropped, and the caller reads the text through NewFolderName.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DalteLin
{
    public partial class CreateFolder : Form
    {
        public CreateFolder()
        {
            InitializeComponent();
            btnOK.Enabled = (txtFolderName.TextLength > 0);
        }

        public String NewFolderName
        {
            get
            {
                return txtFolderName.Text;
            }
        }

        private void txtFolderName_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = (txtFolderName.TextLength > 0);
        }

        private void txtFolderName_KeyPress(object sender, KeyPressEventArgs e)
        {
            //цифры, латинница и точка и backspace!
            Regex regex = new Regex(@"[^A-Za-z0-9\s\b\.]");
            // Inside a character class \b is backspace, so editing passes; a match is a disallowed
            // character, and Handled keeps it out of the box.
            if (regex.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }
    }
}
