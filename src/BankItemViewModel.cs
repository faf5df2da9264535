/*
 * Shows one purchasable bank position: its icon, amount, currency icon and a buy button whose
 * label carries the price. Assigning PaymentPosition looks up the matching store product and
 * refreshes the icon and text. Later OnProductReceived callbacks from the payment service fill in
 * a product that arrives after assignment. The subscription is made in OnPostAwake and removed in
 * OnDestruction.
 */
using System;
using TalriTec.Extensions;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class BankItemViewModel : ViewModelBase
{
    public Image icon;

    public Text value;
    
    public Image valueIcon;
    
    public Text buttonLabel;
    
    public Button button;

    private PaymentPositions paymentPosition_;

    /// <summary>
    /// Store product matched to the position's bundleId; may be empty until the payment service
    /// delivers it.
    /// </summary>
    private Optional<Product> product_;

    /// <summary>
    /// Handle kept from the lazy icon load started in UpdateIcon.
    /// </summary>
    private IAssetHandle<Texture2D> imageHandle_;

    [Inject]
    private IGuiIconsService GuiIconsService { get; set; }

    [Inject]
    private IGameLogic GameLogic { get; set; }

    [Inject]
    private IPaymentService PaymentService { get; set; }

    public PaymentPositions PaymentPosition
    {
        get
        {
            return paymentPosition_;
        }
        // The lookup runs before UpdateInfo so the label can already use the store price when the
        // product is known; assigning null would fail in UpdateInfo, which reads the amount.
        set
        {
            paymentPosition_ = value;
            product_ = PaymentService.Products.Find(paymentPosition_.bundleId);
            UpdateIcon();
            UpdateInfo();
        }
    }

    private Optional<Product> Product
    {
        get
        {
            return product_;
        }
        set
        {
            product_ = value;
            UpdateInfo();
        }

    }

    protected override void OnPostAwake()
    {
        button.onClick.AddListener(HandleOnClick);
        PaymentService.OnProductReceived += OnProductReceived;
    }

    protected override void OnDestruction()
    {
        PaymentService.OnProductReceived -= OnProductReceived;
    }

    /// <summary>
    /// Products for other bundles, or any product arriving before a position is set, are ignored.
    /// </summary>
    private void OnProductReceived(Product product)
    {
        if (paymentPosition_ == null)
        {
            return;
        }
        if (product.ProductIdentifier != paymentPosition_.bundleId)
        {
            return;
        }

        this.Product = product;
    }

    private void HandleOnClick()
    {
        if (paymentPosition_ == null)
        {
            return;
        }

        // Always buys a quantity of 1.
        PaymentService.PurchaseProduct(paymentPosition_, 1);
    }
    
    private void UpdateIcon()
    {
        // Nothing is loaded when there is no position or its imageBg is empty, so the previous
        // icon stays.
        if (paymentPosition_ == null || paymentPosition_.imageBg == string.Empty)
        {
            return;
        }
        
        imageHandle_ = icon.LazyUpdateFromAsset(PaymentPosition.imageBg);

        if (PaymentPosition.MoneyType.Stat.StatIcon.MinigameSmallIcon != null)
        {
            GuiIconsService.InitializeImage(ref valueIcon, PaymentPosition.MoneyType.Stat.StatIcon.MinigameSmallIcon.image);
        }
    }

    private void UpdateInfo()
    {
        value.text = PaymentPosition.amount.ToString();

        // Uses the store's formatted price when a product is present; otherwise it falls back to
        // the position's own price with a dollar sign prepended.
        buttonLabel.text = Product.Fold(product => string.Format("Купить за {0}", product.FormattedPrice),
            () => string.Format("Купить за ${0}", PaymentPosition.price));
    }
}
