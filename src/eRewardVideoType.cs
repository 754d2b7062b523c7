/// <summary>
/// What a rewarded video pays for; AdsManager hands the reward to the screen of that type.
/// </summary>
public enum eRewardVideoType
{
    eVideo_Inapp_MainMenu,
    eVideo_Inapp_Shop,
    eVideo_Hint
}
