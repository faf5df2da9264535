/*
 * Keeps a tree of LuasrvModel nodes rooted at root, with an "events" node already attached, and
 * applies server updates to it. The constructor subscribes ProcessUpdate to the static
 * Net.Service.onProcessUpdate event, so each update's path and value are handed to the root model.
 * Failures are logged rather than thrown back to the event's raiser. GetByPath walks the tree by
 * colon-separated keys.
 */
using System;
using UnityEngine;
using Interlace.Amf;
using TalriTec.Extensions;

namespace TalriTec
{
    namespace LuasrvMod
    {

        public class BaseLuasrv
        {
            protected LuasrvModel root;
            protected LuasrvEvents events;

            public BaseLuasrv()
            {
                this.root = new LuasrvModel(null);
                this.events = new LuasrvEvents();
                this.root.CreateNode("events", this.events);
                // The static event holds a reference to this instance, keeping it reachable for as
                // long as it stays subscribed.
                TalriTec.Net.Service.onProcessUpdate += this.ProcessUpdate;
            }

            /// <summary>
            /// For "events:foo" it reads root["events"], then that node's "foo". A missing key
            /// returns null. A value that is not a LuasrvModel also becomes null, which throws on
            /// the next segment if any remain.
            /// </summary>
            public object GetByPath(string value)
            {
                LuasrvModel curNode = this.root;
                string[] path = value.Split(new char[]
                   {
                  ':'
                   });
                for (int j = 0; j < path.Length; j++)
                {
                    if (curNode[path.GetValue(j).ToString()] == null)
                    {
                        curNode = null;
                        break;
                    }
                    curNode = (curNode[path.GetValue(j).ToString()] as LuasrvModel);
                }
                return curNode;
            }

            protected void OnSome(LuasrvModel model, object oldValue)
            {

            }

            protected virtual void ProcessUpdate(AmfArray path, object value)
            {

                try
                {
                    this.root.ProcessUpdate(
                     path,
                     value
                    );
                }
                catch (Exception exception)
                {
                    Logger.AddRecord(
                   "Unable to process luasrv update: " + exception.FullMessage(),
                    Logger.LoggerLevel.ERROR
               );
                }
            }

            public LuasrvModel Root

            {
                get
                {
                    return this.root;
                }
            }
        }
    }
}
