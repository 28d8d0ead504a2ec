/*
 * Runs in-app purchases through Unity IAP for seven consumable products registered under Google
 * Play store IDs. Init sets up the store once, and UnityPurchasing calls back into OnInitialized,
 * which stores the controller and extensions that IsInitialized checks before any purchase.
 * BuyProductCash starts a purchase. The store then calls ProcessPurchase, which validates the
 * receipt and matches its product id against GlobalManager's shop list. It then sends the item
 * number and purchase token to the server as a BuyIAP operation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPManager : cSingleton<IAPManager>, IStoreListener
{
    public delegate void VoidDelegate();

    /// <summary>
    /// These are static, so store setup is shared by every instance. Both stay null until
    /// OnInitialized runs, and IsInitialized requires both.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private const string productId1 = "cash1";
    private const string productId2 = "cash2";
    private const string productId3 = "cash3";
    private const string productId4 = "cash4";
    private const string productId5 = "cash5";
    private const string productId6 = "cash6";
    private const string productId7 = "cash7";

    private int ItemNo = -1;
    private VoidDelegate LodingDelegate;

    public CrossPlatformValidator validator;
    public bool isInit = false;

    /// <summary>
    /// isInit makes repeat calls do nothing. The static controller check also skips setup when an
    /// earlier instance has already completed it.
    /// </summary>
    public void Init()
    {
        if (isInit)
            return;
        isInit = true;
        DontDestroyOnLoad(gameObject); // 씬 변경이 되어도 계속 존재하게 만든다.
        if (m_StoreController == null) //처음 초기화
            InitalizePurchasing();
        Debug.Log("IAPManager.Init Call");
    }


    public void InitalizePurchasing() // 초기화
    {
        if (IsInitialized())
            return;

        // Receipts are checked against the Google Play and Apple tangle data and against this
        // app's bundle identifier.
        validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(productId1, ProductType.Consumable, new IDs
        {
            { productId1, GooglePlay.Name},
        });
        builder.AddProduct(productId2, ProductType.Consumable, new IDs
        {
            { productId2, GooglePlay.Name},
        });
        builder.AddProduct(productId3, ProductType.Consumable, new IDs
        {
            { productId3, GooglePlay.Name},
        });
        builder.AddProduct(productId4, ProductType.Consumable, new IDs
        {
            { productId4, GooglePlay.Name},
        });
        builder.AddProduct(productId5, ProductType.Consumable, new IDs
        {
            { productId5, GooglePlay.Name},
        });
        builder.AddProduct(productId6, ProductType.Consumable, new IDs
        {
            { productId6, GooglePlay.Name},
        });
        builder.AddProduct(productId7, ProductType.Consumable, new IDs
        {
            { productId7, GooglePlay.Name},
        });
        // Initialization completes asynchronously. Until OnInitialized stores the controller,
        // BuyProductID only logs and starts nothing.
        UnityPurchasing.Initialize(this, builder);
        Debug.Log("Call <InitalizePurchasing>");
    }
    private bool IsInitialized() // 초기화 체크
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductCash(string productid, int ItemNumber, VoidDelegate dgate) //오바로드 CASH
    {
        LodingDelegate = dgate;
        BuyProductID(productid, ItemNumber);//구매 시작
    }
    /// <summary>
    /// A purchase starts only when the store is ready and the id names a product available to buy.
    /// Otherwise the method only writes to the log.
    /// </summary>
    private void BuyProductID(string productid, int ItemNumber) //구매 시작
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productid);
            if (product != null && product.availableToPurchase)
            {
                ItemNo = ItemNumber;
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("구매뭔가없다");
            }
        }
        else
        {
            Debug.Log("초기화되지않았따");
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) //초기화 끝
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        Debug.Log("Call <OnInitialized>");
    }

    public void OnInitializeFailed(InitializationFailureReason error) //초기화 실패
    {
        Debug.Log("Call <OnInitializeFailed> : " + error);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("Call <OnPurchaseFailed> : " + p);
    }

    /// <summary>
    /// Validate throws IAPSecurityException for a receipt that fails validation; the exception is
    /// caught and logged. Only Google Play receipts are acted on, and the first shop item whose
    /// productid matches gives the item number. Every path returns Complete, so the store treats
    /// the transaction as finished once this method returns.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("ProcessPurchase call");
        try
        {
            Debug.Log("ProcessPurchase try call");
            IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
            foreach (IPurchaseReceipt p in result)
            {
                GooglePlayReceipt google = p as GooglePlayReceipt;
                if (null != google)
                {
                    Debug.Log("google.productID : " + google.productID);
                    ItemInfo iteminfo = null;
                    foreach (KeyValuePair<int, ItemInfo> item in cSingleton<GlobalManager>.instance.shopItemListDic)
                    {
                        Debug.Log(item.ToString());
                        if (item.Value.productid == google.productID)
                        {
                            iteminfo = item.Value;
                            Debug.Log("iteminfo.itemNo : " + iteminfo.itemNo);
                            break;
                        }
                    }
                    if (iteminfo != null)
                    {
                        RequestBuyIAP(iteminfo.itemNo, google.purchaseToken);
                        Debug.Log("구매성공");
                    }
                    else
                    {
                        Debug.Log("아이템 리스트에 해당 IAP 아이템 정보 없음");
                    }
                }
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("먼가잘못됨");
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Packs the user id from GlobalManager, the item number and the purchase token into request
    /// parameters. It then sends them as a BuyIAP operation through the ClientPeer singleton.
    /// </summary>
    private void RequestBuyIAP(int itemno, string token)
    {
        Debug.Log("RequestBuyIAP call");
        Dictionary<byte, object> param = BuyIAPRequestParameters.GetParameters(new BuyIAPRequest
        {
            userId = cSingleton<GlobalManager>.instance.user.userId
            , itemNo = itemno
            , purchaseToken = token
        });
        cSingleton<ClientPeer>.instance.SendOperation(OperationCode.BuyIAP, param);
        Debug.Log("SendOperation call");
    }
}
