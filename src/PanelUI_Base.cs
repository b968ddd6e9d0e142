/*
 * Base for NGUI popup panels. Awake collects every child UIPanel and takes a depth base one above
 * the highest existing depth that PanelUIManager reports for selfDepthType. Each OnEnable plays
 * the entry animation, then OnOpened. On the first open only, OnOpened shifts the child depths,
 * adds a pooled mask when isMasked is set, and calls _Init. Subclasses work through the virtual
 * hooks and close through call_back_closeSelf, keyed by selfKeyName, which must be set before they
 * close.
 */
using UnityEngine;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using DG.Tweening;

public class PanelUI_Base : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of the PopUp and RightInto entry tweens.
	/// </summary>
	const float aniTweenCost = 0.25f;

	GameObject _mask;
	bool everInited = false;

	[HideInInspector]
	public int selfPanelMaxDepth;//自己（被添加套节点之前）的最大深度
	UIPanel[] array_UIPanel;
	int baseUIPanelDepth;//通过“自身管理的深度”和“已有的同类深度”进行综合，以确定统一添加的深度值

	//ani
	public PanelUIManager.AniType selfAniType = PanelUIManager.AniType.None;
	//mask
	public bool isMasked = false;

	/// <summary>
	/// Mask opacity on a 0–255 scale. Writes through the alphaMask property outside that range are
	/// ignored, but this public field can be set directly.
	/// </summary>
	public float m_alphaMask = 250;
	public float alphaMask{
		get{
			return m_alphaMask;
		}
		set{
			if(value>=0 && value <=255){
				m_alphaMask = value;
			}
		}
	}
	//depth
	public PanelUIManager.DepthType selfDepthType = PanelUIManager.DepthType.NormalPanel;
	//特殊
	public bool isSystemQuit = false;//是否是系统退出

	[HideInInspector]
	public string selfKeyName = string.Empty;//对应panelUIManager为其定义的key值

	public handel_closeSelf call_back_closeSelf {
		get;
		set;
	}
	void Awake () {
		array_UIPanel = gameObject.GetComponentsInChildren<UIPanel> (true);
		// The base depth is read once, when the panel wakes, from the panels that exist at that
		// moment.
		baseUIPanelDepth = PanelUIManager.instance.GetExistUIPanelMaxDepth (selfDepthType) + 1;
	}
	void OnEnable(){
		PlaySelfAnimation();
		_OnEnable ();
	}
	void Update () {
		_Update ();
	}
	void OnDisable () {
		_OnDisable ();
	}
	void OnDestroy () {
		_OnDestory ();
	}
	void PlaySelfAnimation () {
		switch (selfAniType) {
		case PanelUIManager.AniType.None:
			OnOpened ();
			break;
		case PanelUIManager.AniType.PopUp:
			// From() makes the panel grow from 0.1 scale to its current scale, then OnOpened runs.
			transform.DOScale (Vector3.one * 0.1f, aniTweenCost).From ().OnComplete (OnOpened);
			break;
		case PanelUIManager.AniType.RightInto:
			// The panel starts one UIPanel width to the right and slides back to where it was
			// placed.
			Vector3 targetV3 = new Vector3 (transform.localPosition.x + (gameObject.GetComponent<UIPanel> ().width), transform.localPosition.y, transform.localPosition.z);
			transform.DOLocalMove (targetV3, aniTweenCost).From ().OnComplete (OnOpened);
			break;
		// Any other animation type never reaches OnOpened, so _Init and _OnOpened do not run.
		default:
			break;
		}
	}
	void OnOpened () {
		// everInited limits the depth shift, mask creation and _Init to one pass. _OnOpened runs
		// on every enable.
		if (!everInited) {
			everInited = true;
			SetSelfUIPanelsDepth ();
			//是否有遮罩
			if (isMasked) {
				_mask = Pool.Get("Prefabs/PanelUI/Pop_TipUI/CommonSupport/Panel_PopMask",transform);
				_mask.layer = gameObject.layer;
				// The mask is pushed 1 unit further along z than where the pool placed it.
				_mask.transform.localPosition = new Vector3 (_mask.transform.localPosition.x, _mask.transform.localPosition.y, _mask.transform.localPosition.z + 1);
				PopMaskClick psm_mask = _mask.GetComponent<PopMaskClick> ();
				// Uses the first child panel's already-shifted depth, so the mask sits one below
				// it. At least one UIPanel is expected.
				psm_mask.panelDepth = array_UIPanel [0].depth-1;
				psm_mask.selfAlpha = alphaMask / 255;
				psm_mask.ins_PanelUI_Base = this;
			}
			_Init ();
		}
		_OnOpened ();
	}
	void SetSelfUIPanelsDepth(){
		int maxDepth = 0;
		for (int i = 0; i < array_UIPanel.Length; i++) {
			// Example: child depths 0 and 2 with base 6 become 6 and 8, and selfPanelMaxDepth is
			// 8. Because maxDepth starts at 0, results that are all negative record 0.
			array_UIPanel[i].depth = array_UIPanel[i].depth + baseUIPanelDepth;
			if (array_UIPanel[i].depth>maxDepth) {
				maxDepth = array_UIPanel[i].depth;
			}
		}
		selfPanelMaxDepth = maxDepth;
	}

	protected virtual void _Init(){}
	protected virtual void _OnOpened(){}
	protected virtual void _OnDestory(){}

	protected virtual void _Update(){}
	protected virtual void _OnEnable(){}
	protected virtual void _OnDisable(){}

	public delegate void handel_closeSelf(string _str);
}
