// Stand-in for Unity's UnityEngine.CrashLog.CrashReporting (no engine; see README): there is no crash service, the call is accepted.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        public static void Init(string cloudProjectId, string appVersion = "", string userMetadata = "")
        {
        }
    }
}
