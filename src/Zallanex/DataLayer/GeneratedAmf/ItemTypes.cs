/*
 * Turns one AMF associative array into an item type record. The constructor hands the array to
 * Deserialize, which copies id, code, title, image, shopCode and order by key, and DisplayName
 * shows code and title together. Nothing here fills the Shop reference or the MoneyTypesItemType
 * and ItemsItemType sets. Both sets start empty, and Shop stays null until other code assigns it.
 */
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf {

    public class ItemTypes {

        public int id;
        public string code; 
        public string title; 
        public string image; 
        public string shopCode; 
        public int order;

        public Shops Shop; 
        public System.Collections.Generic.HashSet<MoneyTypes> MoneyTypesItemType = new System.Collections.Generic.HashSet<MoneyTypes>(); 
        public System.Collections.Generic.HashSet<Items> ItemsItemType = new System.Collections.Generic.HashSet<Items>();

        public ItemTypes(global::Interlace.Amf.AmfArray amf) {
            Deserialize(amf);
        }

        /// <summary>
        /// With code "hock" and title "Hockey" this returns "[hock] Hockey".
        /// </summary>
        public string DisplayName {
            get {
                return string.Format("[{0}] {1}", code, title);
            }
        }

        /// <summary>
        /// Each string field falls back to string.Empty when its key is absent, so none of them is
        /// null afterwards. The id and order fields have no fallback and stay 0 when absent.
        /// </summary>
        private void Deserialize(global::Interlace.Amf.AmfArray amf) {
            object temp;
            if (amf.AssociativeElements.TryGetValue("id", out temp)) {
                id = System.Convert.ToInt32(temp);
            }

            if (amf.AssociativeElements.TryGetValue("code", out temp)) {
                code = System.Convert.ToString(temp);
            } else {
                code = string.Empty;
            }

            if (amf.AssociativeElements.TryGetValue("title", out temp)) {
                title = System.Convert.ToString(temp);
            } else {
                title = string.Empty;
            }

            if (amf.AssociativeElements.TryGetValue("image", out temp)) {
                image = System.Convert.ToString(temp);
            } else {
                image = string.Empty;
            }

            if (amf.AssociativeElements.TryGetValue("shopCode", out temp)) {
                shopCode = System.Convert.ToString(temp);
            } else {
                shopCode = string.Empty;
            }

            // The order field is parsed last. If Convert.ToInt32 cannot handle the value, it
            // throws and ends construction, so the caller never receives the half-filled object.
            if (amf.AssociativeElements.TryGetValue("order", out temp)) {
                order = System.Convert.ToInt32(temp);
            }
        }

        /// <summary>
        /// Static code strings for item type categories; nothing in this class reads them.
        /// </summary>
        public static readonly string Boosters = "boost";
        public static readonly string Gifts = "gifts";
        public static readonly string Clothes = "gifts";
        public static readonly string Sport = "gifts";
        public static readonly string HockeyEquipment = "hock";
        public static readonly string Furniture = "furn";
        public static readonly string Decor = "decor";
        public static readonly string BankCoin = "bank_coin";
        public static readonly string BankMoney = "bank_money";
        public static readonly string BankResource = "bank_resource"; 
    }
}
