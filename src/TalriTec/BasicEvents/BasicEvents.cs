/*
 * Declares event types on CompositeEvent: one whose payload carries a console log entry's text,
 * stack trace and Unity log type, a payload-free scene change event, and one whose args carry a
 * UnityApplictionEventType.
 */
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using UnityEngine;

namespace TalriTec.BasicEvents
{
    public class ConsoleLogEventArgs
    {
        public string condition;
        public string stackTrace;
        public LogType type;
    }

    public class ConsoleLogEvent : CompositeEvent<ConsoleLogEventArgs> { }

    public class UnitySceneChangeEvent : CompositeEvent { }

    public class UnityApplictionEventArgs : IGlobalEventArgsWithType<UnityApplictionEventType>
    {
        public UnityApplictionEventType type { get; set; }
    }

    public class UnityApplictionEvent : CompositeEvent<UnityApplictionEventArgs> { }
}
