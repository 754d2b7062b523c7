using UnityEngine;
using DG.Tweening;

/// <summary>
/// Finding this object shows the hidden items that still exist, or hides them if any is already
/// showing.
/// </summary>
public abstract class Obj_ExistHidedItem : Obj {
    #region 숨겨진 오브젝트
    [SerializeField]
    [Header("Hided Items")]
    // 숨겨진 오브젝트
    // - 해당 오브젝트를 발견했을 때 보이게 한 오브젝트 
    Obj_Item[] hided_Obj_Items;
    #endregion 숨겨진 오브젝트

    // 숨겨진 오브젝트가 존재하는지 체크
    protected bool IsExistHidedItem() {
        // A null array throws here since Length is read unguarded; an empty one returns false.
        if ( hided_Obj_Items.Length > 0 ) {
            for (int i = 0; i < hided_Obj_Items.Length; i++) {
                if (hided_Obj_Items[i].IsExist())
                    return true;
            }
        }

        return false;
    }

    // 숨겨진 오브젝트가 보이는 상태인지 체크
    protected bool IsShowingHidedItem() {
        for (int i = 0; i < hided_Obj_Items.Length; i++) {
            if (hided_Obj_Items[i].IsShowing())
                return true;
        }

        return false;
    }

    // b_show가 true이면 숨겨진 오브젝트가 보이게 하기
    protected void ShowHidedItem( bool b_show ) {
        for (int i = 0; i < hided_Obj_Items.Length; i++) {
            // Items already found are skipped so they are never shown again.
            if (hided_Obj_Items[i].IsExist())
                hided_Obj_Items[i].Show( b_show );
        }
    }

    // 존재하는 숨겨진 오브젝트마다 보이는 상태를 반대로 바꾸기
    protected void ShowHidedItem() {
        for (int i = 0; i < hided_Obj_Items.Length; i++) {
            if (hided_Obj_Items[i].IsExist())
                hided_Obj_Items[i].Show( !hided_Obj_Items[i].IsShowing() );
        }
    }

    // 아이템을 찾으면 호출되는 함수
    public override void Find() {
        base.Find( );

        // 숨겨진 오브젝트가 있으면 해당 오브젝트가 있는지 체크 후 보이게 하는 기능
        if (IsExistHidedItem()) {
            // One shared value is applied to all existing items: if any is showing, all get
            // hidden, even ones that were not showing.
            ShowHidedItem(!IsShowingHidedItem());
        }
    }

    // 길게 눌러 아이템을 찾아야 할 때 호출되는 함수
    public override void FindPress() {
        base.FindPress();
        
    }

    
}
