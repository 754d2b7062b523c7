namespace COMMON
{
    public enum eShopStamina
    {
        eShopStamina_1,
        eShopStamina_2,
        eShopStamina_3,
        eShopStamina_4,
        eShopStamina_5
    }
}
