/*
 * Confirmation popup for buying one shop item. InitShopItem looks up the item by number in
 * GlobalManager's shop list and shows its price and icon. OK runs the callback and then destroys
 * the popup, while Cancel only destroys it.
 */
using UnityEngine;

public class ShopItemBuyPopup : MonoBehaviour
{
    public delegate void VoidDelegate();                        // 콜백함수 형태의 선언

    public UISprite spItemIcon;
    public UISprite spPriceIcon;
    public UILabel lbCount;
    public UIButton btnOk;
    public UIButton btnCencel;
    public TweenScale ts;
    public VoidDelegate callback;

    public void InitShopItem(int itemNo, VoidDelegate del = null)
    {
        ItemInfo itemInfo = cSingleton<GlobalManager>.instance.shopItemListDic[itemNo];
        ts.ResetToBeginning();
        ts.PlayForward();
        // The price is comma-grouped; for example, 1500 shows as "1,500 개".
        lbCount.text = string.Format("{0} 개", Utility.GetLongToString(itemInfo.price));
        // A null del keeps any callback set earlier.
        if (del != null)
        {
            callback = del;
        }

        EventDelegate.Add(btnOk.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();

            if (callback != null)
            {
                callback();
            }

            Destroy(gameObject);
        });
        EventDelegate.Add(btnCencel.onClick, () =>
        {
            cSingleton<SoundManager>.instance.Buttoneffectpaly();
            Destroy(gameObject);
        });

        spItemIcon.spriteName = itemInfo.iconKey;
        spItemIcon.MakePixelPerfect();
        // Scaling after MakePixelPerfect shrinks the icon to 80% of its native size.
        spItemIcon.transform.localScale = Vector3.one * 0.8f;
    }
}
