/*
 * Darkens the screen around a rectangular hole. Each LateUpdate resizes four background strips so
 * they sit above, below, left and right of the hole, and SetPosition moves the hole. IsVisible
 * activates or deactivates Content, and Start sets the group's alpha to 0.7. ExecuteInEditMode
 * makes the layout also run in the editor.
 */
using Zallanex.Extensions;
using UnityEngine;
using Zallanex.ViewModels.World;
using Object = UnityEngine.Object;

/// <summary>
/// API:
/// isVisible - show something makes visible
/// SetPosition - move spotlight around (takes world position)
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
[ExecuteInEditMode]
public class FlashLight : MonoBehaviour
{
    /// <summary>
    /// Used as the long dimension of each background strip.
    /// </summary>
    private const int PRODUCTION_READY_MAGIC_NUMBER = 10000;
    
    public GameObject Content;

    public GameObject hole;
    public GameObject bgTop, bgBot, bgLeft, bgRight;

    /// <summary>
    /// screenSize.x sets both the width and the horizontal centre of the top and bottom strips.
    /// </summary>
    public Vector2 screenSize = new Vector2(2048, 1536);

    public bool IsVisible
    {
        // Reads false when Content is unassigned; setting it in that case does nothing.
        get { return Content == null ? false : Content.activeInHierarchy; }
        set
        {
            if (Content != null)
            {
                Content.SetActive(value);
            }
        }

    }

    public void SetPosition(Vector2 position)
    {
        var holeRect = hole.RectTransform();
        holeRect.position = position;
        // Reassigning localPosition from a Vector2 keeps x and y but sets the local z, left by the
        // world-space assignment, to zero.
        holeRect.localPosition = new Vector2(holeRect.localPosition.x, holeRect.localPosition.y);
    }

    private void Start()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 0.7f;
    }

    void LateUpdate()
    {
        var holeRect = hole.RectTransform();

        var sizeDelta = holeRect.sizeDelta;
        var localPosition = holeRect.localPosition;

        // The top strip is centred at screenSize.x / 2 and placed at the hole's top edge; for
        // example, a hole at y 100 with height 200 puts it at y 200.
        bgTop.RectTransform().localPosition = new Vector2(screenSize.x / 2, localPosition.y + sizeDelta.y / 2f);
        bgTop.RectTransform().sizeDelta = new Vector2(screenSize.x, PRODUCTION_READY_MAGIC_NUMBER);

        bgBot.RectTransform().localPosition = new Vector2(screenSize.x / 2, localPosition.y - sizeDelta.y / 2f);
        bgBot.RectTransform().sizeDelta = new Vector2(screenSize.x, PRODUCTION_READY_MAGIC_NUMBER);

        bgLeft.RectTransform().localPosition = new Vector2(localPosition.x - sizeDelta.y / 2, localPosition.y);
        // The side strips take the hole's rect height, so they cover only the band that the top
        // and bottom strips leave open.
        bgLeft.RectTransform().sizeDelta =  new Vector2(PRODUCTION_READY_MAGIC_NUMBER, holeRect.rect.height);

        bgRight.RectTransform().localPosition = new Vector2(localPosition.x + sizeDelta.y / 2, localPosition.y);
        bgRight.RectTransform().sizeDelta = new Vector2(PRODUCTION_READY_MAGIC_NUMBER, holeRect.rect.height);
	}
}
