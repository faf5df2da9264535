/*
 * Keeps an in-game debug log for a Unity app. Static AddRecord overloads turn a title and an
 * optional object into a timestamped RecordLine and echo it to the Unity console. When runtime
 * debugging tools are shown, the record is also appended to a static list that OnGUI draws as
 * colored, filterable, paged rows. Calls made off the main thread, before a shared instance
 * exists, or with inPlaceLog off are queued on a Dispatcher that Init hooks to the MainUpdate
 * event. Unity's own console messages come back in through ApplicationLogHandler, which DebugLog
 * detaches while it writes. Awake must run before Init, because Init reads settings from the
 * shared instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using TalriTec.Threading;
using TalriTec.DebugGUI;
using TalriTec.Extensions;
using TalriTec.Utils;
using TalriTec.BasicEvents;
using TalriTec.EventModelUtils;
using Interlace.Amf;

public class Logger : MonoBehaviour {
  /// <summary>
  /// When set to a non-empty path, Init loads the version text from this Resources path instead of
  /// the instance's clientVersionFile.
  /// </summary>
  public static string staticClientVersionFile;
  private static bool stackTraceOnAllUnityDebugMessages = false;
  private static bool logToUnityConsoleEvenAmfData = false;
  /// <summary>
  /// When true, AddRecord builds the record immediately if it is called on the main thread; when
  /// false, every call is deferred to the main-thread dispatcher.
  /// </summary>
  public bool inPlaceLog = true;

  /// <summary>
  /// Records per page: record index i lands on tab i / recordsInTab, so index 2345 is on tab 2,
  /// whose button is labeled 3.
  /// </summary>
  public static int recordsInTab = 1000;
  public bool showStats = true;
  public bool openLogByError;
  public bool showFilters;
  public bool autoScroll;
  /// <summary>
  /// Each level is one bit so that filters can be OR-ed into a single mask; a record is shown when
  /// all of its level bits are set in that mask.
  /// </summary>
  [System.Flags]
  public enum LoggerLevel {
    SYSTEM             = 1,
    WARNING            = 2,
    ERROR              = 4,
    FATAL              = 8,
    INFO               = 16,
    SERVER_EVENT       = 32,
    ASYNC_SERVER_DATA  = 64,
    EXEC_SERV_COMMAND  = 128,
    EXEC_GAME_COMMAND  = 256,
    RESULT_COMMAND     = 512,
    FAULT_COMMAND      = 1024,
    JS_CALL            = 2048,
    SYNC_SERVER_DATA   = 4096,
    SPECIAL            = 8192,
    LUASRV             = 16384,
    PHP_REQUEST        = 32768,
    COHERENT_EVENT     = 65536,
    GUI                = 131072,
    UNITY_LOG          = 262144,
    UNITY_WARNING      = 524288,
    UNITY_ERROR        = 1048576,
  }
  
  /// <summary>
  /// Holds work posted from other threads or while inPlaceLog is off; Init subscribes its Update to
  /// MainUpdate, so queued records are built there.
  /// </summary>
  static Dispatcher mainThread = new Dispatcher();
  public static Logger shared { get; private set; }


  /// <summary>
  /// One checkbox in the filter panel; toggle decides whether this level's bit is part of the
  /// display mask.
  /// </summary>
  public class Filter {
    public bool toggle = false;
    public LoggerLevel level;
    public string title;
    public Color backgroundColor;

    private GUIStyle _toggleStyle;
    /// <summary>
    /// Built lazily because it copies GUI.skin.toggle, which is first read from ProcessFilters
    /// inside OnGUI; text takes the level's color, and the height is 50 on high-density screens and
    /// 25 otherwise.
    /// </summary>
    public GUIStyle toggleStyle {
      get {
        if (ReferenceEquals(_toggleStyle, null)) {
          _toggleStyle = FilterStyle.GetStyle(LoggerLevelToColor(level), false, GUI.skin.toggle);

          _toggleStyle.fixedHeight = IsRetina() ? 50 : 25;
        }
        return _toggleStyle;
      }
    }
  }
  
  /// <summary>
  /// Static list with one Filter per LoggerLevel value, filled by Init in ascending enum order with
  /// all filters on.
  /// </summary>
  private static System.Collections.Generic.List<Filter> filters = new System.Collections.Generic.List<Filter>();

  /// <summary>
  /// Per-level caches of background textures and row styles, so each one is created once, on its
  /// first draw.
  /// </summary>
  private Dictionary<LoggerLevel, Texture2D> colors = new Dictionary<LoggerLevel, Texture2D>();
  private Dictionary<LoggerLevel, GUIStyle> styles = new Dictionary<LoggerLevel, GUIStyle>();

  private GUIStyle LoggerLevelToGUIStyle(LoggerLevel level) {
    // Returns the first style Find yields for the level; otherwise it creates a style with the
    // level's solid-color background and caches it.
    foreach (var style in styles.Find(level)) {
       return style;
    }
    var newStyle = new GUIStyle();
    styles[level] = newStyle;
    newStyle.normal.background = LoggerLevelToTexture2D(level);
    return newStyle;
  }

  private Texture2D LoggerLevelToTexture2D(LoggerLevel level) {
    foreach (var texture2D in colors.Find(level)) {
      return texture2D;
    }

    var t = MakeTex(1, 1, LoggerLevelToColor(level));
    colors[level] = t;
    return t;
  }

  /// <summary>
  /// Any value not listed here, such as a combination of flags, falls back to the light default
  /// color at the end.
  /// </summary>
  private static Color32 LoggerLevelToColor(LoggerLevel level) {
    switch (level) {
      case LoggerLevel.FATAL:          return new Color32(0xff, 0x5e, 0x66, 0xff);
      case LoggerLevel.ERROR:          return new Color32(0xff, 0x95, 0x95, 0xff);
      case LoggerLevel.WARNING:        return new Color32(0xfe, 0xcf, 0x9c, 0xff);
      case LoggerLevel.EXEC_GAME_COMMAND:   return new Color32(0xff, 0xff, 0xcc, 0xff);
      case LoggerLevel.EXEC_SERV_COMMAND:  return new Color32(0xe8, 0xe8, 0xff, 0xff);
      case LoggerLevel.RESULT_COMMAND:  return new Color32(0xc4, 0xff, 0xc4, 0xff);
      case LoggerLevel.SERVER_EVENT:   return new Color32(0xe8, 0xe8, 0xff, 0xff);
      case LoggerLevel.ASYNC_SERVER_DATA:return new Color32(0xcc, 0xaa, 0xff, 0xff);
      case LoggerLevel.SYNC_SERVER_DATA: return new Color32(0x84, 0xc1, 0xff, 0xff);
      case LoggerLevel.JS_CALL:        return new Color32(0xd9, 0xff, 0xff, 0xff);
      case LoggerLevel.INFO:           return new Color32(0xcc, 0xe6, 0xff, 0xff);
      case LoggerLevel.SYSTEM:         return new Color32(0xff, 0xff, 0xff, 0xff);
      case LoggerLevel.SPECIAL:        return new Color32(0x00, 0xff, 0x55, 0xff);
      case LoggerLevel.LUASRV:         return new Color32(0xac, 0xea, 0x0d, 0xff);
      case LoggerLevel.PHP_REQUEST:    return new Color32(0xd8, 0x9A, 0xfE, 0xff);
      case LoggerLevel.COHERENT_EVENT: return new Color32(0xea, 0xfe, 0x04, 0xff);
      case LoggerLevel.GUI:            return Color.grey;
      case LoggerLevel.UNITY_LOG:      return Color.white;
      case LoggerLevel.UNITY_WARNING:  return Color.yellow;
      case LoggerLevel.UNITY_ERROR:    return Color.red;
      case LoggerLevel.FAULT_COMMAND:  return new Color32(0xfe, 0xcf, 0x9c, 0xff);
    }

    return new Color32(0xe1, 0xe9, 0xf4, 0xff);
  }

  /// <summary>
  /// One log entry: Title already includes the timestamp, Data holds the stringified object lines,
  /// and Toggle records whether the row is expanded.
  /// </summary>
  public class RecordLine {
    public LoggerLevel Level = LoggerLevel.INFO;
    public bool Toggle = false;
    public string Title;
    public List<string> Data;
    public bool HasData() {
      return !(ReferenceEquals(Data, null) || Data.IsEmpty());
    }
  }
  
  /// <summary>
  /// Shared by all instances and appended to only on the main thread; Shift+C clears it.
  /// </summary>
  private static List<RecordLine> records = new List<RecordLine>();

  private static TextEditor textEditor = new TextEditor();
  static private Vector2 scrollPosition = Vector2.zero;
  
  static private bool showLog = false;
  static private bool syncLogs = true;
  public static bool Opened { get { return showLog; } }

  /// <summary>
  /// Reads shared.autoScroll and shared.clientVersionFile, so Awake must have set shared first; it
  /// also builds the filters and starts pumping the dispatcher.
  /// </summary>
  public static void Init() {
    // 262143 sets every bit from SYSTEM (1) through GUI (131072) and none of the three UNITY_
    // levels.
    int loggerMask = 262143;

    loggerMask = PlayerPrefs.GetInt("logger_mask", loggerMask);

    shared.autoScroll = PlayerPrefs.GetInt("logger_autoScroll", 0) == 1;
    
    OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(mainThread.Update);
    
    Array values = Enum.GetValues(typeof(LoggerLevel));
    
    // Enum.GetValues returns the values in ascending order, so the 21 filters run from SYSTEM to
    // UNITY_ERROR.
    foreach (LoggerLevel loggerLevel in values) {
      filters.Add(new Filter {
        title = loggerLevel.ToString(),
        level = loggerLevel,
        toggle = true
      });
    }

    var path = string.IsNullOrEmpty(staticClientVersionFile) ? shared.clientVersionFile : staticClientVersionFile;

    var asset = Resources.Load<TextAsset>(path);

    // If the asset is missing, clientVersion keeps its default "v0.0.0", which the stats box
    // shows.
    if (asset != null) {
      clientVersion = asset.text.Trim();
    }

    if (syncLogs) {
      // subscribe
      OneSceneOnlyEvent<ConsoleLogEvent, ConsoleLogEventArgs>.GlobalSubscribe(ApplicationLogHandler);
    }
  }

  /// <summary>
  /// A placeholder index of args.Length or more makes string.Format throw FormatException before
  /// anything is logged.
  /// </summary>
  public static void AddRecordFormat(string format, params string[] args) {
    AddRecord(string.Format(format, args));
  }

  public static void AddRecordFormat(LoggerLevel level, string format, params string[] args) {
    AddRecord(string.Format(format, args), level);
  }

  public static void AddRecord(string title) {
    AddRecord(title, null, LoggerLevel.INFO);
  }

  public static void AddRecord(string title, object obj) {
    AddRecord(title, obj, LoggerLevel.INFO);
  }
  
  public static void AddRecord(string title, LoggerLevel level) {
    AddRecord(title, null, level);
  }

  public static void AddRecordIf(bool cond, string title, LoggerLevel level) {
    if (cond) {
      AddRecord(title, level); 
    }
  }

  public static void AddRecordIf(bool cond, string title, object obj, LoggerLevel level) { 
    if (cond) {
      AddRecord(title, obj, level);
    }
  }

  /// <summary>
  /// Runs inline only with a shared instance, inPlaceLog on and the caller on the thread Awake
  /// captured. Otherwise the same call is posted to the dispatcher and runs on its next Update.
  /// </summary>
  public static void AddRecord(string title, object obj, LoggerLevel level) {
    var stackTrace = string.Empty;
    if (ReferenceEquals(shared, null) == false && shared.inPlaceLog && IsOnMainThread) 
    {
      AddRecordSync(title, obj, level, stackTrace);
    } 
    else 
    {
      mainThread.PostTask(() => AddRecordSync(title, obj, level, stackTrace));
    }
  }

  /// <summary>
  /// Stamps the title, stringifies obj, and echoes to the console unless the call came from the
  /// console handler or obj is an AmfArray. It then stores the record only while debugging tools
  /// are shown.
  /// </summary>
  public static void AddRecordSync(
    string title, 
    object obj, 
    LoggerLevel level, 
    string stackTrace = "",
    bool fromHandler = false) 
  {
    // Prefixes game time with three decimals: Time.time 12.3456 and "Login" give "12.346 Login".
    title = string.Format("{0:0.000} {1}", Time.time, title);

    var data = new List<string>();

    // A null or empty stringification leaves data empty, so the row gets nothing to expand.
    var objStr = StringifyObject(obj);
    if (string.IsNullOrEmpty(objStr) == false) {
      data.Add(objStr);
    }
    
    // ------- ADD TO UNITY CONSOLE -------
    if (fromHandler == false && !(obj is AmfArray)) {
      // Gives a leading newline followed by each data line and a newline after it.
      var dataStr = ReferenceEquals(data, null) == false && data.Count > 0 
        ? "\n" + data.Aggregate(string.Empty, (current, s) => current + s + "\n")
        : string.Empty;

      // Drops the first three trace lines; a trace with three or fewer lines, including the empty
      // default, becomes empty.
      stackTrace = RemoveLines(stackTrace, 3);

      DebugLog(title + dataStr + "\n" + stackTrace, level);
    }
    
    // The console echo above still happens when the tools are hidden; only the in-game list is
    // skipped.
    if (MhlUtils.ShowRuntimeDebuggingTools == false) {
      return;
    }

    records.Add(new RecordLine {
      Level = level,
      Title = title,
      Data = data 
    });

    if (level == LoggerLevel.ERROR || level == LoggerLevel.FATAL || level == LoggerLevel.UNITY_ERROR) {
      if (shared.openLogByError) {
        Open();
      }
    }
    // While the log is hidden or auto-scroll is on, the view jumps to the bottom of the newest
    // tab; 2345 records select tab 2.
    if (!showLog || shared.autoScroll) {
      scrollPosition.y = float.MaxValue;
      currentTab = records.Count / recordsInTab;
    }
  }

  /// <summary>
  /// Each call starts a fresh knownObjects map, then joins the traced lines with newlines and trims
  /// the result.
  /// </summary>
  private static string StringifyObject(object obj) {
    var knownObjects = new Dictionary<string, object>();
    return string.Join("\n", ObjectTracer.ObjectToLines(obj, 1, 0, ref knownObjects).ToArray()).Trim();
  }

  private static List<string> DumpObject(object obj) {
    var knownObjects = new Dictionary<string, object>();

    return ObjectTracer.ObjectToLines(obj, 1, 0, ref knownObjects);
  }

  /// <summary>
  /// Keeps the lines after the first linesToRemove: "a", "b", "c", "d" with 3 leaves "d", and text
  /// with linesToRemove or fewer lines returns empty.
  /// </summary>
  private static string RemoveLines(string text, int linesToRemove) {
    var lines = text.Split('\n');
    var remaining = lines.Length - linesToRemove;
    if (remaining <= 0) {
      return string.Empty;
    }
    var kept = new string[remaining];
    Array.Copy(lines, linesToRemove, kept, 0, remaining);
    return string.Join("\n", kept);
  }

  public static void Toggle() {
    showLog = !showLog;
  }

  public static void Close() {
    showLog = false;
  }

  public static void Open() {
    showLog = true;
  }

  /// <summary>
  /// Records only the message, as ERROR, so openLogByError applies; the exception's stack trace is
  /// not kept.
  /// </summary>
  public static void DumpError(Exception exc) {
    AddRecord(exc.Message, LoggerLevel.ERROR);
  }

  private static int currentTab = 0;
  
  private int buttonWidth;

  private int buttonHeight;

  private int buttonOffsetX;

  private int buttonOffsetY;

  private int tabButtonMinSize;

  public GUIStyle buttonIsOnStyle;

  public GUIStyle buttonIsOffStyle;
  
  private bool isMobile;
  
  /// <summary>
  /// Filling a TextEditor, selecting all and copying puts the text on the system clipboard.
  /// </summary>
  private static void CopyToClipboard(string text) {
    textEditor.content = new GUIContent(text);
    textEditor.SelectAll();
    textEditor.Copy();
  }

  private FPSCounter fpsCounter = new FPSCounter();
  
  private GUIStyle labelStyle;
  
  public string clientVersionFile = "version";

  /// <summary>
  /// ORs the level bits of the checked toggles into the returned mask, and saves it to the
  /// logger_mask preference whenever any GUI control changed this frame.
  /// </summary>
  private Logger.LoggerLevel ProcessFilters() {
    var ret = (LoggerLevel) 0;

    GUILayout.BeginHorizontal(GUI.skin.box, GUILayout.MaxWidth(tabButtonMinSize)); // Render the toggle buttons in a horizontal row
    GUILayout.BeginVertical();
    
    for (int i = 0; i< filters.Count; i++) {
      // Every fifth toggle starts a new column, so 21 filters fall into columns of 5, 5, 5, 5 and
      // 1; the first pass closes the still-empty opening column.
      if (i % 5 == 0) {
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
      }
      var filter = filters[i];
      filter.toggle = GUILayout.Toggle(filter.toggle, filter.title, filter.toggleStyle);
      if (filter.toggle) {
        ret |= filter.level;
      }
    }

    GUILayout.EndVertical();
    GUILayout.EndHorizontal();

    if (GUI.changed) {
      PlayerPrefs.SetInt("logger_mask", (int)ret);
    }

    return ret;
  }

  private void ProcessTabs() {
    // Integer division plus one: 999 records give one tab and no buttons, and 2500 give three
    // tabs.
    int tabsCount = records.Count / recordsInTab + 1;

    if (tabsCount <= 1) {
      currentTab = 0;
      return;
    }

    GUILayout.BeginHorizontal();
    
    for (int i = 0; i < tabsCount; i++) {
      if (GUILayout.Button((i + 1).ToString(),
        currentTab == i ? Logger.shared.buttonIsOnStyle : Logger.shared.buttonIsOffStyle,
        GUILayout.ExpandWidth(false),
        GUILayout.MinWidth(tabButtonMinSize),
        GUILayout.MinHeight(tabButtonMinSize))) {
        currentTab = i;
        scrollPosition = Vector3.zero;
      }
    }
    GUILayout.EndHorizontal();
  }

  /// <summary>
  /// Runs for each GUI event: one-time style setup, the mobile toggle button and the stats box,
  /// then, while the log is open, the filters, the page buttons and the masked rows of the current
  /// page.
  /// </summary>
  private void OnGUI() {
    if (MhlUtils.ShowRuntimeDebuggingTools == false) {
      return;
    }

    // Styles are built on the first OnGUI call, where GUI.skin can be used, and Awake nulls
    // buttonIsOffStyle to force this. Sizes double on high-density screens.
    if (buttonIsOffStyle == null) {
      buttonIsOffStyle = new GUIStyle(GUI.skin.button);
      buttonIsOnStyle = new GUIStyle(GUI.skin.button) {
        hover = { textColor = Color.yellow },
        normal = { textColor = Color.yellow }
      };

      buttonIsOffStyle.fontSize = IsRetina() ? 30 : 15;
      buttonIsOnStyle.fontSize = IsRetina() ? 30 : 15;

      buttonWidth = IsRetina() ? 200 : 100;
      buttonHeight = IsRetina() ? 60 : 30;

      buttonOffsetX = buttonWidth + 20;
      tabButtonMinSize = IsRetina() ? 60 : 30;
      buttonOffsetY = 10;

      isMobile = Application.isMobilePlatform;

      labelStyle = new GUIStyle(GUI.skin.label);
      labelStyle.fontSize = IsRetina() ? 24 : 12;
      labelStyle.stretchWidth = true;
      labelStyle.wordWrap = false;
    }    

    // On mobile platforms a top-right button takes the place of the Shift+L shortcut.
    if (isMobile) {
      if (GUI.Button(GUIHelpers.AlignRect(buttonWidth, buttonHeight, GUIHelpers.Alignment.TOPRIGHT), "Toggle Log", shared.buttonIsOffStyle)) {
        Toggle();
      }
    }

    if (shared.showStats) {
      GUILayout.BeginVertical(GUI.skin.box);
      GUILayout.Label(clientVersion, labelStyle);
      GUILayout.Label(string.Format("FPS: {0:0.000}", fpsCounter.fps), labelStyle);

      if (Opened) {
        if (GUI.Button(GUIHelpers.AlignRect(buttonWidth, buttonHeight, GUIHelpers.Alignment.TOPLEFT, buttonOffsetX, buttonOffsetY), "Show filters", shared.buttonIsOffStyle)) {
          shared.showFilters = !shared.showFilters;
        }
      }
      if (Opened) {
        if (GUI.Button(GUIHelpers.AlignRect(buttonWidth, buttonHeight, GUIHelpers.Alignment.TOPLEFT, buttonOffsetX * 2, buttonOffsetY), "Auto scroll", shared.autoScroll ? Logger.shared.buttonIsOnStyle : Logger.shared.buttonIsOffStyle)) {
          shared.autoScroll = !shared.autoScroll;
          PlayerPrefs.SetInt("logger_autoScroll", shared.autoScroll ? 1 : 0);
        }
      }
      GUILayout.EndVertical();
    }
    
    if (Opened == false) {
      return;
    }
    
    GUILayout.BeginVertical();
    

    var currentFilter = (LoggerLevel) 0;

    if (shared.showFilters) {
      currentFilter = ProcessFilters();
    }
    else 
    {
      // With the panel hidden, the mask is still rebuilt from the stored toggles, so hidden
      // filters keep applying.
      currentFilter = filters.Where(filter => filter.toggle).Select(filter => filter.level).Aggregate(currentFilter, (a, b) => a | b);
    }
    
    ProcessTabs();

    // These lines change the active skin's scrollbar styles to 30 px, or 60 px on high-density
    // screens.
    GUI.skin.verticalScrollbar.fixedWidth      = (IsRetina() ? 20 : 10) * 3;
    GUI.skin.verticalScrollbarThumb.fixedWidth = (IsRetina() ? 20 : 10) * 3;
    GUI.skin.horizontalScrollbar.fixedHeight   = (IsRetina() ? 20 : 10) * 3;
    GUI.skin.horizontalScrollbarThumb.fixedHeight = (IsRetina() ? 20 : 10) * 3;
    
    scrollPosition = GUILayout.BeginScrollView(scrollPosition);

    // Page bounds for Slice, e.g. tab 2 gives 2000 and 3000; filtering comes after slicing, so a
    // page can show fewer than recordsInTab rows.
    var fromTab = currentTab*recordsInTab;
    var toTab = fromTab + recordsInTab;
    
    foreach (var line in records.Slice(fromTab, toTab).Filter(currentFilter)) {
      var style = LoggerLevelToGUIStyle(line.Level);
      style.stretchHeight = true;
      style.fontSize = IsRetina() ? 28 : 14;
      var hasData = line.HasData();
      var toggle = line.Toggle;
      var toggleData = hasData && toggle;

      // A bullet marks a row without data, a down arrow an expanded row, and an up arrow a
      // collapsed one.
      var prefixData = " • ";
      if (hasData) {
        prefixData = toggle ? " ↓ " : " ↑ ";
      }
      
      var itemToggle = GUILayout.Toggle(line.Toggle, prefixData + line.Title, style, GUILayout.ExpandWidth(false));
      // A click flips the expansion and also copies the title to the clipboard.
      if (line.Toggle != itemToggle) {
        line.Toggle = itemToggle;
        CopyToClipboard(line.Title);
      }

      if (toggleData) {
        foreach (var itemData in line.Data) {
          // Data lines are always drawn unchecked, so a click reads true for one frame only.
          // Holding Left Shift copies that line alone; otherwise every data line is copied, joined
          // by newlines.
          itemToggle = GUILayout.Toggle(false, itemData, style, GUILayout.ExpandWidth(false));
          if (itemToggle) {
            if (Input.GetKey(KeyCode.LeftShift)) {
              CopyToClipboard(itemData);
            } else {
              CopyToClipboard(String.Join("\n", line.Data.ToArray()));  
            }
          }      
        }
      }
    }

    GUILayout.EndScrollView();

    GUILayout.EndVertical();
  }

  /// <summary>
  /// Records the thread that IsOnMainThread compares against and sets the shared instance that Init
  /// and AddRecord rely on.
  /// </summary>
  void Awake() {
    shared = this;
    // binded to main thread. Do not move to another place
    mainThreadId = Thread.CurrentThread;
    buttonIsOffStyle = null;
  }

  static Thread mainThreadId;  

  /// <summary>
  /// Stays false until Awake runs, because mainThreadId is null before that, so earlier AddRecord
  /// calls are queued.
  /// </summary>
  private static bool IsOnMainThread {
    get { return mainThreadId == Thread.CurrentThread; }
  }
  
  private void Update() {
    if (ReferenceEquals(fpsCounter, null) == false)
      fpsCounter.Update();

    if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.L)) {
      Logger.Toggle();
    }
    
    if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.I)) {
      showStats = !showStats;
    }
    // Clear
    if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.C)) {
      records.Clear();
    }
  }

  private static string CO_PREF = "[Coherent UI] ";
  private static string DEBUG_PREF = "[DEBUG] ";

  private static string clientVersion = "v0.0.0";

  /// <summary>
  /// Console events always pass fromHandler true, so the record is not echoed back to the console.
  /// </summary>
  private static void ApplicationLogHandler(ConsoleLogEventArgs args) {
    ApplicationLogHandler(args.condition, args.stackTrace, args.type, true);
  }

  private static void ApplicationLogHandler(string logString, string stackTrace, LogType type, bool fromHandler) {
    // Messages that start with either prefix are ignored and never become records.
    if (logString.IndexOf(DEBUG_PREF) == 0 || logString.IndexOf(CO_PREF) == 0) {
      return;
    }

    // Log maps to UNITY_LOG and Warning to UNITY_WARNING; every other type, such as Error, Assert
    // or Exception, maps to UNITY_ERROR.
    var level = type == LogType.Log
                  ? LoggerLevel.UNITY_LOG
                  : type == LogType.Warning
                      ? LoggerLevel.UNITY_WARNING
                      : LoggerLevel.UNITY_ERROR;

    if (level == LoggerLevel.UNITY_ERROR) {
      // For errors the Unity stack trace is passed as the object, so it becomes the row's
      // expandable data.
      AddRecordSync(logString, stackTrace, level, stackTrace: string.Empty, fromHandler: fromHandler);
      if (Opened == false && shared.openLogByError) {
        Open();
      }
    } else {
      // Other messages carry the trace only when stackTraceOnAllUnityDebugMessages is set; null
      // leaves the row without data.
      AddRecordSync(logString, stackTraceOnAllUnityDebugMessages ? stackTrace : null, level, stackTrace: string.Empty, fromHandler: fromHandler);
    }
  }

  // to avoid dead loop.
  private static void DebugLog(string text, LoggerLevel level) {
    // While the handler is detached, the Debug call below does not reach ApplicationLogHandler, so
    // the same text is not added again as a record.
    if (syncLogs) {
      // unsubscribe
      OneSceneOnlyEvent<ConsoleLogEvent, ConsoleLogEventArgs>.GlobalUnsubscribe(ApplicationLogHandler);
    }

    // ERROR, FATAL and UNITY_ERROR go to LogError, WARNING and UNITY_WARNING go to LogWarning, and
    // every other level goes to Log.
    switch (level) {
      case LoggerLevel.ERROR:
      case LoggerLevel.FATAL:
      case LoggerLevel.UNITY_ERROR:
        Debug.LogError(text);
        break;
      case LoggerLevel.WARNING:
      case LoggerLevel.UNITY_WARNING:
        Debug.LogWarning(text);
        break;
      default:
        Debug.Log(text);
        break;
    }
    if (syncLogs) {
      // subscribe
      OneSceneOnlyEvent<ConsoleLogEvent, ConsoleLogEventArgs>.GlobalSubscribe(ApplicationLogHandler);
    }
  }

  /// <summary>
  /// Fills a width by height pixel array with one color and uploads it; the logger only asks for
  /// 1x1 swatches to use as row backgrounds.
  /// </summary>
  private static Texture2D MakeTex(int width, int height, Color col) {
    var pix = new Color[width * height];
    for (int i = 0; i < pix.Length; i++)
      pix[i] = col;

    var result = new Texture2D(width, height);
    result.SetPixels(pix);
    result.Apply();

    return result;
  }

  /// <summary>
  /// A dpi of 260 or more counts as high density; a reported dpi of 0 counts as normal.
  /// </summary>
  private static bool IsRetina() {
    return Screen.dpi >= 260;
  }  

  class FilterStyle {
    private static GUIStyle _instance;
    public static GUIStyle Shared {
      get {
        if (ReferenceEquals(_instance, null)) {
          _instance = new GUIStyle(GUI.skin.toggle); _instance.fontSize = IsRetina() ? 40 : 10;
        }
        return _instance;
      }
    }

    public static GUIStyle GetStyle(Color32 color, bool isBold, GUIStyle fromStyle = null) {
      // Copies fromStyle when one is given, so the skin's own style is left unchanged.
      GUIStyle style = ReferenceEquals(fromStyle, null) ? new GUIStyle() : new GUIStyle(fromStyle);

      style.fontSize = IsRetina() ? 20 : 10;
      style.fontStyle = isBold ? FontStyle.Bold : FontStyle.Normal;
      // All eight states get the same color, so the text does not change on hover, focus or press.
      style.normal.textColor =
      style.onFocused.textColor =
      style.focused.textColor =
      style.onActive.textColor =
      style.active.textColor =
      style.onHover.textColor =
      style.hover.textColor =
      style.onNormal.textColor = color;

      return style;
    }
  }  
}

internal static class LoggerExtensions
{
  /// <summary>
  /// Yields a line when every bit of its level is in the mask; a zero mask yields no line whose
  /// level is nonzero.
  /// </summary>
  public static IEnumerable<Logger.RecordLine> Filter(this IEnumerable<Logger.RecordLine> lines, Logger.LoggerLevel by) {
    foreach (var line in lines) {
      if ((by & line.Level) == line.Level) {
        yield return line;
      }
    }
  }
}
