namespace COMMON
{
    /// <summary>
    /// Sounds shared by every screen. SoundManager loads each by its name without the "eSE_"
    /// prefix, e.g. eSE_Button plays the clip "Button".
    /// </summary>
    public enum eSE
    {
        eSE_Button,
        eSE_Big_Popup,
        eSE_InGameClear,
        eSE_InGameStart,
        eSE_ItemGet,
        eSE_ItemCom,
        eSE_ItemDis,
        eSE_PageMove,
        eSE_StageBack,
        eSE_StageSelect
    }
}
