using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Abstract base for findable objects; b_exist starts true, Find clears it and Reset_Item sets it
/// back so a pooled object can be found again.
/// </summary>
public abstract class Obj : MonoBehaviour {
    #region 공통 인스펙터
    [SerializeField]
    [Header("Enable Sprite")]
    public bool b_canEnableSprite;
    [SerializeField]
    protected Sprite m_ObjSpriteOff;
    [SerializeField]
    protected Sprite m_ObjSpriteOn;
    // sprite renderer component
    // - sprite 변경에 사용됨
    protected SpriteRenderer m_spriteRenderer;
    protected UI2DSprite m_UIsprite;

    public UI_Popup_Base m_UI_Popup_Base;
    protected abstract bool IsCanFind();
    #endregion 공통 인스펙터

    #region 오브젝트 상태 체크
    // b_exist
    // - 아이템이 있는지 없는지 확인
    // - 아이템을 찾으면 변경됨
    // - Reset_Item 하면 리셋
    private bool b_exist = true;
    #endregion 오브젝트 상태 체크

    #region Collider
    // object collider
    [SerializeField]
    protected List<Collider2D> m_ObjColliderOffList = new List<Collider2D>();
    [SerializeField]
    protected List<Collider2D> m_ObjColliderOnList = new List<Collider2D>();
    #endregion Collider

    #region 아이템 인스펙터
    [SerializeField]
    [Header("Affected Objs")]
    // 연결된 오브젝트
    // - 다른 오브젝트를 발견했을 때 해당 오브젝트를 보이게 하고자 할 때 해당 리스트에 추가
    protected List<GameObject> affectedObjs = new List<GameObject>();
    #endregion 아이템 인스펙터

    #region 초기화
    private void Awake() {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        // A SpriteRenderer takes precedence; the UI2DSprite is looked up only when none is
        // present, so sprite calls touch at most one of the two.
        if( m_spriteRenderer == null ) { // spriteRenderer가 null이면
            m_UIsprite = GetComponent<UI2DSprite>();
        }
    }
    #endregion 초기화

    protected bool IsCanEnableSprite() {
        return b_canEnableSprite;
    }

    /// <summary>
    /// b_canEnableSprite doubles as the toggle state: false applies the On sprite and On colliders,
    /// true applies the Off ones, and every call flips it, so two calls return to the start.
    /// </summary>
    public virtual void Sprite_OnOff() {
        // 현재 non sprite On 상태이면
        if( !b_canEnableSprite ) {
            // 오브젝트의 sprite를 non sprite On sprite로 변경
            if( m_spriteRenderer != null ) {
                m_spriteRenderer.sprite = m_ObjSpriteOn;
            }
            else if( m_UIsprite != null ) {
                m_UIsprite.sprite2D = m_ObjSpriteOn;
            }

            // 해당 오브젝트의 콜라이더를 NonSprite On 상태일 때 off 컬라이더와 on 콜라이더의 상태를 입력된 배열대로 변경한다
            for( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
                // Off and On collider lists are set opposite each other so only one set is
                // hit-testable; a null entry throws here and leaves the flag unflipped.
                m_ObjColliderOffList[i].enabled = false;
            }

            for( int i = 0; i < m_ObjColliderOnList.Count; i++ ) {
                m_ObjColliderOnList[i].enabled = true;
            }
        }
        // 현재 Non sprite On 상태가 아니면
        else {
            // 오브젝트의 sprite를 Non sprite On 상태일 때의 Sprite로 변경
            if( m_spriteRenderer != null ) {
                m_spriteRenderer.sprite = m_ObjSpriteOff;
            }
            else if( m_UIsprite != null ) {
                m_UIsprite.sprite2D = m_ObjSpriteOff;
            }

            // off 콜라이더는 켜진다.
            for( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
                m_ObjColliderOffList[i].enabled = true;
            }
            // on 콜라이더는 꺼진다.
            for( int i = 0; i < m_ObjColliderOnList.Count; i++ ) {
                m_ObjColliderOnList[i].enabled = false;
            }


        }
        // 반대로
        b_canEnableSprite = !b_canEnableSprite;
    }

    // b_enable 이 true이면 사용하는 오브젝트를 보이게 한다
    // b_enable 이 false일 때 사용하는 오브젝트를 숨긴다
    // b_canEnableSprite 가 true일 때만 적용됨
    public void EnableSprite( bool b_enable ) {
        // Nothing happens while b_canEnableSprite is false, which is the state after an odd number
        // of Sprite_OnOff calls from true.
        if( b_canEnableSprite ) {
            // sprite renderer component의 enable 설정
            if( m_spriteRenderer != null ) {
                m_spriteRenderer.enabled = b_enable;
            }
            else if( m_UIsprite != null ) {
                m_UIsprite.enabled = b_enable;
            }
        }
    }

    // b_enable을 받은 대로 off 콜라이더 리스트의 콜라이더를 모두 컨트롤
    public void EnableCollider( bool b_enable ) {
        // Only the Off list is touched; the On colliders keep whatever Sprite_OnOff last set.
        for( int i = 0; i < m_ObjColliderOffList.Count; i++ ) {
            m_ObjColliderOffList[i].enabled = b_enable;
        }
    }

    // Object가 존재하는지 체크
    public bool IsExist() {
        return b_exist;
    }

    // 찾으면 호출되는 함수
    public virtual void Find() {
        // 찾은 상태로 변경
        b_exist = false;
    }

    // 길게 눌러 아이템을 찾아야 할 때 호출되는 함수
    public virtual void FindPress() {
    }

    #region Pool 관련
    // return 되었을 때 초기화
    public void Reset_Item() {
        // Reset does not undo Sprite_OnOff, so the sprite and On colliders stay as last toggled.
        b_exist = true;
        EnableSprite(true);
        EnableCollider(true);
    }
    #endregion

    protected void PlayEffectSound() {
    }

    // 오브젝트가 touch될 때 호출된다
    private void OnTriggerEnter2D( Collider2D _target ) {
        GameObject go = _target.gameObject;

        // Requires both the "Touch" tag and an active touch; Set_TouchEnd afterwards stops the
        // same touch from also finding a second overlapping object.
        if( go.CompareTag( "Touch" ) && TouchController.GetInstance().m_isTouching ) {
            Debug.Log( name );
            Find();
            TouchController.GetInstance().Set_TouchEnd();
        }
    }
}
