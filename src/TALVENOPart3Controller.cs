using UnityEngine;

// Part 3, the shop: shows the stone shop and asks the server for the items on sale.
public class TALVENOPart3Controller : TALVENOPartBaseController
{
    public static TALVENOPart3Controller part3Instance;

    // Set by part 1 before switching here for the recharge and discount-card items; the part always
    // opens on the stone shop, which holds them, so the flag is only cleared.
    public bool bFirstTehui;

    private QQShopBuyStoneView mStoneShop;

    void Awake()
    {
        part3Instance = this;
    }

    public override string getTitle()
    {
        return StringsController.GetString(90403);
    }

    public override void uiWillShowPart()
    {
        SQYUIPlayer.playerInstanse.freshPlayerInfo();
        SQYUIController.uiCtrlInstance.Title_Cur2Sub();
    }

    public override void uiDidShowPart()
    {
        showStoneShop();
    }

    public override int uiResetPart()
    {
        showStoneShop();
        return 0;
    }

    public override void uiDidHiddenPart()
    {
        if (mStoneShop != null)
        {
            Destroy(mStoneShop.gameObject);
            mStoneShop = null;
        }
    }

    public override int OnBack()
    {
        SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(0);
        return 0;
    }

    private void showStoneShop()
    {
        bFirstTehui = false;
        if (mStoneShop == null)
        {
            mStoneShop = QQShopBuyStoneView.CreateView();
            mStoneShop.transform.parent = transform;
            mStoneShop.transform.localPosition = Vector3.zero;
        }
        FreshStoneShopOnSale();
    }

    // Asks again for the items on sale of the open stone shop.
    public void FreshStoneShopOnSale()
    {
        if (mStoneShop == null)
        {
            return;
        }
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseShopOnSale);
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.SHOP_ON_SALE, new ShopMenuParam(onApplicationLaunched.playerController.ur_id)));
        Conntecting.ShowView(2036);
    }

    private void ResponseShopOnSale(Response r)
    {
        ExceptionResponse er = r as ExceptionResponse;
        Request req = er != null ? er.retryRequest : r.request;
        if (req == null || req.requestType != RequestType.SHOP_ON_SALE)
        {
            return;
        }
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseShopOnSale);
        Conntecting.HiddenView();
        if (er != null)
        {
            UIPrompt.ShowErrorPrompt(er.exception, null);
        }
        else if (r.status == Response.ERROR)
        {
            UIPrompt.ShowErrorPrompt(r.errorCode, null);
        }
        else if (mStoneShop != null)
        {
            mStoneShop.updateUIWithRespone(r as ShopOnSaleResponse);
        }
    }
}
