/*
 * Test screen whose four buttons, wired in Awake, each buy a cash product through IAPManager by id
 * and number, from cash1 with 1 through cash4 with 4, passing an empty completion callback.
 */
using UnityEngine;

public class ShopTest : MonoBehaviour
{
    public UIButton btnTest_0;
    public UIButton btnTest_1;
    public UIButton btnTest_2;
    public UIButton btnTest_3;
    void Awake()
    {
        EventDelegate.Add(btnTest_0.onClick, () =>
        {
            BuyItem("cash1", 1);
        });

        EventDelegate.Add(btnTest_1.onClick, () =>
        {
            BuyItem("cash2", 2);
        });

        EventDelegate.Add(btnTest_2.onClick, () =>
        {
            BuyItem("cash3", 3);
        });

        EventDelegate.Add(btnTest_3.onClick, () =>
        {
            BuyItem("cash4", 4);
        });
    }

    void BuyItem(string item_id, int itemNubmer)
    {
        cSingleton<IAPManager>.instance.BuyProductCash(item_id, itemNubmer, () =>
        {
        });
    }
}
