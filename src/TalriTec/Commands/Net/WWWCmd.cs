/*
 * Downloads a file with Unity's WWW, by GET or by POST with a form, and for bundles can use the
 * cache. It polls every MainUpdate, dispatching nonzero progress values, and on success stores the
 * result in the AssetFile according to its dataType. Build subscribes Destroy to scene changes so
 * that bundles are unloaded. On a failure it marks the file not loaded, calls Error and publishes
 * ServiceResponseErrorEvent.
 */
using TalriTec.BasicEvents;
using TalriTec.Collections;
using TalriTec.Commands.FileSystem;
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using TalriTec.FileSystem;
using TalriTec.Net;
using UnityEngine;

namespace TalriTec.Commands.Net
{
    public class LoadFileWWWCmd : LoadFileCmd
    {
        /// <summary>
        /// True until a form is set through Post or ReadForm.
        /// </summary>
        private bool GET = true;
        public WWW www;
        private WWWForm post;
        /// <summary>
        /// Static prefix shared by all loads and prepended to relative addresses.
        /// </summary>
        public static string host = string.Empty;

        public bool useCache;
        public string address;

        public LoadFileWWWCmd(string url)
        {
            Build(url);
        }

        private WWWForm Post
        {
            get { return post; }
            // Assigning null switches the request back to GET.
            set { post = value; GET = (value == null); }
        }

        public static LoadFileWWWCmd LoadAMF(string url)
        {
            // The initializer sets dataType on the AssetFile that Build created, and AMF data then
            // goes through Convert in the default branch.
            return new LoadFileWWWCmd(url){file = {dataType = DataType.AMF}};
        }


        public void Destroy()
        {
            if (file.dataType == DataType.Bundle)
            {
                file.Destroy();
                if (www != null)
                {
                    if (www.assetBundle)
                    {
						// Unload(true) also destroys objects loaded from the bundle; Dispose runs
						// only when a bundle exists.
						www.assetBundle.Unload(true);
                        www.Dispose();
                    }
                }
                www = null;
            }
        }

        private void Build(string url)
        {
            file = new AssetFile();
            address = url;
            comment = host + url;
            OneSceneOnlyEvent<UnitySceneChangeEvent>.GlobalSubscribe(Destroy);
            // Init must follow the AssetFile creation because it writes file.loadFile.
            Init();
        }

        public void ReadForm(Indexer indexer)
        {
            var form = new WWWForm();
            foreach (var pair in indexer.table)
            {
                // Values are sent as strings via ToString, so a null value throws.
                form.AddField(pair.Key, pair.Value.ToString());
            }
            post = form;
            GET = false;
        }


        private void LoadByWWW()
        {
            // Any address starting with "http", https included, is used as-is, while others get
            // host prepended, e.g. host "cdn/" and "a.png" give "cdn/a.png".
            if (address.StartsWith("http"))
            {
                www = new WWW(address);
            }
            else
            {
                www = new WWW(host + address);
            }
        }

        public override void Execute()
        {
            if (GET)
            {
                if (useCache)
                {                    
                    if (file != null && file.dataType == DataType.Bundle)
                    {
                        // The cached path ignores address and builds the URL from file.name, e.g.
                        // ux 7 gives name?ux=7 and cache version 7; file.name must be set.
                        var version = System.Convert.ToInt32(file.name.ux);
                        www = WWW.LoadFromCacheOrDownload(host + file.name.name + "?ux=" + file.name.ux.ToString(), version);
                    }
                    else
                    {
                        LoadByWWW();
                    }
                }
                else
                {
                    LoadByWWW();
                }
            }
            else
            {
                // POST always prefixes host, even for absolute addresses.
                www = new WWW(host + address, post);
            }
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
        }

        private void Update()
        {
            if (www.isDone)
            {
                OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
                // On error the command calls Error and never Complete.
                if (www.error != null)
                {
                    file.loaded = false;
                    Logger.DumpError(new System.Exception(www.url + ": " +  www.error));
                    Error();
                    var args = new ServiceResponseErrorEventArgs() { error = www.error };
                    GlobalEvents.GetEvent<ServiceResponseErrorEvent>().Publish(args);
                    return;
                }
                file.loaded = true;
                switch (file.dataType)
                {
                    case DataType.Bundle:
                        if (www.assetBundle)
                        {
                            file.assetBundle = www.assetBundle;
                            file.bundle = www.assetBundle.mainAsset;
                        }
                        // Cached bundles keep only the AssetBundle, not the raw bytes.
                        if (!useCache)
                        {
                            file.bytes = www.bytes;
                        }
                        break;
                    case DataType.Texture:
                        file.texture = www.texture;
                        file.bytes = www.bytes;
                        break;
                    default:
                        file.bytes = www.bytes;
                        file.Convert();
                        break;    
                }
                Complete();
                return;
            }
            var progress = www.progress;
            // Zero progress is skipped, and the finished frame returns above, so listeners never
            // get a final 1.
            if (progress != 0)
            {
                CommandProgressed.Dispatch(progress);
            }
        }
    }
}
