/*
 * Sells one non-consumable skin through Unity IAP: Start initializes the store, and the screen
 * acts as the store listener for the results. Once the controller is set, the price label and
 * purchases work; until then a buy click shows the error popup and retries initialization. A
 * completed purchase marks the skin as bought and, if this screen is showing, switches to skin 1,
 * respawns the background and returns to the main menu. Failures hide the loading popup and report
 * the reason.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace GarbeRix
{
  public class BuyScreen : Screen, IStoreListener
  {
    /// <summary>
    /// Store product id registered with the builder, used to read the price and to start the
    /// purchase.
    /// </summary>
    public static readonly string Id = "ru.renmetec.garberix.humanskin";

    private IStoreController controller;
    public TextPopup Error;
    private IExtensionProvider extensions;
    public Popup LoadingPopup;
    public TextMeshProUGUI Price;

    public void OnInitializeFailed(InitializationFailureReason error)
    {
      // The named reasons share the handling below; any other value throws before the message is
      // set.
      switch (error)
      {
        case InitializationFailureReason.PurchasingUnavailable:
          break;
        case InitializationFailureReason.NoProductsAvailable:
          break;
        case InitializationFailureReason.AppNotKnown:
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(error), error, null);
      }

      Error.Text.text = $"Initialize Purchase Fail reason: {error}";
      Debug.LogError($"Initialization fail reason: {error}");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
      RunTimeData.Options.SkinBought = true;
      Debug.Log($"Purchase Completed: {e.purchasedProduct}");

      // Outside this screen only the bought flag is set, so the skin is not switched there.
      if (UI.CurrentScreen == this)
      {
        LoadingPopup.HideAnimation();
        RunTimeData.Options.Skin = 1;
        UI.AssetCollection.FrogSkinCollection.SetSkin(1);
        RunTimeData.BackgroundManager.Spawn();
        GoTo(UI.MainMenuScreen);
      }

      // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
      return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
      switch (p)
      {
        case PurchaseFailureReason.PurchasingUnavailable:
          break;
        case PurchaseFailureReason.ExistingPurchasePending:
          break;
        case PurchaseFailureReason.ProductUnavailable:
          break;
        case PurchaseFailureReason.SignatureInvalid:
          break;
        case PurchaseFailureReason.UserCancelled:
          break;
        case PurchaseFailureReason.PaymentDeclined:
          break;
        case PurchaseFailureReason.DuplicateTransaction:
          break;
        case PurchaseFailureReason.Unknown:
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(p), p, null);
      }

      LoadingPopup.HideAnimation();
      Error.Text.text = $"Purchase Fail reason: {p}";
      Error.ShowAnimation();
      Debug.LogError($"Purchase Fail reason: {p}");
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
      this.controller = controller;
      this.extensions = extensions;

      // Asks the Apple extension to restore earlier purchases, which arrive again through
      // ProcessPurchase; the result is only logged.
      extensions.GetExtension<IAppleExtensions>().RestoreTransactions(
        result =>
        {
          if (result)
          {
            Debug.Log("Restore inApp succeded");
          }
          else
          {
            Debug.LogError("Restore inApp failed");
          }
        }
      );
    }

    private void Start()
    {
      InitalizeIap();
    }

    private void InitalizeIap()
    {
      var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

      builder.AddProduct(Id, ProductType.NonConsumable);

      UnityPurchasing.Initialize(this, builder);
    }

    public override void OnShow()
    {
      // Before initialization finishes, the price label keeps its previous text.
      if (controller != null)
      {
        Price.text = controller.products.WithID(Id).metadata.localizedPriceString;
      }
    }

    public void OnBuyClick()
    {
      if (controller != null)
      {
        LoadingPopup.ShowAnimation();
        controller.InitiatePurchase(Id);
      }
      else
      {
        Error.ShowAnimation();
        InitalizeIap();
      }
    }

    public void OnBackButtonClick()
    {
      GoTo(UI.MainMenuScreen);
    }
  }
}
