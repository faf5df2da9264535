// Stand-in for the data server's admin panel ("adminka", admin/), as the studio's tools speak it
// (src/AdminkaTools/AdminkaTools.cs, AdminkaHandler): forms posted over HTTP, a session cookie.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace GameServerStandIn
{
    // module=access&action=login with authForm[login] and authForm[password]: the stand-in's own account
    // (content/server/admin.json) gets a session cookie; any other gets the cookie deleted, as PHP deletes one.
    // module=object.<table>&action=save, in a session: each model form[models][n] edits the row its
    // [__params__][id] names with its [values][field]s; the table is saved (see Content.Save).
    sealed class AdminPanel
    {
        const string Cookie = "PHPSESSID";
        static readonly Regex Field = new Regex(@"^form\[models\]\[(\d+)\]\[(__params__|values)\]\[([^\]]+)\]$");

        readonly Content content;
        readonly HashSet<string> sessions = new HashSet<string>();

        public AdminPanel(Content content)
        {
            this.content = content;
        }

        public byte[] Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            if (form["module"] == "access" && form["action"] == "login")
            {
                var account = content.AdminAccount;
                if (form["authForm[login]"] == account["login"].String && form["authForm[password]"] == account["password"].String)
                {
                    var session = Guid.NewGuid().ToString("N");
                    lock (sessions)
                    {
                        sessions.Add(session);
                    }
                    response.AppendHeader("Set-Cookie", Cookie + "=" + session + "; path=/admin/");
                    return Encoding.UTF8.GetBytes("Logged in as " + form["authForm[login]"]);
                }
                response.AppendHeader("Set-Cookie", Cookie + "=deleted; expires=Thu, 01-Jan-1970 00:00:01 GMT; path=/admin/");
                return Encoding.UTF8.GetBytes("Wrong login or password");
            }

            var cookie = request.Cookies[Cookie];
            bool signedIn;
            lock (sessions)
            {
                signedIn = cookie != null && sessions.Contains(cookie.Value);
            }
            var module = form["module"] ?? string.Empty;
            var table = module.StartsWith("object.", StringComparison.Ordinal) ? module.Substring("object.".Length) : null;
            if (!signedIn || table == null || form["action"] != "save" || !content.HasTable(table))
            {
                response.StatusCode = signedIn ? 400 : 403;
                return Encoding.UTF8.GetBytes(signedIn ? "Unknown module or action" : "Log in first");
            }

            var models = new Dictionary<string, Dictionary<string, string>>();
            var ids = new Dictionary<string, string>();
            foreach (string key in form.Keys)
            {
                var match = key == null ? Match.Empty : Field.Match(key);
                if (!match.Success)
                {
                    continue;
                }
                var model = match.Groups[1].Value;
                if (match.Groups[2].Value == "__params__")
                {
                    if (match.Groups[3].Value == "id")
                    {
                        ids[model] = form[key];
                    }
                    continue;
                }
                Dictionary<string, string> values;
                if (!models.TryGetValue(model, out values))
                {
                    models[model] = values = new Dictionary<string, string>();
                }
                values[match.Groups[3].Value] = form[key];
            }
            var rows = new Dictionary<string, Dictionary<string, string>>();
            foreach (var model in models)
            {
                string id;
                if (ids.TryGetValue(model.Key, out id))
                {
                    rows[id] = model.Value;
                }
            }
            content.Save(table, rows);
            return Encoding.UTF8.GetBytes("Saved " + rows.Count + " of " + table);
        }
    }
}
