/*
 * Holds a tree of nodes keyed by the string form of their keys, where nested AmfArrays become
 * LuasrvModel nodes, or LuasrvCollection when the key ends with CL. ProcessUpdate walks a key path
 * to the parent of the changed node, and SetNode creates, merges, replaces or removes it. Each
 * change fires "new:key", "update:key" or "remove:key" on the parent through handlers added with
 * Subscribe. Building from initial data fires no events.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace TalriTec
{
    namespace LuasrvMod
    {
        // A node of the tree the server pushes: its children are its own elements, an update (path, value) reaches the node and its subscribers.
        public class LuasrvModel : AmfArray {
            private Dictionary<string, Action<LuasrvModel, object>> handlers = new Dictionary<string, Action<LuasrvModel, object>>();

            public LuasrvModel(object data) {
                this.CreateNodes(data);
            }

            /// <summary>
            /// Keys are stored as key.ToString(), so 5 and "5" name one entry; a missing key reads
            /// as null, and assigning null removes the entry.
            /// </summary>
            public new object this[object key] {
                get {
                    object value;
                    return AssociativeElements.TryGetValue(key.ToString(), out value) ? value : null;
                }
                set {
                    if (value == null) {
                        AssociativeElements.Remove(key.ToString());
                    } else {
                        AssociativeElements[key.ToString()] = value;
                    }
                }
            }

            public void Subscribe(string eventName, Action<LuasrvModel, object> handler) {
                Action<LuasrvModel, object> current;
                handlers.TryGetValue(eventName, out current);
                // Handlers combine into one multicast delegate per event name; adding to no
                // handler yields the handler itself.
                handlers[eventName] = current + handler;
            }

            public void Trigger(string eventName, LuasrvModel model, object oldValue = null) {
                Action<LuasrvModel, object> handler;
                if (handlers.TryGetValue(eventName, out handler) && handler != null) {
                    handler(model, oldValue);
                }
            }

            public LuasrvCollection GetCL(string name) {
                return this[name] as LuasrvCollection;
            }

            public void CreateNodes(object data) {
                var amf = data as AmfArray;
                if (amf == null) {
                    return;
                }
                foreach (var pair in amf) {
                    if (pair.Value != null) {
                        this.CreateNode(pair.Key, pair.Value, false);
                    }
                }
            }

            public virtual object GetKey(object key, object value) {
                return key;
            }

            public virtual object CreateNode(object key, object value, bool triggerEvent = false) {
                object node = value;
                // A value that is already a LuasrvModel is kept as is; an AmfArray under a key
                // such as "itemsCL" becomes a LuasrvCollection, and any other AmfArray becomes a
                // LuasrvModel.
                if (value is AmfArray && !(value is LuasrvModel)) {
                    if (key.ToString().EndsWith(LuasrvConstants.CL)) {
                        node = new LuasrvCollection(value);
                    } else {
                        node = new LuasrvModel(value);
                    }
                }

                this[key] = node;

                if (triggerEvent) {
                    // Handlers get the new node when it is a LuasrvModel, else this node.
                    this.Trigger(LuasrvConstants.NEW + ":" + key, node as LuasrvModel ?? this);
                }

                return node;
            }

            public virtual void RemoveNode(object key, object value, bool triggerEvent) {
                this[key] = null;

                if (triggerEvent) {
                    this.Trigger(LuasrvConstants.REMOVE + ":" + key, value as LuasrvModel ?? this, value);
                }
            }

            // path: the keys from this node down to the changed one; a null value removes the node.
            public void ProcessUpdate(AmfArray path, object value) {
                // The path must hold at least one key; for ["player", "gold"] the loop reaches the
                // player node and sets gold there.
                var keys = path.DenseElements;
                LuasrvModel node = this;
                for (int i = 0; i < keys.Count - 1; i++) {
                    var child = node[keys[i]] as LuasrvModel;
                    if (child == null) {
                        throw new InvalidOperationException("No luasrv node '" + keys[i] + "' on the path");
                    }
                    node = child;
                }
                node.SetNode(keys[keys.Count - 1], value);
            }

            private void SetNode(object key, object value) {
                // A null value removes the node and fires remove with the old value; nothing fires
                // when the key was absent.
                if (value == null) {
                    var old = this[key];
                    if (old != null) {
                        this.RemoveNode(key, old, true);
                    }
                    return;
                }

                // GetKey may map the incoming key to the stored one; a null result keeps the key
                // as given.
                var realKey = this.GetKey(key, value) ?? key;
                var current = this[realKey];
                var model = current as LuasrvModel;

                if (current == null) {
                    this.CreateNode(key, value, true);
                } else if (model != null && value is AmfArray) {
                    // A model updated with an AmfArray is merged field by field: each field fires
                    // its own events on the child first, then one update on this node carries the
                    // old values of the touched fields.
                    var oldValues = new AmfArray();
                    foreach (var pair in (AmfArray)value) {
                        oldValues[pair.Key] = model[pair.Key];
                        model.SetNode(pair.Key, pair.Value);
                    }
                    this.Trigger(LuasrvConstants.UPDATE + ":" + realKey, model, oldValues);
                } else {
                    // Anything else is replaced: the entry is cleared and rebuilt so the value is
                    // wrapped as a new node would be, and update reports the previous value.
                    this[realKey] = null;
                    this.CreateNode(key, value, false);
                    this.Trigger(LuasrvConstants.UPDATE + ":" + realKey, this[realKey] as LuasrvModel ?? this, current);
                }
            }
        }
    }
}
