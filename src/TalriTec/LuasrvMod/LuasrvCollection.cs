/*
 * A LuasrvModel that keys each item by its "id" field instead of by the key the update supplies.
 * It keeps its own list of keys in insertion order, which GetModels follows. It raises "new" and
 * "remove" events with the affected node when asked to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Interlace.Amf;

using TalriTec.Extensions;

namespace TalriTec
{
    namespace LuasrvMod
    {
        [Serializable]
        public class LuasrvCollection : LuasrvModel {
            private List<string> _keys = new List<string>();

            public LuasrvCollection(object data) : base(null)
            {
                this.CreateNodes(data);
            }

            public List<string> Keys {get {return _keys;}}

            // KOSTYL
            public override object GetKey(object key, object value) {
                // value must be non-null. An AmfArray value resolves to its "id"; anything else
                // keeps the given key.
                var type = value.GetType();

                if (type == typeof(AmfArray)) {
                    return ((AmfArray)value)["id"];
                }

                return key;
            }

            // KOSTYL
            public override object CreateNode(object key, object value, bool triggerEvent) {
                // value must be an AmfArray, or the cast throws. An int id 7 becomes key "7", and
                // any id that is neither int nor string is logged with nothing stored. A repeated
                // id replaces the node but is added to _keys again.
                var node = new LuasrvModel(value);

                object keyObj = ((AmfArray)value)["id"];
                string keyStr = String.Empty;

                if (keyObj is int) {
                    keyStr = ((int)keyObj).ToString();
                } else if (keyObj is string) {
                    keyStr = (string)keyObj;
                } else {
                    UnityEngine.Debug.LogError("Unexpected key type! " + keyObj.GetType());
                    return null;
                }

                this[keyStr] = node;
                _keys.Add(keyStr);

                if (triggerEvent) {
                    this.Trigger("new", node);
                }

                return node;
            }

            // КОСТЫЛЬ
            public override void RemoveNode(object key, object value, bool triggerEvent) {
                // Only entries whose value is exactly a LuasrvModel are cleared; others are left
                // in place and raise no event.
                var realKey = this.GetKey(key, value);
                var type = this[realKey].GetType();

                if (type == typeof(LuasrvModel)) {
                    var node = (LuasrvModel)this[realKey];

                    this[realKey] = null;

                    this._keys.Remove(realKey.ToString());

                    if (triggerEvent) {
                        this.Trigger("remove", node);
                    }
                }
            }

            public List<LuasrvModel> GetModels()
            {
                // Follows _keys order and flattens what As<LuasrvModel>() yields for each key.
                return _keys.SelectMany(key => this[key].As<LuasrvModel>()).ToList();
            }

        }

    }
}
