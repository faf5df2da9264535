/*
 * Authentication contract: email and password or guest login, logout, and login state. It also has
 * a settable support id, a cookie dictionary, and the Authenticating and CreatingCookie events.
 */
using System;
using System.Collections.Generic;

namespace Zallanex.Infrastructure
{
  public interface IAuthentication
  {
    event EventHandler<AuthInfo> Authenticating;

    event EventHandler CreatingCookie;

    String SupportId { get; set; }

    Dictionary<String, String> Cookies { get; set; }

    void Login(String email, String password);

    void LoginGuest();

    void Logout();

    Boolean IsLoggedIn { get; }
  }
}
