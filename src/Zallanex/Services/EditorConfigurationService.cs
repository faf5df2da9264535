/*
 * Supplies fixed editor IConfig values: a preset data URL, the editor data folder and the name
 * "EditorAdminka". AndroidPublicKey is never assigned here, so it stays null.
 */
using System;
using UnityEngine;
using TalriTec.FancyAmf;
using TalriTec.FancyTools;
using TalriTec.Interactive;

namespace Zallanex.Services
{
    public class EditorConfigurationService : IConfig, IEditorConfig
    {
        public EditorConfigurationService()
        {
            DataUrl = new Uri("http://game.zallanex-rc.studio.example/");
            DataPath = ZallanexSettings.DataPathFor(ZallanexSettings.DataFolders.Editor, string.Empty);

            // Unlike the runtime service, the URL is not prefixed or trimmed, so the string must
            // already be an absolute URI or the Uri constructor throws.
            SetDataUrlCommand = new DelegateCommand<string>(url => DataUrl = new Uri(url));
            GlobalCommands.SetDataUrl.RegisterCommand(SetDataUrlCommand);
        }

        #region Implementation of IConfig

        public ICommand SetDataUrlCommand { get; private set; }
        public Uri DataUrl { get; private set; }
        public string DataPath { get; private set; }
        public string AndroidPublicKey { get; private set; }
        public string AdminkaName
        {
            get { return "EditorAdminka"; }
        }

        #endregion
    }
}
