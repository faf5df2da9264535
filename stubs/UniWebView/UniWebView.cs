// Stand-in for the UniWebView plugin (UniWebView, UniWebViewEdgeInsets): keeps url and insets, shows no page (see README).
using UnityEngine;

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public class UniWebView : MonoBehaviour
{
    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool loadOnStart, autoShowWhenLoadComplete, toolBarShow, backButtonEnable = true, bouncesEnable, zoomEnable;

    void Start()
    {
        if (loadOnStart)
        {
            Load();
        }
    }

    /// <summary>
    /// Load only logs a warning and opens no page, unlike the plugin, which loads url into a web
    /// view.
    /// </summary>
    public void Load()
    {
        Debug.LogWarning("UniWebView stand-in: no web view in this build, not loading " + url);
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }
}
