using System;

namespace TalriTec.FancyAmf
{
    /// <summary>
    /// A data file of the context is loaded: which, and how many of how many.
    /// </summary>
    public class AmfDownloadedEventArgs : EventArgs
    {
        /// <summary>
        /// Downloaded counts completed files, starting at 1 on the first event; Total is the number
        /// of distinct property types counted when loading began.
        /// </summary>
        public AmfDownloadedEventArgs(string fileName, int downloaded, int total)
        {
            FileName = fileName;
            Downloaded = downloaded;
            Total = total;
        }

        public string FileName { get; private set; }
        public int Downloaded { get; private set; }
        public int Total { get; private set; }
    }
}
