/*
 * Shows a sale offer with its store price and discount and buys one non-consumable product on
 * request. When a purchase completes, it marks the sale bought and closes itself.
 */
using UnityEngine;

public class MegaSalePopup : MonoBehaviour {

    PricingItem pricingItem;

    public GameObject ToolTip;

    public UILabel PriceLabel;

    public UILabel DiscLabel;

    string productId = "com.ralletec.littlesinghamrun.allcontent";

   void OnEnable() 
   {
       pricingItem = GameManager.instance.GetPricingToolItem("MEGA_SALE");
       ToolTip.SetActive(false);
       PriceLabel.text = IAPManager.instance.GetIAPPrice(productId);
       // Falls back to the fixed 90% text when no pricing item is found.
       DiscLabel.text = (pricingItem == null) ? "90%" : pricingItem.Discount;
       // The handler is added on every enable and removed in OnDisable, so at most one
       // subscription is live, and only while the popup is showing.
       IAPManager.OnPurcahseComplete += OnPurchase;
   }

   void OnDisable()
   {
       IAPManager.OnPurcahseComplete -= OnPurchase;
   }
   void OnPurchase()
   {
       DataManager.instance.MegaSalePurchased = true;
       HideScreen();
   }


   public void EnableToolTip()
   {
       ToolTip.SetActive(true);
   }

   public void HideScreen()
   {
       GUIManager.instance.activateObject(GUIManager.instance.MegaSalePopUp, false);
   }

   public void OnBuyButtonClicked()
   {
       if (Application.internetReachability == NetworkReachability.NotReachable)
       {
           GUIManager.instance.ShowFullyUpgradePopup(true);
           GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = PopupTexts.instance.Store_Offline();
       }
       else 
           IAPManager.Instance.PurchaseIAPItem(productId,RGPlugins.Billing.RGPurchaseType.NON_CONSUMABLE,string.Empty);
   }
}
