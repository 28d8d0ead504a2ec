/*
 * Runs a lobby shop window with cash, gold and item tabs, each of which rebuilds a grid of shop
 * item widgets from the global shop catalog, filtered by item kind. Init should run before the
 * other methods, since they use the lobby manager it stores. Init also wires each tab toggle to
 * highlight itself and repopulate, hooks the exit button to Off, and hides the window. OpenShopTab
 * shows the window and selects a tab, while Off plays a click sound, hides the window and restores
 * the lobby's top widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
    public UIGrid grid;
    public GameObject prefabShopItem;
    public SDToggle toggleCash;
    public SDToggle toggleGold;
    public SDToggle toggleItem;
    public UIButton btnExit;
    public UIPanel panel;
    /// <summary>
    /// Holds only the widgets created by the latest SettingItemList call, so the next rebuild can
    /// destroy exactly those.
    /// </summary>
    public List<GameObject> shopItemList = new List<GameObject>();
    public LobbyManager lobbyManager;

    public void Init(LobbyManager lobbyM)
    {
        lobbyManager = lobbyM;
        
        toggleGold.Init(() =>
        {
            SelectTab(toggleGold);
            SettingItemList(LobbyManager.ItemTabType.gold);
        },false);
        
        toggleItem.Init(() =>
        {
            SelectTab(toggleItem);
            SettingItemList(LobbyManager.ItemTabType.item);
        },false);
        
        toggleCash.Init(() =>
        {
            SelectTab(toggleCash);
            SettingItemList(LobbyManager.ItemTabType.cash);
        },true);

        EventDelegate.Add(btnExit.onClick, Off);
        
        gameObject.SetActive(false);
    }

    public void SettingItemList(LobbyManager.ItemTabType itemTabType)
    {
        foreach (var obj in shopItemList)
        {
            // DestroyImmediate removes the old widgets at once rather than at frame end, so
            // grid.Reposition later in this same call lays out only the new set.
            DestroyImmediate(obj);
        }
        shopItemList.Clear();

        // An entry gets a widget only when its kind matches the tab: DIA for cash, GOLD for gold,
        // and nickname change, score reset or double talisman for item. Any other kind appears on
        // no tab.
        foreach (var shopInfo in cSingleton<GlobalManager>.instance.shopItemListDic)
        {
            if(itemTabType == LobbyManager.ItemTabType.cash && shopInfo.Value.kind == ItemKind.DIA)
            {
                var obj = Instantiate(prefabShopItem, grid.transform);
                // Starts at the grid origin; grid.Reposition at the end places every child.
                obj.transform.localPosition = Vector3.zero;
                var shopItem = obj.GetComponent<ShopItem>();
                shopItem.Init(shopInfo.Value.itemNo, lobbyManager);
                shopItemList.Add(obj);
            }
            else if (itemTabType == LobbyManager.ItemTabType.gold && shopInfo.Value.kind == ItemKind.GOLD)
            {
                var obj = Instantiate(prefabShopItem, grid.transform);
                obj.transform.localPosition = Vector3.zero;
                var shopItem = obj.GetComponent<ShopItem>();
                shopItem.Init(shopInfo.Value.itemNo, lobbyManager);
                shopItemList.Add(obj);
            }
            else if (itemTabType == LobbyManager.ItemTabType.item)
            {
                if (shopInfo.Value.kind == ItemKind.NICKNAME_CHANGE
                    || shopInfo.Value.kind == ItemKind.SCORE_RESET
                    || shopInfo.Value.kind == ItemKind.DOUBLE_TALISMAN)
                {
                    var obj = Instantiate(prefabShopItem, grid.transform);
                    obj.transform.localPosition = Vector3.zero;
                    var shopItem = obj.GetComponent<ShopItem>();
                    shopItem.Init(shopInfo.Value.itemNo, lobbyManager);
                    shopItemList.Add(obj);
                }
            }
        }

        grid.Reposition();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Off()
    {
        cSingleton<SoundManager>.instance.Buttoneffectpaly();
        gameObject.SetActive(false);
        lobbyManager.TopWidgetAllActive();
    }

    void SelectTab(SDToggle toggle)
    {
        toggleCash.Active(false);
        toggleGold.Active(false);
        toggleItem.Active(false);
        toggle.Active(true);
        // Resets the scroll panel to a fixed start position and clip offset, and disables any
        // SpringPanel so a running spring motion cannot pull the view away from this reset.
        panel.transform.localPosition = new Vector3(-55,-95,0);
        panel.clipOffset = new Vector2(55, 0);
        SpringPanel spring = panel.GetComponent<SpringPanel>();
        if(spring != null)
        {
            spring.enabled = false;
        }
    }

    public void OpenShopTab(LobbyManager.ItemTabType type)
    {
        Open();
        // A type outside these three cases leaves the tab highlights unchanged, and
        // SettingItemList then builds an empty grid for it.
        switch (type)
        {
            case LobbyManager.ItemTabType.cash:
                SelectTab(toggleCash);
                break;
            case LobbyManager.ItemTabType.gold:
                SelectTab(toggleGold);
                break;
            case LobbyManager.ItemTabType.item:
                SelectTab(toggleItem);
                break;
        }
        SettingItemList(type);
    }
}
