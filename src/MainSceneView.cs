/*
 * Drives the main scene's meteor screen. MainSceneView listens to event-manager events for missed
 * taps, tail hits and meteor restarts, swapping in one tip object at a time. Each frame it sets
 * the award box button's look from the proxy's held awards plus pending gained cards.
 * CardDynManager fans out pooled cards when a meteor yields them, and each CardMove_ins animates
 * in, flies to the award box and dispatches a destroy event that raises and saves the pending
 * count. Opening the award box posts that count through MainSceneCommand, then chains callbacks to
 * fetch opened cards and show the treasure box panel; PlanetControl spawns and moves background
 * planets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using Game.Common.tools.WWWTool;

public class MainSceneView : MonoBehaviour
{
    /// <summary>
    /// Created in Start; its constructor subscribes to card events, and OnDestroy here unsubscribes
    /// it.
    /// </summary>
    private CardDynManager _insCardDynManager;
    public Transform panel_UI;
    public UIButton btn_awardBox;
    [HideInInspector]
    public GameObject StarBabyAni;
    public UILabel lb_awardNum;
    public Transform emission;
    public UISprite imgBgFlare;
    public UISprite imgNoBgFlare;
    public UISprite btnNumBg;
    public PlanetControl thisPlanetControl;
    public UISprite tutorialHand_Sprite;
    private GameObject meteorNoTouch;
    private GameObject meteorSlowComingTip;
    private GameObject meteorTailTip;
    [HideInInspector]
    public PlanetControl scri_PlanetControl;
    public bool isInUIShow = false;
    /// <summary>
    /// Keeps a second WaitAndBigStar loop from starting; cleared in OnDestroy so the loop exits
    /// after its current wait.
    /// </summary>
    bool isStartWaitAndBigStartCoroutine = false;
    /// <summary>
    /// Seconds between big stars: 300 is five minutes.
    /// </summary>
    float StartBigStarCoroutineTime = 300f;
    /// <summary>
    /// Pauses or resumes firing without ending the loop; set by StartWaitAndBigStar, cleared by
    /// StopWaitAndBigStar.
    /// </summary>
    bool isBigStarOn = true;
    /// <summary>
    /// Looked up through the facade on every access, Update included; the as cast gives null if the
    /// registered object is not a MainSceneProxy.
    /// </summary>
    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }
    void testAndroidNative()
    {
        NativeManager.getInstance.OpenPhone("10086");
    }
    void Start()
    {
        scri_PlanetControl = GetComponent<PlanetControl>();
        // While the tutorial is pending the award box is hidden here, and Update also keeps its
        // animation and flare off.
        if (GeneratorMeteorManager.Instance.willTutorial)
        {
            btn_awardBox.gameObject.SetActive(false);
        }
        // Restores cards gained but not yet posted, saved by CardDynManager as each card lands and
        // reset to 0 after a successful post.
        if (PlayerPrefs.HasKey("pf_gainedCardAmount"))
        {
            proxy.gainedCardAmount = PlayerPrefs.GetInt("pf_gainedCardAmount");
        }
        //向服务器取设备ID
        Facade.Instance.SendNotification(MainSceneCommand.NAME, SystemInfo.deviceUniqueIdentifier, "Request_getDeviceId");

        // Each listener added here is removed in OnDestroy with the same handler, so the event
        // manager does not call into a destroyed view.
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, "ClickLiberty_notHit", OnLayerObjNotTouch);
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, "ClickMeteor_hitedTail", OnHitMeteorTail);
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, "TOUCH_Restart_Meteor", ReStartMeteor);

        _insCardDynManager = new CardDynManager();
        // Points the generator at this view's emission transform and sets its lean flag before the
        // big star loop starts asking it for lean big stars.
        GeneratorMeteorManager.Instance.emissionPoint = emission;
        GeneratorMeteorManager.Instance.isLean = true;

        StartWaitAndBigStar();
        BG_add_Particle_System();
    }
    void BG_add_Particle_System()
    {
        // Three pooled background particle systems parented to the main camera, at z 70, 70 and
        // 80; the first two are turned 180 degrees about X.
        Pool.Get(ResConfig.initial_add_Particle, new Vector3(0, 0, 70f), Quaternion.Euler(180, 0, 0), Camera.main.transform);
        Pool.Get(ResConfig.initial_add_Particle2, new Vector3(0, 0, 70f), Quaternion.Euler(180, 0, 0), Camera.main.transform);
        Pool.Get(ResConfig.initial_add_Particle3, new Vector3(0, 0, 80f), Quaternion.Euler(0, 0, 0), Camera.main.transform);

    }

    /// <summary>
    /// Handler for TOUCH_Restart_Meteor. args[0] must be a boxed bool: true only sets the timer's
    /// IsStart, false restarts meteor generation. Either way the timer's UpdatePerFrame coroutine
    /// is started on this view.
    /// </summary>
    public void ReStartMeteor(params System.Object[] args)
    {
        if (null != args)
        {            
            if (true == (bool)args[0])
            {
                TimerUtilManager.Instance.IsStart = true;
            }
            else
            {
                GeneratorMeteorManager.Instance.StartGenerateMeteor();
            }
            StartCoroutine(TimerUtilManager.Instance.UpdatePerFrame());
        }
    }

    public void StopMeteor()
    {
        GeneratorMeteorManager.Instance.StopGenerateMeteor();
    }

    void OnDestroy()
    {
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, "ClickLiberty_notHit", OnLayerObjNotTouch);
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, "ClickMeteor_hitedTail", OnHitMeteorTail);
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, "TOUCH_Restart_Meteor", ReStartMeteor);
        // Made in Start, which a view destroyed in its first frame has not run.
        if (_insCardDynManager != null)
        {
            // Unhooks the card manager's own listeners, which would otherwise keep it reachable
            // from the event manager.
            _insCardDynManager.OnDestroy();
        }
        // The loop checks this flag only after each wait, so it ends at the next interval
        // boundary.
        isStartWaitAndBigStartCoroutine = false;
        StopCoroutine("WaitAndBigStar");
    }


    void Update()
    {
        // Badge count is awards already held plus cards gained but not yet posted: 3 held and 2
        // pending gives 5.
        int cnt = proxy.totalAwardItemNum + proxy.gainedCardAmount;
        // With something to collect outside the tutorial the button animates and shows its count
        // background and flare; otherwise it shows the plain image. Each state is tested first so
        // it is written only when it changes.
        if (cnt > 0 && !GeneratorMeteorManager.Instance.willTutorial)
        {
            if (btn_awardBox.GetComponent<Animator>().enabled == false)
                btn_awardBox.GetComponent<Animator>().enabled = true;
            if (btnNumBg.gameObject.activeSelf == false)
            {
                btnNumBg.gameObject.SetActive(true);
            }
            if (!imgBgFlare.gameObject.activeSelf)
            {
                imgBgFlare.gameObject.SetActive(true);
            }
            if (imgNoBgFlare.gameObject.activeSelf)
            {
                imgNoBgFlare.gameObject.SetActive(false);
            }
        }
        else
        {
            if (btn_awardBox.GetComponent<Animator>().enabled == true)
                btn_awardBox.GetComponent<Animator>().enabled = false;
            if (btnNumBg.gameObject.activeSelf == true)
            {
                btnNumBg.gameObject.SetActive(false);
            }
            if (imgBgFlare.gameObject.activeSelf)
            {
                imgBgFlare.gameObject.SetActive(false);
            }
            if (!imgNoBgFlare.gameObject.activeSelf)
            {
                imgNoBgFlare.gameObject.SetActive(true);
            }
        }
        // The text is refreshed every frame, but the label is shown only for a positive count.
        lb_awardNum.text = cnt.ToString();
        lb_awardNum.gameObject.SetActive(cnt > 0);
    }

    /// <summary>
    /// Reply callback for a recent cards request: obj must be a boxed int, which replaces the held
    /// award total; with no proxy the reply is dropped.
    /// </summary>
    public void getRecentCardsListCallback(object obj = null)
    {
        if (null != proxy)
        {
            proxy.totalAwardItemNum = (int)obj;
        }
    }

    public void Respond_btnAwardBox()
    {
        // Ignored while a batch of cards is still flying back: the flag is false from card
        // creation until the last card is removed.
        if (_insCardDynManager.cardNumDataProcessEnded)
        {
            // Stops meteors, posts the pending count (its callback chain opens the panel), then
            // locks camera input and pauses big stars.
            StopMeteor();
            PostGainedCardsAmount();
            EnterTheTreasureChest();
        }
    }


    public void EnterTheTreasureChest()
    {
        // Turns off camera drag and pinch zoom while a panel is open; OutTheTreasureChest turns
        // both back on and resumes big stars.
        Camera.main.GetComponent<DragRecognizer>().enabled = false;
        Camera.main.GetComponentInChildren<TBPinchZoom>().available = false;
        StopWaitAndBigStar();
    }

    public void OutTheTreasureChest()
    {
        Camera.main.GetComponent<DragRecognizer>().enabled = true;
        Camera.main.GetComponentInChildren<TBPinchZoom>().available = true;
        StartWaitAndBigStar();
    }

    void PostGainedCardsAmount()
    {
        // Sends the pending gained count with the app ID; getRecentCardsByNumCallback runs on the
        // reply.
        Facade.Instance.SendNotification(MainSceneCommand.NAME, new ReqGetRecentCardMaxCountData(GameConfig.AppID, proxy.gainedCardAmount, getRecentCardsByNumCallback), "Request_getCustCardsByNum");
    }

    /// <summary>
    /// Moves the pending count into both totals and zeroes it: pending 2, recent 4, total 5 become
    /// 0, 6, 7. The zero is saved so Start does not restore cards already posted; then opened cards
    /// are requested and their callback shows the treasure box panel.
    /// </summary>
    void getRecentCardsByNumCallback(object obj = null)
    {
        proxy.recentyObtainItemNum += proxy.gainedCardAmount;
        proxy.totalAwardItemNum += proxy.gainedCardAmount;
        proxy.gainedCardAmount = 0;
        PlayerPrefs.SetInt("pf_gainedCardAmount", proxy.gainedCardAmount);
        GetOpenedCards();
    }

    void GetOpenedCards(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME, new ReqgetHasOpenedCardsData(GameConfig.AppID, OpenAwardBoxUIPanel), "Request_getHasOpenedCards");
    }

    public void OpenAwardBoxUIPanel(object obj = null)
    {
        Facade.Instance.SendNotification("SHOW_TREASURE_BOX_PANEL");
    }

    /// <summary>
    /// Missed-tap handler: counts the tap, shows the no-touch tip unless one is already active, and
    /// dismisses the slow-coming and tail tips so the new tip replaces them.
    /// </summary>
    void OnLayerObjNotTouch(params System.Object[] args)
    {
        if (null != args)
        {
            MainSceneDataManager.instance.clickScreenTimes++;
            // A held tip whose object is inactive is replaced with a fresh pooled one; an active
            // one is reused as is.
            if (meteorNoTouch == null)
            {
                meteorNoTouch = Pool.Get(ResConfig.MeteorNoTouchTip,panel_UI);
            }
            else
            {
                if (meteorNoTouch.activeSelf == false)
                {
                    meteorNoTouch = Pool.Get(ResConfig.MeteorNoTouchTip, panel_UI);
                }
            }
            if (meteorSlowComingTip != null && meteorSlowComingTip.activeSelf == true)
            {
                meteorSlowComingTip.GetComponent<MeteorSlowComingTip_ins>().DestroySelf();
            }
            if (meteorTailTip != null && meteorTailTip.activeSelf == true)
            {
                meteorTailTip.GetComponent<MeteorTailTip_ins>().DestroySelf();
            }
        }
    }

    /// <summary>
    /// 流星慢速靠近显示
    /// </summary>
    public void SlowMeteorComing()
    {
        if (meteorSlowComingTip == null)
        {
            meteorSlowComingTip = Pool.Get(ResConfig.NormalFab_Label_slowMeteorComing, panel_UI);
        }
        else
        {
            if (meteorSlowComingTip.activeSelf == false)
            {
                meteorSlowComingTip = Pool.Get(ResConfig.NormalFab_Label_slowMeteorComing, panel_UI);
            }
        }
        // Dismisses the other two tips, the same swap as OnLayerObjNotTouch and OnHitMeteorTail.
        if (meteorNoTouch != null && meteorNoTouch.activeSelf == true)
        {
            meteorNoTouch.GetComponent<MeteorNoTouchTip>().DestroySelf();
        }
        if (meteorTailTip != null && meteorTailTip.activeSelf == true)
        {
            meteorTailTip.GetComponent<MeteorTailTip_ins>().DestroySelf();
        }
    }

    void OnHitMeteorTail(params System.Object[] args)
    {
        if (null != args)
        {
            MainSceneDataManager.instance.clickScreenTimes++;
            // args[0] must be a boxed int; the unboxing cast throws on any other type.
            int lightYear = (int)args[0];
            if (meteorTailTip == null)
            {
                meteorTailTip = Pool.Get(ResConfig.NormalFab_Label_missInfo, panel_UI);
                meteorTailTip.GetComponent<MeteorTailTip_ins>().lightYear = lightYear;
            }
            else
            {
                // An already active tail tip keeps its earlier lightYear; only a new instance gets
                // this hit's value.
                if (meteorTailTip.activeSelf == false)
                {
                    meteorTailTip = Pool.Get(ResConfig.NormalFab_Label_missInfo, panel_UI);
                    meteorTailTip.GetComponent<MeteorTailTip_ins>().lightYear = lightYear;
                }
            }
            if (meteorSlowComingTip != null && meteorSlowComingTip.activeSelf == true)
            {
                meteorSlowComingTip.GetComponent<MeteorSlowComingTip_ins>().DestroySelf();
            }
            if (meteorNoTouch != null && meteorNoTouch.activeSelf == true)
            {
                meteorNoTouch.GetComponent<MeteorNoTouchTip>().DestroySelf();
            }
        }
    }

    /// <summary>
    /// Fires a big star every WaitTime seconds while running; clearing isBigStarOn pauses the firing
    /// but keeps the loop alive, so panels can pause and resume it.
    /// </summary>
    IEnumerator WaitAndBigStar(float WaitTime)
    {
        while (isStartWaitAndBigStartCoroutine)
        {
            // The wait comes before the first star, so the first big star appears WaitTime seconds
            // after the loop starts.
            yield return new WaitForSeconds(WaitTime);
            if (isBigStarOn)
            {
                GeneratorMeteorManager.Instance.GenerateLeanMeteorBigStar();
            }
        }
    }

    /// <summary>
    /// The running flag makes a repeat call start no second loop; it only sets isBigStarOn again.
    /// </summary>
    public void StartWaitAndBigStar()
    {
        StopCoroutine(WaitAndBigStar(StartBigStarCoroutineTime));
        // Set before the flag test, so a repeat call after StopWaitAndBigStar resumes firing in
        // the running loop.
        isBigStarOn = true;
        if (!isStartWaitAndBigStartCoroutine)
        {
            isStartWaitAndBigStartCoroutine = true;
            StartCoroutine(WaitAndBigStar(StartBigStarCoroutineTime));
        }
    }

    public void StopWaitAndBigStar()
    {
        isBigStarOn = false;
    }

    public void onClickMapBtn()
    {
        // Map button: stops meteors, requests prize tags (their callback shows the map panel),
        // then locks camera input and pauses big stars like the treasure chest.
        StopMeteor();
        OpenMapInfoPanel();
        EnterTheTreasureChest();

    }


    public void OpenMapInfoPanel(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME, new ReqGetPrizeTagData(getPrizeTagCallback), "Request_getPrizeTag");
    }
    public void getPrizeTagCallback(object obj = null)
    {
        Facade.Instance.SendNotification("SHOW_MAP_INFO_PANEL");
    }
    
}



/// <summary>
/// Tracks the pooled card objects now on screen. cardNumDataProcessEnded goes false when a batch is
/// created and true again when a card destroy leaves the list empty; MainSceneView's award box
/// button waits on it.
/// </summary>
public class CardDynManager
{
    private List<GameObject> list_card;
    private MainSceneView ins_MainSceneView;
    /// <summary>
    /// Cards fan out at most this many steps from the centre.
    /// </summary>
    private int cardMaxBySide = 5;
    public bool cardNumDataProcessEnded = true;//整批卡片的数据是否处理完了
    public CardDynManager()
    {
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, "MeteorCardIns_Destroy", On_MeteorCardDestroy);
        ZALMERIOEngine.Managers.EventManager.instance.AddEventListener(ZALMERIOEngine.Managers.EventManager.instance, "MeteorCardIns_Generate", On_MeteorCardGenerate);
        // Needs the scene's 2D UI root to carry MainSceneView: cards are parented to its panel_UI
        // and return to its award box.
        ins_MainSceneView = Scene.Instance.uiRoot2D.GetComponent<MainSceneView>();


        list_card = new List<GameObject>();
    }

    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }

    /// <summary>
    /// Called from MainSceneView.OnDestroy: the event manager holds this instance through its
    /// listeners, so a finalizer would never run.
    /// </summary>
    public void OnDestroy()
    {
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, "MeteorCardIns_Destroy", On_MeteorCardDestroy);
        ZALMERIOEngine.Managers.EventManager.instance.RemoveEventListener(ZALMERIOEngine.Managers.EventManager.instance, "MeteorCardIns_Generate", On_MeteorCardGenerate);
    }
    /// <summary>
    /// 依次创建卡
    /// </summary>
    /// <param name="ngui_worldPos"></param>
    /// <param name="amount">需创建的卡总数</param>
    public void CreateOneceCard(Vector3 ngui_worldPos, int amount)
    {
        // 90 degrees over 5 steps gives 18 degrees per step.
        float singleCardDistance = 90f / cardMaxBySide;//每张卡偏差
        float finalAngle = 0f;
        for (int i = 0; i < amount; i++)
        {
            #region 处理角度偏差
            // Odd amounts use step = i/2 + i%2 with positive angles: amount 3 gives 0, 18, 18.
            // Even amounts use step = i/2 with negative angles: amount 4 gives 0, 0, -18, -18.
            // Steps past cardMaxBySide stay at 90 degrees.
            if (amount % 2 != 0)
            {
                int step = (i / 2) + (i % 2);
                if (step <= cardMaxBySide)
                {
                    finalAngle = step * singleCardDistance;
                }
                else
                {
                    finalAngle = cardMaxBySide * singleCardDistance;
                }
            }
            else
            {
                int step = i / 2;
                if (step <= cardMaxBySide)
                {
                    finalAngle = step * -singleCardDistance;
                }
                else
                {
                    finalAngle = cardMaxBySide * -singleCardDistance;
                }
            }
            #endregion

            // Depth and name come from the list size, so each new card, even across batches, draws
            // above the cards still listed.
            GameObject ins = Pool.Get(ResConfig.NormalFab_meteorCard, ngui_worldPos, Quaternion.identity, ins_MainSceneView.panel_UI, true, false);
            ins.name += "_" + list_card.Count;
            CardMove_ins cardMoveIns = ins.GetComponent<CardMove_ins>();
            cardMoveIns.cardAngle = finalAngle;
            cardMoveIns.selfDepth = list_card.Count + 1;
            cardMoveIns.returnBoxPos = ins_MainSceneView.btn_awardBox.transform.position;
            ins.SetActive(true);
            list_card.Add(ins);
        }
        // Set once after the whole batch; On_MeteorCardDestroy sets it back when list_card
        // empties.
        cardNumDataProcessEnded = false;
    }

    /// <summary>
    /// 消除指定的单位
    /// </summary>
    /// <param name="_item">需要被消除的目标</param>
    public void DestroySpecifyUnit(GameObject _item)
    {
        //回收对象
        if (_item != null)
        {
            Pool.instance.Recycle(_item);
        }
        //List中将该单位清除
        if (list_card != null)
        {
            list_card.Remove(_item);
        }
    }

    /// <summary>
    /// 销毁个体
    /// </summary>
    /// <param name="args"></param>
    void On_MeteorCardDestroy(params System.Object[] args)
    {
        if (null != args)
        {
            GameObject go = args[0] as GameObject;
            DestroySpecifyUnit(go);

            // Each landed card adds one to the pending count and saves it at once, so cards landed
            // before a quit are restored by MainSceneView.Start.
            proxy.gainedCardAmount++;
            PlayerPrefs.SetInt("pf_gainedCardAmount", proxy.gainedCardAmount);
            if (list_card.Count == 0)
            {
                cardNumDataProcessEnded = true;
            }
        }
    }

    void On_MeteorCardGenerate(params System.Object[] args)
    {
        if (null != args)
        {
            // args[0] must be a LaunchMeteor.meteorCardData; the cast throws on any other type.
            LaunchMeteor.meteorCardData cardData = (LaunchMeteor.meteorCardData)args[0];
            CreateOneceCard(cardData.bornPos, cardData.amount);
        }
    }
}


/// <summary>
/// Animates one pooled card: it scales up from a tenth of its size while turning to cardAngle over
/// 0.5 s, then shrinks, turns back to 0 and moves to returnBoxPos over 0.5 s, and finally
/// dispatches MeteorCardIns_Destroy with its own object.
/// </summary>
public class CardMove_ins : Recycler
{
    [HideInInspector]
    public Vector3 returnBoxPos { get; set; }
    [HideInInspector]
    public float cardAngle;
    [HideInInspector]
    public int selfDepth;
    /// <summary>
    /// On first activation OnEnable runs before Start while this is false, so Init runs once from
    /// Start; later pool reactivations run it from OnEnable.
    /// </summary>
    bool everInit = false;
    float aniCostTime_create = 0.5f;
    float aniCostTime_return = 0.5f;

    void Start()
    {
        everInit = true;
        Init();
    }
    void OnEnable()
    {
        if (everInit)
        {
            Init();
        }
    }

    void Init()
    {
        transform.GetComponent<UITexture>().depth = selfDepth;

        // From() starts the tween at 0.1 scale and ends at the current scale; the return trip
        // starts only when this scale tween completes.
        transform.DOScale(Vector3.one * 0.1f, aniCostTime_create).From().OnComplete(MyCallback_scaleBig_finished);
        transform.DORotate(new Vector3(0, 0, cardAngle), aniCostTime_create, RotateMode.Fast);
    }

    public void ReturnToAwardBox(Vector3 _pos)
    {
        transform.DOScale(Vector3.one * 0.1f, aniCostTime_create);
        transform.DORotate(new Vector3(0, 0, 0), aniCostTime_return, RotateMode.Fast);
        transform.DOMove(_pos, aniCostTime_create).OnComplete(MyCallback_move_finished);
    }

    void MyCallback_move_finished()
    {
        ZALMERIOEngine.Managers.EventManager.instance.DispatchEvent(ZALMERIOEngine.Managers.EventManager.instance, "MeteorCardIns_Destroy", gameObject);
    }

    void MyCallback_scaleBig_finished()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, cardAngle);
        ReturnToAwardBox(returnBoxPos);
    }
}


/// <summary>
/// Spawns background planets in front of the camera and moves them every frame, with no new spawn
/// while two or more are alive.
/// </summary>
public class PlanetControl : MonoBehaviour
{
    public GameObject parentGameObject;
    public GameObject[] go;
    /// <summary>
    /// Countdown in seconds; it starts at 0, so the first Update spawns a planet.
    /// </summary>
    float PlanetInstanceTime;
    int PlanetItem;
    int PlanetDirectionItem;
    public GameObject Spaceship;
    bool ChangeDirection;
    /// <summary>
    /// planets, newOriginaLife and newOriginaSpeed are parallel lists: index i holds one planet's
    /// object, remaining frames and per-frame move. They are added and removed together so the
    /// indices stay aligned.
    /// </summary>
    List<GameObject> planets = new List<GameObject>();
    List<float> newOriginaLife = new List<float>();
    List<Vector3> newOriginaSpeed = new List<Vector3>();
    float[] SpaceshipDirection = new float[3];
    float ChangeDirection_Time = 5;
    private object planetLock = new object();

    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        PlanetMove();
    }

    void PlanetMove()
    {
        PlanetMove_func();
    }


    void instancePlanet()
    {
        // Integer Range excludes the top, so the next spawn is 10 to 14 seconds away.
        PlanetInstanceTime = UnityEngine.Random.Range(10, 15);
        // Rolls 0 to 5; a repeat of the last prefab moves up one, wrapping to 0 at 4 or more (last
        // 5, roll 5 gives 0). go therefore needs at least six entries.
        int PlanetItemCache = UnityEngine.Random.Range(0, 6);
        if (PlanetItemCache == PlanetItem)
        {
            PlanetItemCache += 1;
            if (PlanetItemCache >= 4)
            {
                PlanetItemCache = 0;
            }
        }
        PlanetItem = PlanetItemCache;
        int Xdirection = 1;
        int Ydirection = 1;
        // Rolls a quadrant 0 to 3, again moving up one and wrapping past 3 on a repeat; 0 is +x+y,
        // 1 is -x+y, 2 is +x-y and 3 is -x-y.
        int PlanetDirectionItemCache = UnityEngine.Random.Range(0, 4);
        if (PlanetDirectionItemCache == PlanetDirectionItem)
        {
            PlanetDirectionItemCache += 1;
            if (PlanetDirectionItemCache > 3)
            {
                PlanetDirectionItemCache = 0;
            }
        }
        if (PlanetDirectionItemCache == 0)
        {
            PlanetDirectionItem = 0;
            Xdirection = 1;
            Ydirection = 1;
        }
        else if (PlanetDirectionItemCache == 1)
        {
            PlanetDirectionItem = 1;
            Xdirection = -1;
            Ydirection = 1;
        }
        else if (PlanetDirectionItemCache == 2)
        {
            PlanetDirectionItem = 2;
            Xdirection = 1;
            Ydirection = -1;
        }
        else if (PlanetDirectionItemCache == 3)
        {
            PlanetDirectionItem = 3;
            Xdirection = -1;
            Ydirection = -1;
        }
        float Distance = UnityEngine.Random.Range(1f, 3f);
        // Quadrant 3 spawns farther off-centre: 3 to 10 units instead of 1 to 3.
        if (PlanetDirectionItemCache == 3)
        {
            Distance = UnityEngine.Random.Range(3f, 10f);
        }
        Vector3 PlanetPosition = new Vector3(Distance * Xdirection, Distance * Ydirection, 500);
        Quaternion PlanetRotation = Quaternion.Euler(new Vector3(Camera.main.transform.localRotation.eulerAngles.x, Camera.main.transform.localRotation.eulerAngles.y, Camera.main.transform.localRotation.eulerAngles.z));

        // Rotating by the camera's local rotation puts the spawn 500 units ahead along the
        // camera's facing, offset into the chosen quadrant.
        PlanetPosition = PlanetRotation * PlanetPosition;
        GameObject newGameObject = GameObject.Instantiate(go[PlanetItem], PlanetPosition, PlanetRotation);
        newGameObject.transform.parent = parentGameObject.transform;


        // Moves 0.8 units per frame back toward the camera, not scaled by deltaTime; the life of
        // 635 frames gives 635 × 0.8 = 508 units of travel before removal.
        Vector3 Speed = new Vector3(0, 0, -0.8f);
        Speed = PlanetRotation * Speed;
        lock (planetLock)
        {
            if(null!=planets)
            planets.Add(newGameObject);
            if(null!=newOriginaLife)
            newOriginaLife.Add(635);
            if(null!=newOriginaSpeed)
            newOriginaSpeed.Add(Speed);
        }
    }

    void PlanetMove_func()
    {
        PlanetInstanceTime -= Time.deltaTime;

        if (PlanetInstanceTime <= 0)
        {
            // With two or more planets alive the spawn is put off 5 s and tried again.
            if (planets.Count >= 2)
            {
                PlanetInstanceTime += 5;
            }
            else
            {
                instancePlanet();
            }
        }

        if (null != planets) { 
        lock (planetLock)
        {
            // Walking backwards keeps the lower indices valid after RemoveAt.
            for (int i = planets.Count - 1; i >= 0; i--)
            {
                GameObject go = planets[i];
                if (go == null) { continue; }
                go.transform.position += newOriginaSpeed[i];
                newOriginaLife[i]--;
                if (newOriginaLife[i] <= 0)
                {
                    Destroy(planets[i]);
                    planets.RemoveAt(i);
                    if(null!=newOriginaLife)
                    newOriginaLife.RemoveAt(i);
                    if(null!=newOriginaSpeed)
                    newOriginaSpeed.RemoveAt(i);

                }
            }
        }
        }
    }

    void initialSpaceship()
    {
        Spaceship.transform.position = new Vector3(UnityEngine.Random.Range(30f, -30f), UnityEngine.Random.Range(30f, -30f), UnityEngine.Random.Range(5f, 13f));
        Spaceship.transform.Rotate(UnityEngine.Random.Range(0f, -180f), UnityEngine.Random.Range(0f, -180f), UnityEngine.Random.Range(0f, -180f));
        SpaceshipDirection[0] = 0;
        SpaceshipDirection[1] = 0;
        SpaceshipDirection[2] = 0;
    }

    void Spaceship_Move()
    {
        Spaceship.transform.Translate(0f, 3 * Time.deltaTime, 0f);
        if (ChangeDirection)
        {
            Spaceship.transform.Rotate(new Vector3(SpaceshipDirection[0] * Time.deltaTime, SpaceshipDirection[1] * Time.deltaTime, SpaceshipDirection[2] * Time.deltaTime));
        }
        SpaceshipDirection_func();
        if (Vector3.Distance(Spaceship.transform.position, Vector3.zero) > 70f)
        {
            Spaceship.transform.Rotate(180f, 0f, 0f);
        }
    }

    void SpaceshipDirection_func()
    {
        ChangeDirection_Time -= Time.deltaTime;
        if (ChangeDirection_Time <= 0)
        {
            ChangeDirection_Time = UnityEngine.Random.Range(5f, 8f);
            if (ChangeDirection)
            {
                ChangeDirection = false;
            }
            else
            {
                ChangeDirection = true;
                SpaceshipDirection[0] = UnityEngine.Random.Range(-5, 5);
                SpaceshipDirection[1] = UnityEngine.Random.Range(-5, 5);
                SpaceshipDirection[2] = UnityEngine.Random.Range(-5, 5);
            }
        }
    }
}
