/*
 * Keeps scene identifiers as strings: short names in separate fields, and full asset paths in one
 * array.
 */
using System;

namespace Zallanex.Infrastructure {
	public static class Scenes {
	    public static String Start = "_SceneStart";
	    public static String Adminkaexample = "AdminkaExample";
	    public static String DebugsSavegametests = "DebugScenes/SaveGameTests";
	    public static String Editorroom = "EditorRoom";
	    public static String Empty = "SceneEmpty";
	    public static String Room = "SceneRoom";
	    /// <summary>
	    /// Each path is "Assets/Scenes/" plus the matching name above plus ".unity", in the same
	    /// order as the fields, e.g. DebugScenes/SaveGameTests becomes
	    /// Assets/Scenes/DebugScenes/SaveGameTests.unity.
	    /// </summary>
	    public static readonly String[] ScenesArray = new String[] {
	        "Assets/Scenes/_SceneStart.unity",
	        "Assets/Scenes/AdminkaExample.unity",
	        "Assets/Scenes/DebugScenes/SaveGameTests.unity",
	        "Assets/Scenes/EditorRoom.unity",
	        "Assets/Scenes/SceneEmpty.unity",
	        "Assets/Scenes/SceneRoom.unity"};
	}
}
