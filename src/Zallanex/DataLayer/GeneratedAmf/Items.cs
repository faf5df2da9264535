/*
 * Represents a shop item built from an AMF associative array. The constructor runs Deserialize,
 * which copies scalar fields by key and parses the availability condition and the four impact
 * fields into JsTreeMethod trees, logging instead of throwing when one of those fails. IsBought is
 * not stored on the object: it lives in the bought-ids list of the save data fetched from
 * NiftyInsert on each access, so every Items instance with the same id shares that flag. The Color
 * properties convert the stored hex strings on each read. Nothing in this class fills the Buff,
 * Currency, ItemType and Stat references or the ClothesItem set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interlace.Amf;
using TalriTec.FancyAmf;
using TalriTec.Utils;
using UnityEngine;

using System.Xml.Serialization;

namespace Zallanex.DataLayer.GeneratedAmf {
	public class Items {

		public int id;
		public string title; 
		public string itemTypeId; 
		public int price; 
		public string currency; 
		public string icon; 
		public string statCode; 
		public int value; 
		public Optional<JsTreeMethod> availablityCondition; 
		public int buffId; 
		public int order; 
		public bool colorized; 
		public string color; 
		public string colorSecond; 
		public string colorThird; 
		public int sale; 
		public bool bestStuff; 
		public string description; 
		public Optional<JsTreeMethod> onBuyImpact; 
		public Optional<JsTreeMethod> onGetImpact; 
		public Optional<JsTreeMethod> onLostImpact; 
		public Optional<JsTreeMethod> activationImpact; 
		public bool invisible; 
		public string iconBundle; 
		public string bundleName; 

		public Buffs Buff; 
		public Stats Currency; 
		public ItemTypes ItemType; 
		public Stats Stat; 
		public HashSet<Clothes> ClothesItem = new HashSet<Clothes>();

		public Items(global::Interlace.Amf.AmfArray amf) {
			Deserialize(amf);
		}

        public static readonly int HealDebuffsItemId = 14975;

        public bool IsBought
        {
            get
            {
                // An id of 0 is treated as not a real item: the getter reports false and the
                // setter does nothing, so id 0 is never added to the save data through this
                // property.
                if (id == 0)
                    return false;
                var persistenceSvc = Infrastructure.NiftyInsert.Get<Infrastructure.IPersistenceService>();
                var saveData = persistenceSvc.Data;
                return saveData.BoughtItemsIds.Contains(id);
            }
            set
            {
                if (id == 0)
                    return;
                
                // The service and its Data are looked up again on every set rather than cached, so
                // each write goes to whatever save data is current at that moment.
                var persistenceSvc = Infrastructure.NiftyInsert.Get<Infrastructure.IPersistenceService>();
                var saveData = persistenceSvc.Data;

                if (value)
                {
                    // Already bought: returning here, before Dirty, means a repeated purchase
                    // neither duplicates the id nor calls Dirty.
                    if (saveData.BoughtItemsIds.Contains(id))
                        return;
                    saveData.BoughtItemsIds.Add(id);
                }
                else
                {
                    // Removing an id that is not in the list still falls through to the Dirty
                    // call.
                    saveData.BoughtItemsIds.Remove(id);
                }
                
                persistenceSvc.Dirty();
            }
        }

        [AmfNotMapped]
        public Color Color
        {
            get
            {
                // Converted from the hex string on every read, not cached, so changing the color
                // field takes effect on the next read.
                return ColorConverter.HexToColor(color);
            }
        }

        [AmfNotMapped]
        public Color ColorSecond
        {
            get
            {
                return ColorConverter.HexToColor(colorSecond);
            }
        }

        [AmfNotMapped]
        public Color ColorThird
        {
            get
            {
                return ColorConverter.HexToColor(colorThird);
            }
        }

        public string DisplayName
        {
            get
            {
                // Unlike the other record types, this uses id rather than a code. For example, id
                // 42 and title "Helmet" give "[42] Helmet".
                return string.Format("[{0}] {1}", id, title);
            }
        }
 
		/// <summary>
		/// Missing string keys become string.Empty, while missing int or bool keys leave the field
		/// at its default of 0 or false. The id is read first so that the error logs below can name
		/// the item.
		/// </summary>
		private void Deserialize(global::Interlace.Amf.AmfArray amf) {
			object temp;
			if (amf.AssociativeElements.TryGetValue("id", out temp)) {
				id = System.Convert.ToInt32(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("title", out temp)) {
				title = System.Convert.ToString(temp);
			} else {
				title = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("itemTypeId", out temp)) {
				itemTypeId = System.Convert.ToString(temp);
			} else {
				itemTypeId = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("price", out temp)) {
				price = System.Convert.ToInt32(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("currency", out temp)) {
				currency = System.Convert.ToString(temp);
			} else {
				currency = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("icon", out temp)) {
				icon = System.Convert.ToString(temp);
			} else {
				icon = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("statCode", out temp)) {
				statCode = System.Convert.ToString(temp);
			} else {
				statCode = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("value", out temp)) {
				value = System.Convert.ToInt32(temp);
			}

            // The value is cast to AmfArray. A wrong type or a parse failure is caught and logged
            // at ERROR level as "[id] Items.availablityCondition: message", and the field keeps
            // its default, so one bad condition does not stop the item from loading. For id 42 the
            // log line starts with "[42] ".
            if (amf.AssociativeElements.TryGetValue("availablityCondition", out temp))
            {
				try {
					availablityCondition = FancyAmf.DeserializeJsTreeMethod((AmfArray)temp);
				} catch (Exception ex) {
                        Logger.AddRecord("[" + id + "] " + "Items.availablityCondition: " + ex.Message, Logger.LoggerLevel.ERROR);
				}
			}
			
			if (amf.AssociativeElements.TryGetValue("buffId", out temp)) {
				buffId = System.Convert.ToInt32(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("order", out temp)) {
				order = System.Convert.ToInt32(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("colorized", out temp)) {
				colorized = System.Convert.ToBoolean(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("color", out temp)) {
				color = System.Convert.ToString(temp);
			} else {
				color = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("colorSecond", out temp)) {
				colorSecond = System.Convert.ToString(temp);
			} else {
				colorSecond = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("colorThird", out temp)) {
				colorThird = System.Convert.ToString(temp);
			} else {
				colorThird = string.Empty;
			}
			
			if (amf.AssociativeElements.TryGetValue("sale", out temp)) {
				sale = System.Convert.ToInt32(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("bestStuff", out temp)) {
				bestStuff = System.Convert.ToBoolean(temp);
			}
			
			if (amf.AssociativeElements.TryGetValue("description", out temp)) {
				description = System.Convert.ToString(temp);
			} else {
				description = string.Empty;
			}
			
            // Each impact field below gets the same catch-and-log handling as
            // availablityCondition, and a failure leaves only that one field at its default.
            if (amf.AssociativeElements.TryGetValue("onBuyImpact", out temp))
            {
				try {
					onBuyImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)temp);
				} catch (Exception ex) {
                        Logger.AddRecord("[" + id + "] " + "Items.onBuyImpact: " + ex.Message, Logger.LoggerLevel.ERROR);
				}
			}
			
            if (amf.AssociativeElements.TryGetValue("onGetImpact", out temp))
            {
				try {
					onGetImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)temp);
				} catch (Exception ex) {
                        Logger.AddRecord("[" + id + "] " + "Items.onGetImpact: " + ex.Message, Logger.LoggerLevel.ERROR);
				}
			}
			
            if (amf.AssociativeElements.TryGetValue("onLostImpact", out temp))
            {
				try {
					onLostImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)temp);
				} catch (Exception ex) {
                        Logger.AddRecord("[" + id + "] " + "Items.onLostImpact: " + ex.Message, Logger.LoggerLevel.ERROR);
				}
			}
			
            if (amf.AssociativeElements.TryGetValue("activationImpact", out temp))
            {
				try {
					activationImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)temp);
				} catch (Exception ex) {
                        Logger.AddRecord("[" + id + "] " + "Items.activationImpact: " + ex.Message, Logger.LoggerLevel.ERROR);
				}
			}
			
			if (amf.AssociativeElements.TryGetValue("invisible", out temp)) {
				invisible = System.Convert.ToBoolean(temp);
			}

			// The iconBundle and bundleName fields are read last; like the other strings, they
			// fall back to string.Empty when absent.
			if (amf.AssociativeElements.TryGetValue("iconBundle", out temp)) {
				iconBundle = System.Convert.ToString(temp);
			} else {
				iconBundle = string.Empty;
			}

			if (amf.AssociativeElements.TryGetValue("bundleName", out temp)) {
				bundleName = System.Convert.ToString(temp);
			} else {
				bundleName = string.Empty;
			}
		}
	}
}
