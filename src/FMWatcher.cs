/*
 * Keeps ten categorised lists of FileManager.FMGR entries and polls for changes. While it runs, a
 * repeating five-second timer raises WatcherRequest(true), and ListWatcherUpdate compares a
 * freshly built set of lists with the stored one. Only list lengths are compared, and any list
 * whose length differs is refilled in place.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace DalteLin
{
    class FMWatcher
    {
        private List<FileManager.FMGR> wtch_folder_list, wtch_txt_list, wtch_bin_list, wtch_csv_list, wtch_doc_list,
                wtch_docx_list, wtch_xls_list, wtch_xlsx_list, wtch_pdf_list, wtch_other_list;
        /// <summary>
        /// The same ten lists in a fixed order: folder, txt, bin, csv, doc, docx, xls, xlsx, pdf,
        /// other. ListWatcherUpdate matches incoming lists by this index.
        /// </summary>
        private List<FileManager.FMGR>[] watcher_list_array;


        /// <summary>
        /// Starts disabled; WatcherStart and WatcherStop only toggle Enabled, and GetWatcherState
        /// reads it.
        /// </summary>
        private System.Timers.Timer watcher_timer;


        public FMWatcher()
        {
            watcher_timer = new System.Timers.Timer();
            watcher_timer.Enabled = false;
            watcher_timer.Interval = 5000;
            watcher_timer.AutoReset = true;
            watcher_timer.Elapsed += watcher_timer_Elapsed;

            wtch_folder_list = new List<FileManager.FMGR>();
            wtch_txt_list = new List<FileManager.FMGR>();
            wtch_bin_list = new List<FileManager.FMGR>();
            wtch_csv_list = new List<FileManager.FMGR>();
            wtch_doc_list = new List<FileManager.FMGR>();
            wtch_docx_list = new List<FileManager.FMGR>();
            wtch_xls_list = new List<FileManager.FMGR>();
            wtch_xlsx_list = new List<FileManager.FMGR>();
            wtch_pdf_list = new List<FileManager.FMGR>();
            wtch_other_list = new List<FileManager.FMGR>();
            watcher_list_array = new List<FileManager.FMGR>[] { wtch_folder_list, wtch_txt_list, wtch_bin_list, wtch_csv_list, wtch_doc_list,
                wtch_docx_list, wtch_xls_list, wtch_xlsx_list, wtch_pdf_list, wtch_other_list };
        }

        public void WatcherStart()
        {
            watcher_timer.Enabled = true;
        }

        public void WatcherStop()
        {
            watcher_timer.Enabled = false;
        }

        public bool GetWatcherState()
        {
            return watcher_timer.Enabled;
        }

        /// <summary>
        /// Returns false with nothing changed when either array is null or the incoming array's
        /// length differs from the stored ten.
        /// </summary>
        public bool ListWatcherUpdate(List<FileManager.FMGR>[] list_array_new)
        {
            if ((watcher_list_array == null) || (list_array_new == null) || (list_array_new.Length != watcher_list_array.Length))
                return false;
            bool result = false;
            bool[] list_changed = new bool[watcher_list_array.Length];
            // Compares counts only, so a list going from {a, b} to {a, c} counts as unchanged and
            // keeps its old entries, while {a, b} to {a} is copied over and makes the result true.
            for (int i = 0; i < watcher_list_array.Length; i++)
                if (watcher_list_array[i].Count != list_array_new[i].Count)
                {
                    list_changed[i] = true;
                    result = true;
                    // The stored List objects are cleared and refilled rather than swapped, so the
                    // array and the named fields keep pointing at the same instances.
                    watcher_list_array[i].Clear();
                    for (int j = 0; j < list_array_new[i].Count; j++)
                        watcher_list_array[i].Add(list_array_new[i].ElementAt(j));
                }
            return result;
        }



        #region WatcherRequestEvent
        public event Action<bool> WatcherRequest;
        #endregion

        #region WatcherChangeDetectedEvent
        public event Action<bool> WatcherChangeDetected;
        #endregion

        /// <summary>
        /// Handlers run on the timer's thread, not the UI thread, every 5000 ms until WatcherStop.
        /// </summary>
        private void watcher_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (WatcherRequest != null)
                WatcherRequest(true);
        }
    }
}
