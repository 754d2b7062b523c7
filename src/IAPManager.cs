using UnityEngine;
using Billing;

/// <summary>
/// The game's side of the store's billing service: asks for each coin pack and hands the store's
/// answer to the shop, which stays blocked by its loading cover until then.
/// </summary>
public class IAPManager : MonoBehaviour
{
    private readonly string[] m_ProductIds = { "coin_100", "coin_330", "coin_600", "coin_1200", "coin_2000", "coin_5000" };

    private static IAPManager instance = null;
    public static IAPManager GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;

            if (null == instance)
                instance = new GameObject("IAPManager").AddComponent<IAPManager>();
        }

        return instance;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Buy_Coin_1() { Buy(0); }
    public void Buy_Coin_2() { Buy(1); }
    public void Buy_Coin_3() { Buy(2); }
    public void Buy_Coin_4() { Buy(3); }
    public void Buy_Coin_5() { Buy(4); }
    public void Buy_Coin_6() { Buy(5); }

    void Buy(int _index)
    {
        BillingService.Purchase(m_ProductIds[_index], OnPurchase);
    }

    void OnPurchase(string _productId, bool _paid)
    {
        Shop_Controller _shop = Shop_Controller.GetInstance();

        // A failed or cancelled purchase only lifts the shop's loading cover.
        if (!_paid)
        {
            _shop.Hide_BuyLoading();
            return;
        }

        switch (System.Array.IndexOf(m_ProductIds, _productId))
        {
            case 0: _shop.Complete_BuyCoin_1(); break;
            case 1: _shop.Complete_BuyCoin_2(); break;
            case 2: _shop.Complete_BuyCoin_3(); break;
            case 3: _shop.Complete_BuyCoin_4(); break;
            case 4: _shop.Complete_BuyCoin_5(); break;
            case 5: _shop.Complete_BuyCoin_6(); break;
        }
    }
}
