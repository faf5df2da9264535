/*
 * A WebClient whose every request gets the timeout, in milliseconds, that was passed at
 * construction.
 */
namespace Zallanex.Net {
  using System.Net;

  class WebClientWithTimeout : WebClient {
    readonly int timeout_;

    public WebClientWithTimeout(int ms) {
      timeout_ = ms;
    }

    protected override WebRequest GetWebRequest(System.Uri address) {
      var wr = base.GetWebRequest(address);
      wr.Timeout = timeout_;
      return wr;
    }
  }
}
