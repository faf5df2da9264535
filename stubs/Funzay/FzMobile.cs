// Stand-in for the Funzay Android SDK (com.talritec.fzmobile: the community centre, its news, support and forum),
// which the project's Funzay scripts reach through Unity's Android bridge (no SDK, no web; see README). Its view keeps
// whether the centre shows and where, says so in the log, draws nothing, and tells its observers (onShow, onHide) as
// the SDK does; the back key hides it. Its controller keeps what the game tells it.
using System.Collections.Generic;
using UnityEngine;

namespace FunzayStandIn
{
    [JavaClass("com.talritec.fzmobile.Constants$Location")]
    public sealed class Location
    {
        public readonly string Path;

        public Location(string path)
        {
            Path = path;
        }
    }

    [JavaClass("com.talritec.fzmobile.fzview.FzView")]
    public sealed class FzView
    {
        readonly List<AndroidJavaProxy> observers = new List<AndroidJavaProxy>();
        readonly FzController controller;
        int id;

        public FzView(AndroidJavaObject activity)
        {
            controller = new FzController(this);
        }

        public string Shown { get; private set; }

        public void setId(int viewId)
        {
            id = viewId;
        }

        public int getId()
        {
            return id;
        }

        public void addObserver(AndroidJavaProxy observer)
        {
            observers.Add(observer);
        }

        public void setShareable(bool shareable)
        {
        }

        public FzController getController()
        {
            return controller;
        }

        public bool onKeyDown(int keyCode, AndroidJavaObject keyEvent)
        {
            if (Shown == null || keyCode != AndroidKeyEvent.KEYCODE_BACK)
            {
                return false;
            }
            Shown = null;
            Debug.Log("[Funzay] the community centre hides");
            Tell_("onHide");
            return true;
        }

        public void onPause()
        {
        }

        public void onResume()
        {
        }

        internal void Show(string path)
        {
            Shown = path;
            Debug.Log("[Funzay] the community centre shows " + (path.Length == 0 ? "its start page" : path));
            Tell_("onShow");
        }

        void Tell_(string what)
        {
            foreach (var observer in observers.ToArray())
            {
                observer.Invoke(what, new object[0]);
            }
        }
    }

    public sealed class FzController
    {
        readonly FzView view;

        internal FzController(FzView view)
        {
            this.view = view;
        }

        bool notificationsAllowed, pushesAllowed;
        int playerLevel;
        string supportId, supportExtra;
        readonly List<string> payments = new List<string>();

        public void setFacebookProvider(AndroidJavaProxy provider)
        {
        }

        public string getUDID()
        {
            return "fz-" + SystemInfo.deviceUniqueIdentifier;
        }

        public void setNotificationsAllowed(bool allow)
        {
            notificationsAllowed = allow;
        }

        public void setPushesAllowed(bool allow)
        {
            pushesAllowed = allow;
        }

        public void setPlayerLevel(int level)
        {
            playerLevel = level;
        }

        public void setSupportId(string supportId)
        {
            this.supportId = supportId;
        }

        public void setSupportExtra(string supportExtra)
        {
            this.supportExtra = supportExtra;
        }

        public void savePayment(string productId, string isoCurrency, AndroidJavaObject price, string currency, AndroidJavaObject amount)
        {
            payments.Add(productId);
        }

        public void showFunzay()
        {
            view.Show(string.Empty);
        }

        public void showFunzay(AndroidJavaObject location, string from)
        {
            view.Show(((Location)location.Java).Path);
        }
    }
}
