using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    // The game content. content/*.json are the files of the data path, one a table named like the table's file
    // (clientSettings.json is both the client's settings and a table); content/data/ holds the asset files the
    // tables name (bundles, skeletons, images) under shared/data/; content/server/ what only the server keeps (the
    // tickets a new user gets, the admin panel's account). JSON is served as AMF3; contextConfig.amf and dataFiles.amf
    // are made here from the files' names, mtimes and sizes. The room editor's data path serves the same tables. A table
    // the admin panel saves is written to the saved folder (run/server/ under the current folder) and read from there on.
    sealed class Content
    {
        public const string DataPath = "shared/web/ru/";
        public const string EditorDataPath = "shared/ed/";
        const string AssetPath = "shared/data/";
        const string ContextConfig = "contextConfig.amf";

        readonly string folder, saved;
        readonly int httpPort;
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        Dictionary<string, string> assetFiles = new Dictionary<string, string>();

        public TypedList Tickets { get; private set; }
        public TypedMap AdminAccount { get; private set; }

        // settings.timeCheatThreshold: how far (seconds) a client's clock may move against the server's between commands.
        public double TimeCheatThreshold { get; private set; }

        Content(string folder, string saved, int httpPort)
        {
            this.folder = folder;
            this.saved = saved;
            this.httpPort = httpPort;
        }

        public static Content Load(string folder, string saved, int httpPort)
        {
            var content = new Content(folder, saved, httpPort);
            content.Read_();
            return content;
        }

        void Read_()
        {
            var files = new Dictionary<string, byte[]>();
            var tables = new TypedMap();
            long newest = 0;
            foreach (var shipped in Directory.GetFiles(folder, "*.json"))
            {
                var path = Table_(Path.GetFileName(shipped));
                var name = Path.GetFileNameWithoutExtension(path) + ".amf";
                var bytes = AMF3.Encode(ReadJson(path));
                var mtime = UnixTime_(path);
                files[name] = bytes;
                newest = Math.Max(newest, mtime);
                tables[name] = FileEntry_(mtime, bytes.Length);
            }

            // dataFiles.amf: each asset file by its path with the ?ux= version the update manager downloads, and its size.
            var assets = new TypedMap();
            var assetFiles = new Dictionary<string, string>();
            var data = Path.Combine(folder, "data");
            if (Directory.Exists(data))
            {
                foreach (var path in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
                {
                    var name = AssetPath + Path.GetRelativePath(data, path).Replace(Path.DirectorySeparatorChar, '/');
                    assetFiles[name] = path;
                    assets[name + "?ux=" + UnixTime_(path)] = new FileInfo(path).Length;
                }
            }
            var dataFiles = new TypedMap();
            dataFiles["files"] = assets;
            files["dataFiles.amf"] = AMF3.Encode(dataFiles);

            // contextConfig.amf lists itself: its size is found by encoding until it no longer changes.
            var config = new TypedMap();
            config["infoPortalUri"] = string.Empty;
            config["files"] = tables;
            config["path"] = DataPath;
            config["gameUri"] = "http://127.0.0.1:" + httpPort + "/";
            config["timezoneOffset"] = 0L;
            config["lang"] = "ru";
            byte[] encoded = null;
            for (var size = 0; encoded == null || encoded.Length != size; )
            {
                size = encoded == null ? 0 : encoded.Length;
                tables[ContextConfig] = FileEntry_(newest, size);
                encoded = AMF3.Encode(config);
            }
            files[ContextConfig] = encoded;
            this.files = files;
            this.assetFiles = assetFiles;

            var tickets = Path.Combine(folder, "server", "tickets.json");
            Tickets = File.Exists(tickets) ? ReadJson(tickets).List : new TypedList();
            AdminAccount = ReadJson(Path.Combine(folder, "server", "admin.json")).Map;
            var settings = Path.Combine(folder, "settings.json");
            TimeCheatThreshold = File.Exists(settings) ? ReadJson(settings)["timeCheatThreshold"].Double : 0;
        }

        // A table's file: the saved one if the admin panel saved it, else the shipped one.
        string Table_(string file)
        {
            var path = Path.Combine(saved, file);
            return File.Exists(path) ? path : Path.Combine(folder, file);
        }

        public bool HasTable(string table)
        {
            return File.Exists(Path.Combine(folder, table + ".json"));
        }

        // The admin panel's save: each row by its id gets the values (as the form sends them, strings) in the type its
        // field has (a new row or field: a string); the table is written to the saved folder and served from then on.
        public void Save(string table, IDictionary<string, Dictionary<string, string>> rows)
        {
            lock (folder)
            {
                var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                var json = JsonNode.Parse(File.ReadAllText(Table_(table + ".json")), null, options).AsObject();
                foreach (var row in rows)
                {
                    var values = json[row.Key] as JsonObject;
                    if (values == null)
                    {
                        json[row.Key] = values = new JsonObject { ["id"] = long.Parse(row.Key, CultureInfo.InvariantCulture) };
                    }
                    foreach (var value in row.Value)
                    {
                        values[value.Key] = Typed_(values[value.Key], value.Value);
                    }
                }
                Directory.CreateDirectory(saved);
                var write = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                File.WriteAllText(Path.Combine(saved, table + ".json"), json.ToJsonString(write));
                Read_();
            }
        }

        static JsonNode Typed_(JsonNode old, string value)
        {
            switch (old == null ? JsonValueKind.String : old.GetValueKind())
            {
                case JsonValueKind.Number:
                    var number = double.Parse(value, CultureInfo.InvariantCulture);
                    var whole = old.ToJsonString().IndexOfAny(new[] { '.', 'e', 'E' }) < 0;
                    return JsonNode.Parse(whole ? ((long)number).ToString(CultureInfo.InvariantCulture) : number.ToString("0.0##############", CultureInfo.InvariantCulture));
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return JsonValue.Create(value == "1" || value == "true");
                default:
                    return JsonValue.Create(value);
            }
        }

        // A file of the data path by its name (the ?ux= version is not part of it).
        public byte[] DataFile(string name)
        {
            byte[] bytes;
            return files.TryGetValue(name, out bytes) ? bytes : null;
        }

        // An asset file by its path (the ?ux= version is not part of it).
        public byte[] AssetFile(string path)
        {
            string file;
            return assetFiles.TryGetValue(path, out file) ? File.ReadAllBytes(file) : null;
        }

        static long UnixTime_(string path)
        {
            return new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeSeconds();
        }

        static TypedMap FileEntry_(long mtime, long size)
        {
            var info = new TypedMap();
            info["mtime"] = mtime;
            info["size"] = size;
            return info;
        }

        public static TypedValue ReadJson(string path)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (var doc = JsonDocument.Parse(File.ReadAllText(path), options))
            {
                return FromJson(doc.RootElement);
            }
        }

        // JSON numbers written as integers become AMF integers, any other number a double; objects maps, arrays lists.
        static TypedValue FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var map = new TypedMap();
                    foreach (var p in e.EnumerateObject())
                    {
                        map[p.Name] = FromJson(p.Value);
                    }
                    return map;
                case JsonValueKind.Array:
                    var list = new TypedList();
                    foreach (var item in e.EnumerateArray())
                    {
                        list.Add(FromJson(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    var raw = e.GetRawText();
                    long l;
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return TypedValue.Undefined;
            }
        }
    }
}
