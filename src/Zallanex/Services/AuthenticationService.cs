/*
 * Logs a guest in against the server's auth.php and keeps the session cookies and support id in
 * persisted data. On mobile, LoginGuest first waits until a device UDID is available. It then
 * sends device and client data together with the stored cookies. A transport failure or a false
 * status queues a retry after 10 seconds. A successful reply updates the server time, cookies and
 * support id, marks the user logged in, and raises Authenticating with the reply.
 */
namespace Zallanex.Services {
  using JetBrains.Annotations;
  using TalriTec.Commands;
  using TalriTec.FancyAmf;
  using TalriTec.Extensions;
  using Interlace.Amf;
  using TalriTec.Managers;
  using Models;
  using Ninject;
  using Zallanex.Infrastructure;
  using System;
  using System.Collections.Generic;
  using System.Text.RegularExpressions;
  using UnityEngine;
  using TalriTec.Utils;

  public class AuthenticationService : IAuthentication {
    private readonly TimeSpan reauthTimeout_ = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Holds the wait and retry steps, which run in the order they are added.
    /// </summary>
    private CommandQueue authQueue_;
    private IConfig config_;
    private IPersistenceService persistenceService_;
    private Regex _cookiePattern = new Regex(@"^setCookie\[(.*)]$");

    [Inject]
    [UsedImplicitly]
    public AuthenticationService(IConfig config, IPersistenceService persistenceService) {
      config_ = config;
      persistenceService_ = persistenceService;
      authQueue_ = CommandManager.AddNewQueue();
    }

    #region IAuthentication impl

    public event EventHandler<AuthInfo> Authenticating;

    public event EventHandler CreatingCookie;

    public Dictionary<string, string> Cookies {
      get {
        return persistenceService_.Data.CookiesData;
      }

      // Cookies is backed by persisted data and can only be changed in place, not replaced.
      set {
        throw new NotSupportedException();
      }
    }

    public string SupportId {
      get {
        return persistenceService_.Data.SupportId;
      }

      set {
        persistenceService_.Data.SupportId = value;
      }
    }

    public static string FunzayGetUDID()
    {
      // Any exception is logged and turned into null, which LoginGuest treats like a missing id.
      try {
        return PelraRel.Funzay.GetUDID();
      } catch (Exception e) {
        Debug.LogWarning("Funzay.GetUDID exception: " + e.ToString());
        return null;
      }
    }

    public void Login(string email, string password) {
      throw new NotSupportedException();
    }

    /// <summary>
    ///   Логин по куки
    /// </summary>
    public void LoginGuest() {
      Debug.Log("AuthenticationService::LoginGuest begin");

      var fzudid = FunzayGetUDID();
      // On other platforms login goes on without the UDID. On mobile, WaitForCmd polls until the
      // UDID appears, then LoginGuest runs again from the queue.
      if (string.IsNullOrEmpty(fzudid) && Application.isMobilePlatform)
      {
        Logger.AddRecord("[auth] fzudid not found. Start waiting for FunzayGetUDID()", Logger.LoggerLevel.SPECIAL);
        var waitCmd = new TalriTec.Commands.WaitForCmd(() => {
          return !string.IsNullOrEmpty(FunzayGetUDID());
        });
        authQueue_.Add(waitCmd);
        authQueue_.Add(LoginGuest);
        return;
      }
      Debug.Log("AuthenticationService::LoginGuest Funzay.GetUDID() = " + FunzayGetUDID());

      var form = new Dictionary<string, string> {
        {"action", "gameLogin"}, {"output", "amf"}, {"loginOnly", "0"}, {"resolution", "hd"}, {"platform", PlatformUtility.GetPlatformName()},
        {"deviceId", SystemInfo.deviceUniqueIdentifier}
      };

      MhlUtils.FillClientData(form);
      Debug.Log("AuthenticationService::LoginGuest  [auth] params:" + form.DumpToString());
      Logger.AddRecord("[auth] params: " + form.DumpToString(), Logger.LoggerLevel.SPECIAL);

      // The stored cookies go into the query string together with the form fields.
      var templated = "auth.php?" + HttpUtils.BuildHttpQuery(form, Cookies);

      var uri = new Uri(config_.DataUrl + templated);

      // The reply is handled in OnGameLoginResponse_.
      DownloadService.Instance.Download(uri, OnGameLoginResponse_);

      Debug.Log("AuthenticationService::LoginGuest end");
    }

    /// <summary>
    ///   Логаут
    /// </summary>
    public void Logout() {
      // Clears the persisted cookie dictionary in place; IsLoggedIn is left unchanged.
      Cookies.Clear();
    }

    public bool IsLoggedIn { get; private set; }

    #endregion

    private void OnGameLoginResponse_(bool success, byte[] data) {
      if (!success) {
        Debug.LogError("[auth] Unable to create guest: server unavailable");

        //reset custom adminka url
        if (!string.IsNullOrEmpty(persistenceService_.Data.AdminkaUrl)) {
          System.Log.Warning("Unable to connect to server with custom adminka url - {0}, resetting custom adminka url, please, restart to connect to default adminka", persistenceService_.Data.AdminkaUrl);
          persistenceService_.Data.AdminkaUrl = string.Empty;
        }

        authQueue_.Add(new WaitCmd(reauthTimeout_));
        authQueue_.Add(LoginGuest);
        return;
      }

      var amf = AmfReader.Read(data) as AmfArray;
      Logger.AddRecord("OnAuthResponse", amf, Logger.LoggerLevel.SPECIAL);

      // A missing or non-bool status counts as success; only an explicit false triggers a retry.
      if (!(amf["status"] as bool? ?? true)) {
        Debug.LogError("[auth] " + amf["error"]);
        authQueue_.Add(new WaitCmd(reauthTimeout_));
        authQueue_.Add(LoginGuest);
        return;
      }

      amf.Find<double>("initTime").AndThen(TimeUtils.UpdateServerTime);
      
      UpdateCookies_(Cookies, amf);
      SupportId = ParseSupportId_(amf);

      IsLoggedIn = true;

      // lang is written into the reply just before it is handed on, and only when a subscriber
      // exists.
      if (Authenticating != null) {
        amf["lang"] = "ru";
        Authenticating(this, new AuthInfo(amf));
      }
    }

    /// <summary>
    /// Only keys of the form setCookie[name] with a non-empty name count. For example,
    /// setCookie[sid]=abc is stored under the full key setCookie[sid], and a null value removes
    /// that key. Data is flushed once if any such key was seen.
    /// </summary>
    private void UpdateCookies_(IDictionary<string, string> cookies, AmfArray amf) {
      var needFlush = false;
      foreach (var element in amf.AssociativeElements) {
        var key = _cookiePattern.Match(element.Key).Groups[1].Value;
        if (string.IsNullOrEmpty(key)) {
          continue;
        }

        if (element.Value != null) {
          cookies[element.Key] = element.Value.ToString();
        } else {
          cookies.Remove(element.Key);
        }

        needFlush = true;
      }

      if (needFlush) {
        persistenceService_.Flush();
      }
    }

    /// <summary>
    /// Returns the cid element as a string, or an empty string when it is absent.
    /// </summary>
    private String ParseSupportId_(AmfArray amf) {
      return
        amf.AssociativeElements
          .Find("cid")
          .Map(sid => sid.ToString())
          .ValueOr(string.Empty);
    }
  }
}
