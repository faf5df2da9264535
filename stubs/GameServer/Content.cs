using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace GameServerStandIn
{
    // The game content. content/*.json are the files of the data path, one a table named like the table's file
    // (clientSettings.json is both the client's settings and a table); content/data/ holds the asset files the
    // tables name (bundles, skeletons, images) under shared/data/; content/server/ what only the server keeps (the
    // tickets a new user gets). JSON is served as AMF3; contextConfig.amf and dataFiles.amf are made here from the
    // files' names, mtimes and sizes.
    sealed class Content
    {
        public const string DataPath = "shared/web/ru/";
        const string AssetPath = "shared/data/";
        const string ContextConfig = "contextConfig.amf";

        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        readonly Dictionary<string, string> assetFiles = new Dictionary<string, string>();

        public TypedList Tickets { get; private set; }

        // settings.timeCheatThreshold: how far (seconds) a client's clock may move against the server's between commands.
        public double TimeCheatThreshold { get; private set; }

        public static Content Load(string folder, int httpPort)
        {
            var content = new Content();
            var tables = new TypedMap();
            long newest = 0;
            foreach (var path in Directory.GetFiles(folder, "*.json"))
            {
                var name = Path.GetFileNameWithoutExtension(path) + ".amf";
                var bytes = AMF3.Encode(ReadJson(path));
                var mtime = UnixTime_(path);
                content.files[name] = bytes;
                newest = Math.Max(newest, mtime);
                tables[name] = FileEntry_(mtime, bytes.Length);
            }

            // dataFiles.amf: each asset file by its path with the ?ux= version the update manager downloads, and its size.
            var assets = new TypedMap();
            var data = Path.Combine(folder, "data");
            if (Directory.Exists(data))
            {
                foreach (var path in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
                {
                    var name = AssetPath + Path.GetRelativePath(data, path).Replace(Path.DirectorySeparatorChar, '/');
                    content.assetFiles[name] = path;
                    assets[name + "?ux=" + UnixTime_(path)] = new FileInfo(path).Length;
                }
            }
            var dataFiles = new TypedMap();
            dataFiles["files"] = assets;
            content.files["dataFiles.amf"] = AMF3.Encode(dataFiles);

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
            content.files[ContextConfig] = encoded;

            var settings = Path.Combine(folder, "settings.json");
            content.TimeCheatThreshold = File.Exists(settings) ? ReadJson(settings)["timeCheatThreshold"].Double : 0;
            var tickets = Path.Combine(folder, "server", "tickets.json");
            content.Tickets = File.Exists(tickets) ? ReadJson(tickets).List : new TypedList();
            return content;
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
