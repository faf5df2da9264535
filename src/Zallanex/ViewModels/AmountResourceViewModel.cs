/*
 * Shows one stat as an icon next to a text value inside a UI layout group. SetIconAndValue fills
 * the icon through the injected icon service, writes the text and marks the view dirty. The next
 * Update then sets the icon's LayoutElement width from the icon's height. SetBackground wraps the
 * already assigned icon in a new sprite image and centres the icon inside it.
 */
using System.Collections.Generic;using UnityEngine;
using UnityEngine.UI;
using TalriTec.Mvvm;
using TalriTec.Managers;
using TalriTec.Infrastructure;
using Zallanex.Infrastructure;

using Ninject;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.ViewModels
{
public class AmountResourceViewModel : ViewModelBase
{
    public Image icon;
    public UnityEngine.UI.Text value;
    [Inject]
    private IGuiIconsService IconService_ { get; set; }
    [Inject]
    private ISpriteManager SpriteManager_ { get; set; }
    private LayoutElement element;
    /// <summary>
    /// Set by SetIconAndValue and cleared by the next Update, so the width is applied one frame
    /// later, after the icon service has set the image.
    /// </summary>
    private bool dirty=false;
    public RectTransform RectTransform { get { return GetComponent<RectTransform>(); } }
    public void SetIconAndValue(string statistic, int value)
    {
        SetIconAndValue( statistic, value.ToString() );
    }

    public void SetIconAndValue(string statistic, string value)
    {
        IconService_.InitializeImage(ref icon, statistic);
        this.value.text = value.ToString();
        dirty = true;
        // The LayoutElement is added only on the first call, and later calls reuse it.
        if(element == null)
        {
            element = icon.gameObject.AddComponent<LayoutElement>();
        }
    }

    public void SetBackground(string back)
    {
        // The background is a new GameObject parented to this view, and the icon becomes its
        // child, centred by its middle anchors.
        Image image = new GameObject().AddComponent<Image>();
        image.sprite = SpriteManager_.GetSprite(back);
        image.SetNativeSize();
        image.transform.SetParent(transform , false);
        icon.transform.SetParent( image.transform , false );
        icon.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        icon.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        icon.rectTransform.anchoredPosition = Vector2.zero;
    }

    void Update()
    {
        if (dirty)
        {
            dirty = false;
            // Width copies sizeDelta.y, so an icon 48 units tall gets a preferred width of 48 and
            // keeps a square slot.
            element.preferredWidth = icon.rectTransform.sizeDelta.y;
        }
    }
}
}
