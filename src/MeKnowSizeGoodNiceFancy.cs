/*
 * Rebinds itself as the container's constant on Start and reports its RectTransform size,
 * quartered when MhlUtils.IsSdDevice returns true.
 */
using Zallanex.Infrastructure;
using Ninject.Syntax;
using UnityEngine;

public class MeKnowSizeGoodNiceFancy : MonoBehaviour
{
    private RectTransform rectTransform;

    /// <summary>
    /// Needs Start to have run first, because rectTransform is only assigned there. Example: an
    /// 800x600 rect on such a device reports 200x150.
    /// </summary>
    public Vector2 Size
    {
        get
        {
            if (MhlUtils.IsSdDevice())
            {
                return rectTransform.rect.size*0.25f;
            }
            return rectTransform.rect.size;
        }
    }

    // Use this for initialization
    public void Start()
    {
        NiftyInsert.Container.Rebind<MeKnowSizeGoodNiceFancy>().ToConstant(this);
        rectTransform = GetComponent<RectTransform>();
    }
}
