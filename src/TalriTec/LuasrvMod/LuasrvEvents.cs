/*
 * Server event node: each created child becomes a "new:<key>" event carrying the node, and is
 * logged as a server event when triggerEvent is set.
 */
using System;
using UnityEngine;
using Interlace.Amf;

using TalriTec.Extensions;

namespace TalriTec
{
    namespace LuasrvMod
    {
        [Serializable]
        public class LuasrvEvents : LuasrvModel {
            public LuasrvEvents() : base(new object()) { }

            /// <summary>
            /// AmfArray payloads are wrapped in a LuasrvModel, and other values are kept as they
            /// are. Listeners of "new:&lt;key&gt;" receive null for those other values, since node
            /// as LuasrvModel yields null.
            /// </summary>
            public override object CreateNode(object key, object value, bool triggerEvent) {
                object node;
                var type = value.GetType();

                if (type == typeof(AmfArray)) {
                    node = new LuasrvModel(value);
                } else {
                    node = value;
                }

                if (triggerEvent) {
                    Logger.AddRecord("SERVER EVENT", node, Logger.LoggerLevel.SERVER_EVENT);
                    this.Trigger("new:" + key.ToString(), node as LuasrvModel);
                }

                return node;
            }

        }
    }
}
