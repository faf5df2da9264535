/*
 * Downloads files one after another with a single WebClient, driven by a queue. Each completion
 * checks the result, including the file size on disk. It puts a failed file back at the end of the
 * queue while its retry budget lasts, then starts the next download. Progress and per-file
 * notifications are posted through Dispatcher.Current rather than invoked inside the WebClient
 * callbacks. An empty queue posts Complete, and Result disposes the command, which clears
 * listeners and cancels the client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using TalriTec;
using TalriTec.Commands;
using TalriTec.Extensions;
using TalriTec.Threading;
using UnityEngine;

namespace Zallanex.Commands
{
    public class DownloadFilesAsyncCmd : Command, IDisposable
    {
        private WebClient webClient_;
        private Queue<DownloadFileInfo> filesQueue_;
        /// <summary>
        /// Sum of expected lengths of files that finished correctly; it is the base that progress
        /// adds the current file's bytes to.
        /// </summary>
        private long bytesReceived_;
        private long totalSize_;

        /// <summary>
        /// Each file gets up to three retries by default.
        /// </summary>
        public DownloadFilesAsyncCmd(DownloadFileInfo[] files) : this(files, 3) {
        }

        public DownloadFilesAsyncCmd(DownloadFileInfo[] files, int retryCount) {
            Files = files;
            RetryCount = retryCount;
        }

        public event Action FileLoaded;

        public event Action<DownloadProgress> FileProgress;

        public DownloadFileInfo[] Files { get; set; }

        public int RetryCount { get; private set; }

        public override void Execute() {
            DownloadFilesAsync_(Files);
        }

        public override void Result() {
            Dispose();
        }

        private void DownloadFilesAsync_(DownloadFileInfo[] files) {
            // An empty array completes at once without creating a WebClient.
            if (files.Length <= 0) {
                Complete();
                return;
            }

            // Each file is counted once, so retries do not grow the total.
            foreach (var info in files)
                totalSize_ += info.FileLength;

            filesQueue_ = new Queue<DownloadFileInfo>(files);
            webClient_ = new WebClient();
            webClient_.DownloadFileCompleted += DownloadFileCompleted_;
            webClient_.DownloadProgressChanged += DownloadProgressChanged_;
            DownloadNextFile_();
        }

        private void DownloadNextFile_() {
            if (filesQueue_.IsEmpty()) {
                Dispatcher.Current.PostTask(Complete);
                return;
            }

            DownloadFileInfo info = filesQueue_.Dequeue();
            // Creates the target folder first so DownloadFileAsync can write into it.
            Directory.CreateDirectory(Path.GetDirectoryName(info.FileName));
            // The info travels as user state so the completion handler knows which file finished.
            webClient_.DownloadFileAsync(info.Address, info.FileName, info);
        }

        private void DownloadProgressChanged_(object sender, DownloadProgressChangedEventArgs e) {
            if (FileProgress == null) return;

            // Completed files plus bytes of the current one: after files of 100 and 200 bytes, 50
            // bytes into the third gives 350 of totalSize_.
            var progressInfo = new DownloadProgress {
                BytesReceived = bytesReceived_ + e.BytesReceived,
                TotalSize = totalSize_,
            };

            // The delegate is captured now, so the posted task calls the handler present at this
            // moment even if FileProgress is cleared before the task runs.
            var progressCallback = FileProgress;
            Dispatcher.Current.PostTask(() => {
                progressCallback.Invoke(progressInfo);
            });
        }

        private void DownloadFileCompleted_(object sender, AsyncCompletedEventArgs e) {
            var error = e.Error;
            var fileInfo = (DownloadFileInfo) e.UserState;

            string errorMessage = null;
            if (error != null)
                errorMessage = string.Format("{0}, {1}", fileInfo.FileName, error.Message);
            if (e.Cancelled)
                errorMessage = string.Format("{0}, {1}", fileInfo.FileName, "Operation was cancelled");
            // A download with no reported error still fails if the file length differs from
            // FileLength; a match is only logged.
            if (string.IsNullOrEmpty(errorMessage)) {
                // safety crutch
                var file = new FileInfo(fileInfo.FileName);
                var sizeLogStr = string.Format("{0}, length {1}, expected {2}", fileInfo.FileName, file.Length, fileInfo.FileLength);
                if (file.Length != fileInfo.FileLength)
                    errorMessage = sizeLogStr;
                else
                    Logger.AddRecord(sizeLogStr, Logger.LoggerLevel.SPECIAL);
            }

            bool complete = true;
            if (!string.IsNullOrEmpty(errorMessage)) {
                Debug.LogError("Unable to download file: " + errorMessage);
                fileInfo.Error = errorMessage;
                // The file's own counter limits retries; with RetryCount 3 and a counter starting
                // at 0, a file is tried at most four times. A cancelled download is never retried.
                if (fileInfo.RetryCount < RetryCount && !e.Cancelled) {
                    // Try to reload failed file
                    ++fileInfo.RetryCount;
                    filesQueue_.Enqueue(fileInfo);
                    complete = false;
                }
            }
            else {
                bytesReceived_ += fileInfo.FileLength;
            }

            // complete stays true when retries run out, so FileLoaded also fires for a file that
            // finally failed, with its Error set.
            if (complete && FileLoaded != null)
                Dispatcher.Current.PostTask(FileLoaded);

            // Dispose nulls webClient_, so a completion that arrives afterwards stops the chain
            // instead of starting another download.
            if (webClient_ != null)
                DownloadNextFile_();
        }

        public void Dispose() {
            FileLoaded = null;
            FileProgress = null;

            if (webClient_ != null) {
                webClient_.CancelAsync();
                webClient_.Dispose();
                webClient_ = null;
            }
        }
    }
}
