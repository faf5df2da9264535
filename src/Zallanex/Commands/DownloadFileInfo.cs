using System;

namespace Zallanex.Commands
{
    // A file for DownloadFilesAsyncCmd: where from, where to, its expected length, and how its download went.
    public class DownloadFileInfo
    {
        public DownloadFileInfo(Uri address, string fileName, long fileLength) {
            Address = address;
            FileName = fileName;
            FileLength = fileLength;
        }

        public Uri Address { get; private set; }

        public string FileName { get; private set; }

        public long FileLength { get; private set; }

        /// <summary>
        /// Holds the message of the latest failed attempt; a later success does not clear it.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Retries used so far, compared against the command's RetryCount.
        /// </summary>
        public int RetryCount { get; set; }
    }
}
