// Stand-in for Prime31's GooglePurchase, GoogleSkuInfo and Prime31.Utils (no Play billing, see README).
using System.Collections;
using System.Linq;

public class GooglePurchase
{
    public string orderId { get; set; }
    public string productId { get; set; }
    public string originalJson { get; set; }
    public string signature { get; set; }
}

public class GoogleSkuInfo
{
    public string productId { get; set; }
    public string price { get; set; }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            var list = obj as IEnumerable;
            var text = list != null && !(obj is string)
                ? "[" + string.Join(", ", list.Cast<object>().Select(x => x == null ? "null" : x.ToString())) + "]"
                : (obj == null ? "null" : obj.ToString());
            UnityEngine.Debug.Log(text);
        }
    }
}
