/*
 * Sends commands as HTTP POSTs and splits each response body into length-prefixed AMF arrays. Each
 * send builds a Request whose asynchronous callback stores the parsed arrays on the command and
 * posts command.Sent to Dispatcher.Current. On completion, OnCommandComplete passes every array to
 * the base Dispatch. While connected, a chain of dummy commands keeps running, and closing aborts
 * the pending dummy request.
 */
namespace TalriTec.Net
{
	using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Net;
	using Commands.Net;
    using TalriTec.FileSystem;
    using TalriTec.Threading;
    using TalriTec.Managers;
    using Interlace.Amf;
    using Utils;


	public class HTTPService : Service
    {
        protected class Request
        {
            public HttpWebRequest request;
            public string answer;
            public NetCommand command;

            /// <summary>
            /// Targets the shared static connectionURL. The body is written synchronously and the
            /// response is requested only when data is non-null; with null data nothing is sent and
            /// RequestComplete never runs.
            /// </summary>
            public Request(NetCommand command, byte[] data)
            {
                this.command = command;
                request = (HttpWebRequest)System.Net.WebRequest.Create(connectionURL);
                if (data != null)
                {
                    request.ContentLength = data.Length;
                    request.Method = "POST";
                    request.ContentType = "application/octet-stream";

                    request.KeepAlive = true;
                    request.ProtocolVersion = HttpVersion.Version11;

                    var requestStream = request.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Flush();
                    requestStream.Close();

                    request.BeginGetResponse(new AsyncCallback(RequestComplete), null);
                }
            }
            #region optimisation
            private List<AmfArray> amfArrays = new List<AmfArray>();
            #endregion
            /// <summary>
            /// Runs on the BeginGetResponse callback thread and hands results back through
            /// Dispatcher.Current. A WebException marks the command failed and returns with no
            /// response to close.
            /// </summary>
            private void RequestComplete(object asynchronousResult)
            {
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.EndGetResponse((IAsyncResult)asynchronousResult);
                }
                catch (WebException)
                {
                    command.failed = true;
                    Dispatcher.Current.PostTask(command.Sent);
                    return;
                }
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Stream receiveStream = response.GetResponseStream();
                    byte[] answerBytes = AssetFile.ToBytes(receiveStream);
                    if (answerBytes.Length > 0)
                    {
                        int start = 0;
                        amfArrays.Clear();
                        // The body is a run of frames, each a 4-byte length followed by that many
                        // AMF bytes. For 00 00 00 05 and five more bytes, sizeamf is 5 and start
                        // advances by 9. A short prefix or an overlong length marks the command
                        // failed and drops every frame parsed so far.
                        while (start < answerBytes.Length)
                        {
                            if (answerBytes.Length - start < 4)
                            {
                                command.failed = true;
                                amfArrays.Clear();
                                break;
                            }
                            byte[] sizeofamf = new byte[4];
                            Array.Copy(answerBytes, start, sizeofamf, 0, 4);
                            // Reversing lets BitConverter read the big-endian prefix on a
                            // little-endian host.
                            Array.Reverse(sizeofamf); // peremena mesty
                            int sizeamf = BitConverter.ToInt32(sizeofamf, 0);

                            if (sizeamf < 0 || sizeamf > answerBytes.Length - start - 4)
                            {
                                command.failed = true;
                                amfArrays.Clear();
                                break;
                            }

                            byte[] data = new byte[sizeamf];
                            Array.Copy(answerBytes, start + 4, data, 0, sizeamf);
                            AmfArray arr = AssetFile.Parse(data, false);
                            start = start + sizeamf + 4;
                            amfArrays.Add(arr);
                        }
                        // For an empty body or a failed parse, amfs and amf stay unset; amf is the
                        // first frame.
                        if (amfArrays.Count > 0)
                        {
                            command.amfs = amfArrays.ToArray();
                            command.amf = command.amfs[0];
                        }
                    }
                }
                else
                {
                    command.failed = true;
                }

                response.Close();
                Dispatcher.Current.PostTask(command.Sent);
            }
        }
        HTTPService.Request loopbackRequest;

        public HTTPService(CommandQueue queue) : base(queue)
        {
        }

        override public void Connect()
        {
            // isHTTP is static, so this flag is shared by every Service.
            isHTTP = true;
            connected = true;
            NewDummy();
        }

        override public void CloseConnection()
        {
            // Clearing connected first keeps NewDummy from starting a replacement before the
            // pending dummy request is aborted.
            base.CloseConnection();
            if(loopbackRequest != null)
                loopbackRequest.request.Abort();
        }

        /// <summary>
        /// Each dummy's completion starts the next, so they run one after another until connected
        /// is cleared.
        /// </summary>
        private void NewDummy()
        {
            if (!connected) return;
            var dummy = new HttpDummyCmd();
            dummy.CommandCompleted.Actions += (_) => {
                NewDummy();
            };
            dummy.Start();
        }

        private void OnCommandComplete(object command)
        {
            NetCommand cmd = (NetCommand)command;
            if (cmd.amfs != null)
            {
                for(var i=0; i<cmd.amfs.Length; i++)
                    Dispatch(cmd.amfs[i]);
            }
        }

        override public void Send(byte[] data, NetCommand command)
        {
            // On completion, the command's parsed arrays go through Dispatch in frame order.
            command.CommandCompleted.Actions += OnCommandComplete;
            var req = new HTTPService.Request(command, data);
            // Only the dummy request is kept, so CloseConnection can abort it.
            if(command.dummy)
                loopbackRequest = req;
        }

    }
}
