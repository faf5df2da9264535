using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServerStandIn
{
    // The data server ("adminka") over HTTP: auth.php, the files of the data paths and the asset files, payment.php, the
    // admin panel admin/, and its root (the room editor checks the server is reachable).
    sealed class DataServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly int tcpPort;
        readonly Content content;
        readonly Users users;
        readonly GameServer owner;
        readonly AdminPanel admin;
        Thread thread;

        public DataServer(int httpPort, int tcpPort, Content content, Users users, GameServer owner)
        {
            this.tcpPort = tcpPort;
            this.content = content;
            this.users = users;
            this.owner = owner;
            admin = new AdminPanel(content);
            listener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen_) { IsBackground = true, Name = "GameServer HTTP" };
            thread.Start();
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }

        void Listen_()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle_(context));
            }
        }

        void Handle_(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var body = Answer_(context.Request, response);
                if (body == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    response.ContentType = "application/octet-stream";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[GameServer] " + context.Request.Url + ": " + e);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        byte[] Answer_(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.TrimStart('/');
            if (path == "admin/" && request.HttpMethod == "POST")
            {
                return admin.Answer(request, response);
            }
            if (path == "auth.php" && request.HttpMethod == "GET")
            {
                return AMF3.Encode(GameLogin_(request.QueryString));
            }
            if (path == "payment.php" && request.HttpMethod == "POST")
            {
                string form;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    form = reader.ReadToEnd();
                }
                var reply = new TypedMap();
                reply["status"] = owner.PaymentStatus;
                reply["seq"] = HttpUtility.ParseQueryString(form)["seq"] ?? string.Empty;
                return AMF3.Encode(reply);
            }
            if (request.HttpMethod != "GET")
            {
                return null;
            }
            foreach (var dataPath in new[] { Content.DataPath, Content.EditorDataPath })
            {
                if (path.StartsWith(dataPath, StringComparison.Ordinal))
                {
                    return content.DataFile(path.Substring(dataPath.Length));
                }
            }
            return path.Length == 0 ? new byte[0] : content.AssetFile(path);
        }

        // auth.php?action=gameLogin: a guest login. The client keeps setCookie[...] keys as cookies and sends them back,
        // keeps cid as the support id and initTime as the server time, and connects to the game server named by tcp.
        TypedMap GameLogin_(NameValueCollection query)
        {
            var reply = new TypedMap();
            if (owner.RefuseSignIn || query["action"] != "gameLogin")
            {
                reply["status"] = false;
                reply["error"] = owner.RefuseSignIn ? "Sign-in refused" : "Unknown action";
                return reply;
            }
            var user = users.SignIn(query["setCookie[user]"], query["setCookie[account]"], query["deviceId"]);
            reply["status"] = true;
            reply["initTime"] = Users.Now;
            reply["setCookie[user]"] = user.Id;
            reply["setCookie[account]"] = user.Account;
            reply["cid"] = user.Id;
            reply["tcp"] = "127.0.0.1:" + tcpPort;
            return reply;
        }
    }
}
