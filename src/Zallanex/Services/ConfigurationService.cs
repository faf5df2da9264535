/*
 * Builds the runtime IConfig values from persisted and project settings: the data URL, the local
 * data path and a fixed Android key string. Both working constructors pick a source URL, pass it
 * through SetDataUrl, derive DataPath from the current context and register a command with
 * GlobalCommands.SetDataUrl that can change the URL later. SetDataUrl is the single place that
 * turns a URL string into DataUrl and AdminkaName, so both properties always change together.
 */
using System;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using TalriTec.FancyAmf;
using TalriTec.FancyTools;
using TalriTec.Interactive;
using TalriTec;

namespace Zallanex.Services
{
    public class ConfigurationService : IConfig
    {
        public ConfigurationService(String fixedContext)
        {
            var settings = FancySettingsProvider.Settings;

            // The precache override wins whenever its ValueOr(null) result is non-null; otherwise
            // the configured DataUrl value is used.
            var dataUrl = settings.DataUrlPrecacheOverride.ValueOr(null) ?? settings.DataUrl.Value;
            SetDataUrl(dataUrl);

            AndroidPublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAmr82TyxP74XAcuJ0bLxSgLejfX/ojdS4OwDiGpSFhECDeiJRLelVaHiRw/R/jg7wF91NJhVNdlHJvXcc3SlfGR8wOacC3t+NotsIBmHjv4CRdi2SYYGGj2NDpJ2DVCknVyhTWGRCCWUPsw1W2wHjFZUsEklQ7pfvsLXl7xrtemz2o5aWss1vj89jVdkpJgHgkb/IYkXe0+1zgYAaamvinTPM4y0rO/F3Wltgk7NrBQHJ5I8Dv2kXKfDZvGlEYtVUY+HAY9Rk6G/0/Uj1WFEGneDHoghNbiaHgV8uDF+xWb+xv9ayswyku1MNZQ1GMcwNxqPkEeWhqwOXZn01tUdF8QIDAQAB";

            // Null or empty fixedContext falls back to ZallanexUtils.Context, and a null context
            // then becomes "web" below.
            var context = string.IsNullOrEmpty(fixedContext) ? ZallanexUtils.Context : fixedContext;

            DataPath = ZallanexSettings.DataPathFor(context ?? "web", "ru");
            Log.Info("Current datapath is {0}", DataPath);

            // Writing settings.DataUrl before SetDataUrl stores the new URL in settings as well as
            // in this instance's DataUrl and AdminkaName.
            SetDataUrlCommand = new DelegateCommand<string>(url =>
                                                                {
                                                                    Debug.LogWarning("URI CHANGED: " + url);
                                                                    settings.DataUrl = url;
                                                                    SetDataUrl(url);
                                                                });

            GlobalCommands.SetDataUrl.RegisterCommand(SetDataUrlCommand);
        }

        /// <summary>
        /// Passes an empty string, so the context always comes from ZallanexUtils.Context.
        /// </summary>
        public ConfigurationService() : this(string.Empty)
        {
        }

        /// <summary>
        /// Ninject uses the [Inject] constructor; here a non-empty AdminkaUrl in the saved game
        /// overrides the settings URL, and no precache override or fixed context is consulted.
        /// </summary>
        [Inject]
        public ConfigurationService(IPersistenceService persistence)
        {
            var settings = FancySettingsProvider.Settings;

            string dataUrl = null;
            if (!string.IsNullOrEmpty(persistence.Data.AdminkaUrl))
            {
                Log.Warning("Using AdminkaUrl override from savegame: {0}", persistence.Data.AdminkaUrl);
                dataUrl = persistence.Data.AdminkaUrl;
            }
            else
            {
                dataUrl = settings.DataUrl.Value;                
            }
            SetDataUrl(dataUrl);

            AndroidPublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAmr82TyxP74XAcuJ0bLxSgLejfX/ojdS4OwDiGpSFhECDeiJRLelVaHiRw/R/jg7wF91NJhVNdlHJvXcc3SlfGR8wOacC3t+NotsIBmHjv4CRdi2SYYGGj2NDpJ2DVCknVyhTWGRCCWUPsw1W2wHjFZUsEklQ7pfvsLXl7xrtemz2o5aWss1vj89jVdkpJgHgkb/IYkXe0+1zgYAaamvinTPM4y0rO/F3Wltgk7NrBQHJ5I8Dv2kXKfDZvGlEYtVUY+HAY9Rk6G/0/Uj1WFEGneDHoghNbiaHgV8uDF+xWb+xv9ayswyku1MNZQ1GMcwNxqPkEeWhqwOXZn01tUdF8QIDAQAB";

            var context = ZallanexUtils.Context;

            DataPath = ZallanexSettings.DataPathFor(context ?? "web", "ru");
            Log.Info("Current datapath is {0}", DataPath);

            SetDataUrlCommand = new DelegateCommand<string>(url =>
                                                                {
                                                                    Debug.LogWarning("URI CHANGED: " + url);
                                                                    settings.DataUrl = url;
                                                                    SetDataUrl(url);
                                                                });

            GlobalCommands.SetDataUrl.RegisterCommand(SetDataUrlCommand);
        }

        public string AdminkaName { get; private set; }

        private void SetDataUrl(string url)
        {
            DataUrl = new Uri(url.Contains("://") ? url : ("http://" + url + "/"));
            
            AdminkaName = url.Replace("game.", string.Empty).Replace(".studio.example", string.Empty);

            Debug.Log("data url set to: " + DataUrl);
        }

        #region Implementation of IConfig

        public ICommand SetDataUrlCommand { get; private set; }
        public Uri DataUrl { get; private set; }
        public string DataPath { get; private set; }
        public string AndroidPublicKey { get; private set; }

        #endregion
    }
}
