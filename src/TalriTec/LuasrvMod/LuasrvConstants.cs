namespace TalriTec
{
    namespace LuasrvMod
    {
        // Event names of the luasrv tree ("new:key", "update:key", "remove:key") and the suffix of a collection's key.
        public static class LuasrvConstants {
            public const string NEW = "new";
            public const string UPDATE = "update";
            public const string REMOVE = "remove";
            /// <summary>
            /// A key ending in CL makes CreateNode build a LuasrvCollection.
            /// </summary>
            public const string CL = "CL";
        }
    }
}
