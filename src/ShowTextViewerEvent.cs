/*
 * Event arguments holding a title and a url, both set after construction, for ShowTextViewerEvent.
 */
using System;
using TalriTec.EventModel;

public class ShowTextViewerEventArgs : EventArgs {

    public ShowTextViewerEventArgs() {
    }

    public string title { get; set; }
    public string url { get; set; }
}

public class ShowTextViewerEvent : CompositeEvent<ShowTextViewerEventArgs> { }
