/*
 * Configures one shop entry from the item table held by GlobalManager and wires its button to the
 * matching purchase path. Init first picks labels, icon layout and visible badges by item kind. A
 * second switch then sets the price display and the click handler. DIA items are bought with real
 * money and start with an AllowIAP request to the server. GOLD, SCORE_RESET, NICKNAME_CHANGE and
 * DOUBLE_TALISMAN items cost diamonds and send BuyItem after a confirmation popup. FREE_DIA items
 * get neither a price nor a handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : MonoBehaviour
{

    public UISprite spIcon;
    public UILabel lbPrice;
    public UISprite spPriceIcon;
    public UILabel lbCount;
    public UILabel lbName;
    public UILabel lbItemInfo;

    public GameObject bonus;
    public UISprite bonusBack;
    public UILabel bonusCount;
    public GameObject objEvent;
    public UILabel lbEventCount;

    public void Init(int itemNo, LobbyManager lobbyManager)
    {
        // An item number missing from shopItemListDic leaves the prefab untouched and without a
        // click handler.
        if (GlobalManager.instance.shopItemListDic.ContainsKey(itemNo))
        {
            ItemInfo item = GlobalManager.instance.shopItemListDic[itemNo];
            this.spIcon.spriteName = item.iconKey;
            // Sizing to the sprite first and then scaling by 1.3 makes the icon 30 percent larger
            // than its native size.
            this.spIcon.MakePixelPerfect();
            this.spIcon.transform.localScale = Vector3.one * 1.3f;

            // The event badge, bonus and info text start hidden, and each kind below turns on only
            // what it uses.
            this.objEvent.SetActive(false);
            this.bonus.SetActive(false);
            this.lbItemInfo.gameObject.SetActive(false);
            switch (item.kind)
            {
                case ItemKind.FREE_DIA:
                    break;
                case ItemKind.DIA:
                    this.bonus.SetActive(true);
                    // The event badge needs both an OPEN event in the list and a bonusCount above
                    // zero. With bonusCount 0 it stays hidden even during an event.
                    if (GlobalManager.instance.eventInfoList.Find(x => x.kind == GameEventKind.OPEN) != null)
                    {
                        if (item.bonusCount > 0)
                        {
                            this.lbEventCount.text = string.Format("+{0}", Utility.GetMoneyString(item.bonusCount));
                            this.objEvent.SetActive(true);
                        }
                    }
                    else
                    {
                        this.objEvent.SetActive(false);
                    }

                    // count1 is the base amount and count2 the extra shown on the bonus badge.
                    // Both go through Utility.GetMoneyString.
                    this.lbCount.text = string.Format("{0}", Utility.GetMoneyString(item.count1));
                    this.bonusBack.spriteName = "market_bonus_back";
                    this.bonusBack.MakePixelPerfect();
                    this.bonusCount.text = string.Format("+{0}", Utility.GetMoneyString(item.count2));
                    break;
                case ItemKind.GOLD:
                    this.bonus.SetActive(false);
                    this.lbCount.text = string.Format("{0}", Utility.GetMoneyString(item.count1));
                    break;
                case ItemKind.SCORE_RESET:
                    this.bonus.SetActive(false);
                    this.lbCount.gameObject.SetActive(false);
                    // With the count label hidden, the name moves to y 130 to leave room for the
                    // description text.
                    this.lbName.transform.localPosition = new Vector3(0, 130, 0);
                    this.lbItemInfo.gameObject.SetActive(true);
                    this.lbItemInfo.text = "자신의 전적 기록을 모두\n초기화 한다.";
                    break;
                case ItemKind.NICKNAME_CHANGE:
                    this.bonus.SetActive(false);
                    this.lbCount.gameObject.SetActive(false);
                    this.lbName.transform.localPosition = new Vector3(0, 130, 0);
                    this.lbItemInfo.gameObject.SetActive(true);
                    this.lbItemInfo.text = "자신의 닉네임을 변경한다.";
                    break;
                case ItemKind.DOUBLE_TALISMAN:
                    this.bonus.SetActive(false);
                    this.lbCount.gameObject.SetActive(false);
                    this.lbName.transform.localPosition = new Vector3(0, 130, 0);
                    this.lbItemInfo.gameObject.SetActive(true);
                    // This icon is shown at native size, which reverses the earlier 1.3 scale.
                    this.spIcon.transform.localScale = Vector3.one;
                    this.spIcon.MakePixelPerfect();
                    this.lbItemInfo.text = "경기 시작 시 차감되며 승리시에\n수익이 2배로 증가하는 부적\n(잭팟, 기권승, 패배시 미적용)";
                    this.lbItemInfo.alignment = NGUIText.Alignment.Left;
                    this.lbItemInfo.spacingX = 3;
                    break;
            }
            this.lbName.text = item.itemName;

            UIButton button = GetComponent<UIButton>();
            switch (item.kind)
            {
                case ItemKind.DIA:
                    // DIA prices are not in diamonds, so the diamond icon is hidden and a text
                    // prefix is used instead.
                    this.lbPrice.text = string.Format("\\ {0}", Utility.GetLongToString(item.price));
                    this.spPriceIcon.gameObject.SetActive(false);
                    EventDelegate.Add(button.onClick, delegate ()
                    {
                        // Accounts logged in as GENERAL get an error popup. Only other login types
                        // reach the server request.
                        if(GlobalManager.instance.user.LoginType == IdType.GENERAL)
                        {
                            CommonPopup popup = GlobalManager.instance.CreatePopup(lobbyManager.cameraTrans);
                            popup.Init(CommonPopup.PopupType.OneButton, "결제 오류", "구글 or 페이스북 로그인을 하셔야\n결제를 진행할 수 있습니다.", null);
                        }
                        else
                        {
                            // The product id and item number are stored on GlobalManager before
                            // the request is sent, so they remain available after this handler
                            // returns.
                            GlobalManager.instance.currentProductId = item.productid;
                            GlobalManager.instance.currentItemNo = item.itemNo;
                            RequestAllowIAP(item.itemNo);
                        }
                    });

                    break;
                case ItemKind.GOLD:
                case ItemKind.SCORE_RESET:
                case ItemKind.NICKNAME_CHANGE:
                case ItemKind.DOUBLE_TALISMAN:
                    // Four leading spaces leave room at the start of the text for the diamond
                    // icon.
                    this.lbPrice.text = string.Format("    {0}", Utility.GetLongToString(item.price));
                    // Places the icon at the label's left edge, taking the label as centred on x
                    // 0. For example, a label 120 wide puts the icon at x -60.
                    float startposX = -lbPrice.width / 2.0f;
                    this.spPriceIcon.spriteName = "diamond";
                    this.spPriceIcon.transform.localPosition = new Vector3(startposX, 0, 0);
                    this.spPriceIcon.gameObject.SetActive(true);
                    this.spPriceIcon.MakePixelPerfect();
                    EventDelegate.Add(button.onClick, delegate ()
                    {
                        // An equal balance is enough, so 100 diamonds can buy an item priced 100.
                        // The purchase itself waits for confirmation in the popup.
                        if (GlobalManager.instance.user.dia >= item.price)
                        {
                            ShopItemBuyPopup popup = GlobalManager.instance.CreateShopItemBuyPopup(lobbyManager.cameraTrans);
                            popup.InitShopItem(itemNo, delegate ()
                            {
                                // The product id is cleared because diamond purchases have no
                                // store product, while the item number is still recorded.
                                GlobalManager.instance.currentProductId = string.Empty;
                                GlobalManager.instance.currentItemNo = item.itemNo;
                                RequestBuyItem(item.itemNo);
                            });
                        }
                        else
                        {
                            CommonPopup popup = GlobalManager.instance.CreatePopup(lobbyManager.cameraTrans);
                            popup.Init(CommonPopup.PopupType.OneButton, "구매 실패", "보유한 다이아가 부족합니다", null);
                        }
                    });
                    break;
                case ItemKind.FREE_DIA:

                    break;
            }
        }
    }

    /// <summary>
    /// Hands the store product id and item number to IAPManager.BuyProductCash with an empty
    /// completion callback.
    /// </summary>
    void BuyItem(string item_id, int itemNubmer)
    {
        IAPManager.instance.BuyProductCash(item_id, itemNubmer, delegate ()
        {

        });
    }

    /// <summary>
    /// Sends only the user id and item number, converted to a byte-keyed parameter dictionary. This
    /// class does not wait for a reply.
    /// </summary>
    void RequestAllowIAP(int itemNumber)
    {
        AllowIAPRequest request = new AllowIAPRequest();
        request.userId = GlobalManager.instance.user.userId;
        request.itemNo = itemNumber;
        Dictionary<byte, object> packet = AllowIAPRequestParameters.GetParameters(request);
        ClientPeer.instance.SendOperation(OperationCode.AllowIAP, packet);
    }

    /// <summary>
    /// Follows the same pattern as RequestAllowIAP, but with the BuyItem operation code.
    /// </summary>
    void RequestBuyItem(int itemno)
    {
        BuyItemRequest req = new BuyItemRequest();
        req.itemNo = itemno;
        req.userId = GlobalManager.instance.user.userId;
        Dictionary<byte, object> packet = BuyItemRequestParameters.GetParameters(req);
        ClientPeer.instance.SendOperation(OperationCode.BuyItem, packet);
    }
}
