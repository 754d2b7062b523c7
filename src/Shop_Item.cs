/*
 * Stores a coin tier and a stamina tier, each set in the inspector, alongside three public buy
 * entry points.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class Shop_Item : MonoBehaviour
{
    [SerializeField]
    private eShopCoin m_eShopCoin;
    [SerializeField]
    private eShopStamina m_eShopStamina;

    public void Buy()
    {

    }

    public void BuyHp()
    {

    }

    public void BuyStamina()
    {

    }
}
