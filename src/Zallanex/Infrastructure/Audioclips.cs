/*
 * Names five audio clips by string keys such as button_click; the fields are reassignable static
 * strings.
 */
namespace Zallanex.Infrastructure
{
    public static class Audioclips
    {
        public static string ButtonClick = "button_click";
        public static string ButtonBack = "button_back";
        public static string WSound = "w_sound";
        public static string Button = "button";
        public static string ItemUnavailable = "item_unavailable";
    }
}
