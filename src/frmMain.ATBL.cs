using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalteLin {
    public partial class frmMain : Form {
        /// <summary>
        /// Экспорт адресной таблицы в файл: строка файла - "номер;значение"
        /// </summary>
        private void btnATBLExport_Click(object sender, EventArgs e) {
            SaveExcelFileDialog.Filter = "Файлы CSV|*.csv|Все файлы|*.*";
            if (SaveExcelFileDialog.ShowDialog() != DialogResult.OK) return;
            try {
                string[] lines = new string[address_table.Rows.Count];
                for (int i = 0; i < lines.Length; i++)
                    lines[i] = address_table.Rows[i]["AddressIndex"] + ";" + address_table.Rows[i]["AddressValue"];
                File.WriteAllLines(SaveExcelFileDialog.FileName, lines, Encoding.ASCII);
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Импорт адресной таблицы из файла, записанного экспортом
        /// </summary>
        private void btnATBLImport_Click(object sender, EventArgs e) {
            OpenExcelFileDialog.Filter = "Файлы CSV|*.csv|Все файлы|*.*";
            if (OpenExcelFileDialog.ShowDialog() != DialogResult.OK) return;
            try {
                string[] lines = File.ReadAllLines(OpenExcelFileDialog.FileName, Encoding.ASCII);
                string[] values = new string[255];
                foreach (string line in lines) {
                    string[] words = line.Split(';');
                    int row;
                    uint value;
                    // The whole file is checked first, so a bad file leaves the table unchanged.
                    if (words.Length != 2 || !int.TryParse(words[0].Trim(), out row) || row < 1 || row > 255 ||
                        (words[1].Trim().Length > 0 && !uint.TryParse(words[1].Trim(), out value))) {
                        MessageBox.Show("Некорректный формат файла таблицы адресов", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    values[row - 1] = words[1].Trim();
                }
                // Empty rows are empty in the ATBL object, as after "Очистить"; the others go in
                // through the grid cell, so gridAddressTable_CellValueChanged stores them.
                device_interface.GetATBLClass().clear((byte)ADR_Table_Iface.GET_SINGLE_TABLE);
                for (int i = 0; i < 255; i++) {
                    address_table.Rows[i]["AddressValue"] = "";
                    if (!string.IsNullOrEmpty(values[i])) gridAddressTable.Rows[i].Cells[1].Value = values[i];
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
