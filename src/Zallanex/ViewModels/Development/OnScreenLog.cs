/*
 * An in-game log window fed by Unity's log callback. Each message is stamped with the time, tagged
 * by type, coloured and added as a LogEntryViewModel under the scroll content; at most 100 entries
 * are kept and the view scrolls to the bottom. Errors, asserts and exceptions can open the window
 * in the editor when the show-on-error toggle is on, and that toggle is stored in PlayerPrefs.
 * CopyToClipboard writes the non-debug entries with their stack traces to the system clipboard.
 * OnAwake must run before logging starts, since it creates the entry list that WriteLog relies on.
 */
using TalriTec.Extensions;
using TalriTec.Mvvm;
using TalriTec.Threading;
using TalriTec.Managers;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Zallanex.ViewModels.Development
{
    public class OnScreenLog : GuiWidgetViewModel
    {
        #region Классы
        private class LogEntry
        {
            public string Message { get; set; }
            public Color32 Color { get; set; }
            public Color32 BackgroundColor { get; set; }
        }
        #endregion

        #region Поля
        public GameObject scrollEntries;
        public LogEntryViewModel entryPrefab;
        public ScrollRect scrollRect;
        public Scrollbar scrollBar;
        public Toggle toggreShowOnError;

        /// <summary>
        /// Entries in display order, oldest first; WriteLog caps the list at 100.
        /// </summary>
        private List<LogEntryViewModel> entries_;
        /// <summary>
        /// The last message written, used to drop an exact repeat that follows it.
        /// </summary>
        private string lastMessage_;

        /// <summary>
        /// Hours, minutes, seconds and hundredths, e.g. 14:05:09.27.
        /// </summary>
        public static readonly string logTimeFormat = "HH:mm:ss.ff";
        #endregion

        #region Публичные свойства
        /// <summary>
        /// Checked by the log callback; it is switched off on destruction so no entries are added
        /// after that.
        /// </summary>
        public bool LogEnabled { get; set; }
        #endregion
        #region Общественные методы

        public void CopyToClipboard()
        {
            try
            {
                var type = typeof(GUIUtility);

                // The clipboard is set through the static non-public GUIUtility property, found by
                // reflection; any failure here, such as the property not being found, is caught
                // and logged.
                var property = type.GetProperty("systemCopyBuffer", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

                var sb = new System.Text.StringBuilder();


                foreach (var log in entries_)
                {
                    var logEntry = log.LogEntry;
                    // Entries from LogType.Log carry the [Debug] tag and are left out of the copy.
                    if (logEntry.Message.Contains("[Debug]"))
                        continue;
                    sb.Append(logEntry.Message);
                    sb.AppendFormat("\n{0}\n", logEntry.StackTrace);
                }

                property.SetValue(null, sb.ToString(), null);
            }
            catch (System.Exception ex)
            {
                System.Log.Error("Unable to copy logs to clipboard:\n", ex.FullMessage());
            }
        }
        #endregion
        #region Приватные методы
        protected override void OnDestruction()
        {
            LogEnabled = false;
        }

        protected override void OnAwake()
        {
            // Iterates backwards while destroying existing children, so the content starts empty.
            for (int i = scrollEntries.transform.childCount - 1; i >= 0; i--)
            {
                var transform = scrollEntries.transform.GetChild(i);
                Destroy(transform.gameObject);
            }

            LogEnabled = true;
            Application.RegisterLogCallback(LogCallback_);

            ObjectPoolManagerExtensions.CreatePool<LogEntryViewModel>(entryPrefab);

            entries_ = new List<LogEntryViewModel>();
            // ReSharper disable ExceptionNotDocumented
            toggreShowOnError.onValueChanged.AddListener(OnToggleShowError);
            // ReSharper restore ExceptionNotDocumented
            if (Application.isEditor)
            {
                // Only in the editor is the toggle loaded from PlayerPrefs; it defaults to on when
                // nothing is stored.
                toggreShowOnError.isOn = PlayerPrefs.GetInt("mhl.debug.logShowOnError", 1) != 0;
            }
        }

        private void OnToggleShowError(bool bVal)
        {
            // Outside the editor, the choice is not saved.
            if (!Application.isEditor)
                return;
            if (bVal)
            {
                PlayerPrefs.SetInt("mhl.debug.logShowOnError", 1);
            }
            else
            {
                PlayerPrefs.SetInt("mhl.debug.logShowOnError", 0);
            }
        }

        /// <summary>
        /// Scrolls to the bottom whenever the window opens.
        /// </summary>
        protected override void OnOpen()
        {
            // ReSharper disable ExceptionNotDocumented
            scrollBar.value = 0;
            // ReSharper restore ExceptionNotDocumented
        }

        /// <summary>
        /// Показывает-скрывает окно лога.
        /// </summary>
        public void ToggleLogWindow()
        {
            IsOpen = !IsOpen;
        }
        /// <summary>
        /// Отображает лог в консоли.
        /// </summary>
        /// <param name="condition">Текст лога.</param>
        /// <param name="stackTrace">Стек вызовов.</param>
        /// <param name="type">Тип сообщения.</param>
        private void LogCallback_(string condition, string stackTrace, LogType type)
        {
            if (!LogEnabled)
            {
                return;
            }
            // Messages containing this text are ignored entirely.
            if (condition.Contains("Trying to add UnityEngine.UI.LayoutRebuilder"))
                return;
            var logTime = DateTime.Now.ToString(logTimeFormat);
            // Error, Assert and Exception entries are red and may open the window; Warning is
            // yellow; Log is tagged [Debug] and uses the default light grey; any other type
            // throws.
            switch (type)
            {
                case LogType.Error:
                    WriteLog(string.Format("{0}. [Error]: {1}", logTime, condition), stackTrace, new Color32(255, 40, 40, 255));
                    if (UnityEngine.Application.isEditor && toggreShowOnError.isOn)
                        Visible = true;
                    break;
                case LogType.Assert:
                    WriteLog(string.Format("{0}. [Assert]: {1}", logTime, condition), stackTrace,new Color32(255, 40, 40, 255));
                    if (UnityEngine.Application.isEditor && toggreShowOnError.isOn)
                        Visible = true;
                    break;
                case LogType.Warning:
                    WriteLog(string.Format("{0}. [Warning]: {1}", logTime, condition), stackTrace, new Color32(255, 255, 40, 255));
                    break;
                case LogType.Log:
                    WriteLog(string.Format("{0}. [Debug]: {1}", logTime, condition), stackTrace);
                    break;
                case LogType.Exception:
                    WriteLog(string.Format("{0}. [Exception]: {1}", logTime, condition), stackTrace, new Color32(255, 40, 40, 255));
                    if (UnityEngine.Application.isEditor && toggreShowOnError.isOn)
                        Visible = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void WriteLog(string message, string stackTrace, Color32 textColor, Color32 backgroundColor)
        {
            // Writes that happen before OnAwake creates the list are ignored.
            if (entries_ == null)
                return;
            // Only a message identical to the previous one is dropped; callback messages include
            // the timestamp, so repeats in different hundredths of a second are both kept.
            if (message == lastMessage_)
            {
                return;
            }
            // Messages longer than 500 characters are cut to their first 500.
            if (message.Length > 500)
            {
                message = message.Substring(0, 500);
            }
            lastMessage_ = message;
            var entryGameObject = Instantiate(entryPrefab) as LogEntryViewModel;
            // ReSharper disable UseObjectOrCollectionInitializer
            var logEntry = new Zallanex.ViewModels.Development.LogEntry();
            // ReSharper restore UseObjectOrCollectionInitializer
            // ReSharper disable ExceptionNotDocumented
            logEntry.Message = message;
            logEntry.StackTrace = stackTrace;
            // ReSharper restore ExceptionNotDocumented

            entryGameObject.Color = textColor;
            entryGameObject.LogEntry = logEntry;
            entryGameObject.transform.SetParent(scrollEntries.transform, false);
            entries_.Add(entryGameObject);
            // When a 101st entry is added, the oldest is removed from the list and its object
            // destroyed, leaving 100.
            if (entries_.Count > 100)
            {
                var toDelete = entries_[0];
                entries_.RemoveAt(0);
                Destroy(toDelete.gameObject);
            }

            // Scrolls to the bottom so the newest entry is visible.
            scrollBar.value = 0;
        }

        /// <summary>
        /// Uses a fully transparent background colour.
        /// </summary>
        public void WriteLog(string message, string stackTrace, Color32 textColor)
        {
            WriteLog(message, stackTrace, textColor, new Color32(0, 0, 0, 0));
        }

        /// <summary>
        /// Uses light grey text.
        /// </summary>
        public void WriteLog(string message, string stackTrace)
        {
            WriteLog(message, stackTrace, new Color32(240, 240, 240, 255));
        }

        /// <summary>
        /// Uses an empty stack trace.
        /// </summary>
        public void WriteLog(string message)
        {
            WriteLog(message, string.Empty);
        }
        #endregion
    }
}
