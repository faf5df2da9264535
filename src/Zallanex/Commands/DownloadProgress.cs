namespace Zallanex.Commands
{
    // The bytes DownloadFilesAsyncCmd has received of all its files.
    public class DownloadProgress
    {
        /// <summary>
        /// Finished files by expected length plus the bytes received of the current file. TotalSize
        /// is the sum of expected lengths.
        /// </summary>
        public long BytesReceived { get; set; }

        public long TotalSize { get; set; }
    }
}
