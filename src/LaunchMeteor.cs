/*
 * A pooled meteor flies straight ahead at a speed band chosen from the scene's speed rate, listens
 * to every touch event, and reacts only when one of its own colliders is hit. A tap on the body
 * plays effects and sends out a random number. A tap on the head explodes the meteor, and a short
 * delay later it sends card data and asks the generator manager to remove it. A slow meteor
 * announces itself when it first appears, and its head explodes only after repeated taps. Leaving
 * the viewport past the left or bottom edge schedules removal without cards. Init re-arms all of
 * this each time the object is reused.
 */
using UnityEngine;
using System.Collections;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Managers;
using DG.Tweening;
using ZALMERIOEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 发射的铜彩，含有身体和头两个碰撞体，可以点击反弹，并判断击中点
/// </summary>
public class LaunchMeteor : Recycler
{
    /// <summary>
    /// The event payload for "MeteorCardIns_Generate": the number of cards and the NGUI world
    /// position where they appear.
    /// </summary>
    public struct meteorCardData
    {
        public int amount;
        public Vector3 bornPos;
    }
    public Transform headCollider;
    public Transform bodyCollider;
    public Transform trailTra;

    [HideInInspector]
    public MeteorStyle meteorStyle;
    /// <summary>
    /// 预设流星颜色信息
    /// </summary>
    FxColor[] fxColorArray;
    /// <summary>
    /// These preset flight rotations are applied by MeteorMove, which then moves the meteor along
    /// its local forward axis.
    /// </summary>
    Quaternion _MeteorDirection = Quaternion.Euler(0, 180, 0);
    Quaternion _MeteorLeanDirection = Quaternion.Euler(135, 45, 135);
    Quaternion _MeteorEmissionDirection;
    Quaternion _MeteorFallDownDirection = Quaternion.Euler(135, 0, 0);

    float _minSpeed;
    float _maxSpeed;
    float _MeteorSpeed;
    /// <summary>
    /// 身体被触碰几次后header可以被触碰爆炸
    /// </summary>
    int _touchCount;
    /// <summary>
    /// 流星发射火花粒子
    /// </summary>
    GameObject FXExplosion;
    /// <summary>
    /// 流星爆炸音效
    /// </summary>
    GameObject SoundExplosion;
    public List<Transform> fxList = new List<Transform>();
    /// <summary>
    /// 数字随机
    /// </summary>
    int lightYear;
    int colorIndex;
    /// <summary>
    /// A removal delay that is almost immediate, used once the meteor has exploded.
    /// </summary>
    float explodeDestroyDelayTime = 0.001f;
    /// <summary>
    /// After the trail leaves the screen, the meteor is removed after this delay.
    /// </summary>
    float autoDestroyDelayTime = 1f;

    /// <summary>
    /// DestroySelf sends card data only when this is set.
    /// </summary>
    bool hasExploded = false;
    /// <summary>
    /// Set once the slow meteor first enters the viewport, so its announcement runs only once.
    /// </summary>
    bool everVisible;

    MainSceneView scri_MainSceneView;
    /// <summary>
    /// This is true while the trail is in the top-right corner set by unvalidRect, where taps are
    /// ignored outside the tutorial.
    /// </summary>
    bool inUnvalidRect = false;
    float _minOffsetAngleX = -10;
    float _maxOffsetAngleX = 10;

    float _minOffsetAngleY = -10;
    float _maxOffsetAngleY = 10;
    float _minOffsetAngleZ = -10;

    float _maxOffsetAngleZ = 10;
    float _baseEulerX = 135;
    float _baseEulerY = 60;

    float _baseEulerZ = 135;
    Quaternion _MeteorChangeAngleDirection;

    /// <summary>
    /// Not read anywhere.
    /// </summary>
    float _speedScale = 0.125f;
    /// <summary>
    /// The head of a slow meteor explodes on this many taps.
    /// </summary>
    int _maxTouchCount = 20;

    System.Random intRan = new System.Random();
    int _minLightYear = 1;
    int _maxLightYear = 99;

    System.Random _colorRan = new System.Random();
    Vector3 meteorCardBornNGUIWorldPos = Vector3.zero;

    /// <summary>
    /// The fixed speed used for the slow style, instead of a random band.
    /// </summary>
    float _slowMeteorMove = 2f;
    /// <summary>
    /// 无效区域
    /// </summary>
    public Vector2 unvalidRect = new Vector2(0.8f, 0.9f);

    bool everInit = false;
    bool startMoveFlag;

    void Start()
    {
        everInit = true;
        Init();
    }
    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, and the flag makes sure only Start
        // calls Init then.
        if (everInit)
        {
            Init();
        }
    }
    /// <summary>
    /// Runs every time the meteor comes out of the pool. It clears the last flight's explosion,
    /// viewport and tap state, re-arms the move loop, picks the speed band, subscribes to taps and
    /// recolours the trail.
    /// </summary>
    void Init()
    {
        hasExploded = false; everVisible = false; _touchCount = 0;
        startMoveFlag = true;
        SetSpeedRateRandValue(MainSceneDataManager.instance.meteorSpeedRate);
        scri_MainSceneView = Scene.Instance.uiRoot2D.GetComponent<MainSceneView>();
        // Every meteor receives every touch, so MeteorExplosion has to match the touched object
        // against its own colliders.
        EventManager.AddListener(EventManager.instance, "TOUCH_DefaultObject", MeteorExplosion, false, false);
        if (meteorStyle == MeteorStyle.normal)
        {

            fxColorArray = GetComponents<FxColor>();
            // Next excludes its upper bound, so the index runs from 1 to Length - 1.
            colorIndex = _colorRan.Next(1, fxColorArray.Length);//随机获取预设内颜色
            // Each particle system gets the colour at the same position in the chosen list, so the
            // list must be at least as long as fxList.
            if (fxList.Count <= fxColorArray[colorIndex].fxColor.Count)//预设拖尾火花粒子效果所持有的粒子数目不小于颜色数目。
            {
                for (int i = 0; i < fxList.Count; i++)
                {
                    fxList[i].GetComponent<ParticleSystem>().startColor = fxColorArray[colorIndex].fxColor[i];//顺序遍历读取颜色
                }
            }
            else
            {
                if (Logger.LOG_LEVEL == LogLevel.debug) Logger.Log("决定粒子物品颜色数目多于颜色数目,请调整粒子效果");
            }
        }

        StartMeteorLean();
    }

    /// <summary>
    /// Sets the random speed range. The tutorial uses a fixed 12.5, and otherwise each 20-point
    /// step of the rate picks a band; for example, 35 gives 16 to 18. A rate above 100 leaves the
    /// range from the previous flight unchanged.
    /// </summary>
    void SetSpeedRateRandValue(float randValue)
    {
        if (GeneratorMeteorManager.Instance.willTutorial)
        {
            _minSpeed = 12.5f;
            _maxSpeed = 12.5f;
        }
        else if (randValue <= 20)
        {
            _minSpeed = 11;
            _maxSpeed = 13;
        }
        else if (randValue <= 40)
        {
            _minSpeed = 16;
            _maxSpeed = 18;
        }
        else if (randValue <= 60)
        {
            _minSpeed = 19;
            _maxSpeed = 21;
        }
        else if (randValue <= 80)
        {
            _minSpeed = 22;
            _maxSpeed = 24;
        }
        else if (randValue <= 100)
        {
            _minSpeed = 25;
            _maxSpeed = 27;
        }
    }

    /// <summary>
    /// 引导流星稍微延迟停下来
    /// </summary>
    public void DelayStopTutorialMeteor()
    {
        StartCoroutine(StopTutorialMeteor());
    }

    /// <summary>
    /// Checks each frame until the meteor reaches the lower-left quarter of the viewport. It then
    /// pins the meteor at the tutorial spot with speed 0, so MeteorMove keeps running but no longer
    /// moves it. It also shows the hand and sets tutorialMeteorStoped, which lets tutorial taps
    /// through.
    /// </summary>
    IEnumerator StopTutorialMeteor()
    {
        while (true)
        {
            yield return null;
            Vector3 viewPortPos = Camera.main.WorldToViewportPoint(transform.position);
            if (viewPortPos.x < 0.5f && viewPortPos.y < 0.5f)
            {
                transform.localPosition = GeneratorMeteorManager.Instance.tutorialPos_local;
                _MeteorSpeed = 0;
                scri_MainSceneView.tutorialHand_Sprite.gameObject.SetActive(true);
                GeneratorMeteorManager.Instance.tutorialMeteorStoped = true;
                yield break;
            }
        }
    }

    void FixedUpdate()
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
        if (meteorStyle == MeteorStyle.slow)
        {
            // everVisible makes the announcement, the stop of generation and the clearing of other
            // meteors happen only once per flight.
            if (viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1 && !everVisible)
            {
                everVisible = true;
                scri_MainSceneView.SlowMeteorComing();
                GeneratorMeteorManager.Instance.StopGenerateMeteor();
                GeneratorMeteorManager.Instance.ClearAllMeteorsExceptType(MeteorStyle.slow);
            }
        }
        //流星是否工作范围内
        Vector3 viewPortPos = Camera.main.WorldToViewportPoint(trailTra.position);
        // Only the left and bottom edges are checked, because the flight directions move the trail
        // out that way.
        if (viewPortPos.x < 0 || viewPortPos.y < 0)
        {
            if (!hasExploded)
            {
                StartCoroutine(DestroySelf(autoDestroyDelayTime));
            }
        }
        //是否是无效点击区域
        if (viewPortPos.x > unvalidRect.x && viewPortPos.y > unvalidRect.y)
        {
            inUnvalidRect = true;
        }
        else
        {
            inUnvalidRect = false;
        }
    }

    /// <summary>
    /// Explodes the meteor at another object's position. It keeps that object's screen point but
    /// moves it to a depth of 3 in front of the camera, then converts the point to NGUI space for
    /// the card position.
    /// </summary>
    public void ExplodeByStarBaby(Transform explodePosition)
    {
        FXExplosion = Pool.Get(ResConfig.StarBaby_GetStarExplosion4);
        Vector3 explodePos = Camera.main.WorldToScreenPoint(explodePosition.position);
        explodePos.z = 3;
        Vector3 finalPos = Camera.main.ScreenToWorldPoint(explodePos);
        FXExplosion.transform.position = finalPos;
        FXExplosion.transform.localRotation = Quaternion.identity;

        SoundExplosion = Pool.Get(ResConfig.audioSrc_MusicExplode);
        SoundExplosion.transform.position = headCollider.position;
        SoundExplosion.transform.localRotation = Quaternion.identity;
        hasExploded = true;

        meteorCardBornNGUIWorldPos = NGUIPosTool.instance.WorldToNGUIWorldPos(explodePosition.position);

        StartCoroutine(DestroySelf(explodeDestroyDelayTime));
    }

    /// <summary>
    /// 处理触屏事件。在游戏内触碰流星头部，身体产生反应
    /// </summary>
    void MeteorExplosion(params object[] args)
    {
        if (args != null)
        {
            //引导 
            if (GeneratorMeteorManager.Instance.willTutorial)
            {
                // During the tutorial, taps count only after StopTutorialMeteor has pinned the
                // meteor.
                if (GeneratorMeteorManager.Instance.tutorialMeteorStoped)
                {
                    TouchedObject touch = args[0] as TouchedObject;
                    if (touch.touchTarget == bodyCollider.gameObject)
                    {
                        BodyFX(touch);
                    }
                    else if (touch.touchTarget == headCollider.gameObject)
                    {
                        HeadFX(touch);
                    }
                }
            }
            else
            {
                //按钮遮罩区域内点击无效
                if (!inUnvalidRect)
                {
                    if (meteorStyle != MeteorStyle.slow)
                    {
                        TouchedObject touch = args[0] as TouchedObject;
                        if (touch.touchTarget == bodyCollider.gameObject)
                        {
                            BodyFX(touch);
                        }
                        else if (touch.touchTarget == headCollider.gameObject)
                        {
                            HeadFX(touch);
                        }
                    }
                    else
                    {
                        TouchedObject touch = args[0] as TouchedObject;
                        if (touch.touchTarget == bodyCollider.gameObject)
                        {
                            BodyFX(touch);
                        }
                        else if (touch.touchTarget == headCollider.gameObject)
                        {
                            // For example, with the maximum of 20, taps made while the count is 0
                            // to 18 only play the hit sound. The 20th tap, when the count is 19,
                            // explodes the head. The combo tip shows the count after it is
                            // incremented.
                            if (_touchCount < _maxTouchCount - 1)
                            {
                                SoundExplosion = Pool.Get(ResConfig.audioSrc_MusicHitBody);
                                SoundExplosion.transform.position = touch.hitInfo.point;
                                SoundExplosion.transform.localRotation = Quaternion.identity;
                            }
                            else
                            {
                                HeadFX(touch);
                            }
                            _touchCount++;

                            GameObject combo = Pool.Get(ResConfig.NormalFab_Label_Sprite_combo, scri_MainSceneView.panel_UI);
                            combo.GetComponent<MeteorComboTip_ins>().UpdateCombo(_touchCount);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The first head explosion in the tutorial ends it for good. It clears willTutorial, saves
    /// "Tutorialed", shows the award box and restarts meteor generation, and then the normal
    /// explosion follows.
    /// </summary>
    void HeadFX(TouchedObject touch)
    {
        if (GeneratorMeteorManager.Instance.willTutorial)
        {
            scri_MainSceneView.tutorialHand_Sprite.enabled = false;
            scri_MainSceneView.StartWaitAndBigStar();
            GeneratorMeteorManager.Instance.willTutorial = false;
            PlayerPrefs.SetInt("Tutorialed", 1);
            UIButton btn_awardBox = Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().btn_awardBox;
            if (btn_awardBox != null)
            {
                btn_awardBox.gameObject.SetActive(true);
            }
            Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().ReStartMeteor(true);
        }
        if (meteorStyle != MeteorStyle.slow)
        {
            FXExplosion = Pool.Get(ResConfig.Head_Explosion);
            FXExplosion.transform.position = touch.hitInfo.point;
            FXExplosion.transform.localRotation = Quaternion.identity;
        }
        else
        {
            FXExplosion = Pool.Get(ResConfig.Slow_Head_Explosion);
            FXExplosion.transform.position = touch.hitInfo.point;
            FXExplosion.transform.localRotation = Quaternion.identity;
        }
        SoundExplosion = Pool.Get(ResConfig.audioSrc_MusicExplode);
        SoundExplosion.transform.position = touch.hitInfo.point;
        SoundExplosion.transform.localRotation = Quaternion.identity;
        hasExploded = true;

        // The cards appear where the tap landed on the UI.
        meteorCardBornNGUIWorldPos = touch.touchedUIPosition;

        MainSceneDataManager.instance.clickExplodeStarTimes++;
        StartCoroutine(DestroySelf(explodeDestroyDelayTime));
    }
    void BodyFX(TouchedObject touch)
    {
        FXExplosion = Pool.Get(ResConfig.Body_Explosion);
        FXExplosion.transform.position = touch.hitInfo.point;
        FXExplosion.transform.localRotation = Quaternion.identity;

        SoundExplosion = Pool.Get(ResConfig.audioSrc_MusicHitBody);
        SoundExplosion.transform.position = touch.hitInfo.point;
        SoundExplosion.transform.localRotation = Quaternion.identity;

        // Next excludes its upper bound, so the number is between 1 and 98.
        lightYear = intRan.Next(_minLightYear, _maxLightYear);
        EventManager.instance.DispatchEvent(EventManager.instance, "ClickMeteor_hitedTail", lightYear);
    }

    #region 流星运动方式
    /// <summary>
    /// 初始化铜彩运动速度，三种模式可扩展
    /// </summary>
    void InitMeteorParam()
    {
        if (meteorStyle != MeteorStyle.slow)
        {
            // A float Range includes both ends, so the speed lies anywhere in the band.
            _MeteorSpeed = UnityEngine.Random.Range(_minSpeed, _maxSpeed);//以_minSpeed到_maxSpeed随机速度
        }
        else
        {
            _MeteorSpeed = _slowMeteorMove;
        }
    }

    public void StartMeteorHori()
    {
        InitMeteorParam();
        StartCoroutine(MeteorMove(_MeteorDirection));
    }
    void StartMeteorLean()
    {
        InitMeteorParam();
        StartCoroutine(MeteorMove(_MeteorLeanDirection));
    }
    public void StartMeteorEmission()
    {
        InitMeteorParam();
        // This gives x from -45 to 45, y from 135 to 225 and z of 0 degrees.
        _MeteorEmissionDirection = GenerateOffsetQuaternion(-45, 45, -45, 45, 0, 0, 0, 180, 0);
        StartCoroutine(MeteorMove(_MeteorEmissionDirection));
    }
    public void StartMeteorFall()
    {
        InitMeteorParam();
        StartCoroutine(MeteorMove(_MeteorFallDownDirection));
    }
    public void StartMeteorChangeAngle(MeteorStyle _meteorStyle)
    {
        meteorStyle = _meteorStyle;
        InitMeteorParam();
        // With the defaults, x and z fall between 125 and 145 degrees and y between 50 and 70.
        _MeteorChangeAngleDirection = GenerateOffsetQuaternion(_minOffsetAngleX, _maxOffsetAngleX, _minOffsetAngleY, _maxOffsetAngleY, _minOffsetAngleZ, _maxOffsetAngleZ, _baseEulerX, _baseEulerY, _baseEulerZ);
        StartCoroutine(MeteorMove(_MeteorChangeAngleDirection));
    }
    /// <summary>
    /// Each axis is its base angle plus a random offset within its range. For example, a base of
    /// 135 with an offset of -4 gives 131.
    /// </summary>
    Quaternion GenerateOffsetQuaternion(float minOffsetAngleX, float maxOffsetAngleX, float minOffsetAngleY, float maxOffsetAngleY, float minOffsetAngleZ, float maxOffsetAngleZ, float baseEulerX = 0, float baseEulerY = 0, float baseEulerZ = 0)
    {
        Quaternion moveDirection;
        float _xOffsetAngle = UnityEngine.Random.Range(minOffsetAngleX, maxOffsetAngleX) + baseEulerX;
        float _yOffsetAngle = UnityEngine.Random.Range(minOffsetAngleY, maxOffsetAngleY) + baseEulerY;
        float _zOffsetAngle = UnityEngine.Random.Range(minOffsetAngleZ, maxOffsetAngleZ) + baseEulerZ;
        moveDirection = Quaternion.Euler(_xOffsetAngle, _yOffsetAngle, _zOffsetAngle);
        return moveDirection;
    }
    /// <summary>
    /// 流星匀速运动
    /// </summary>
    IEnumerator MeteorMove(Quaternion movedirection)
    {
        transform.localRotation = movedirection;
        while (startMoveFlag)
        {
            yield return null;
            transform.Translate(Vector3.forward * _MeteorSpeed * Time.deltaTime);
        }
    }
    #endregion
    /// <summary>
    /// 经一段时间或者爆炸之后移除流星
    /// </summary>
    IEnumerator DestroySelf(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // A meteor that left the screen unexploded is removed without cards.
        if (hasExploded)
        {
            meteorCardData oneceMeteorCardData;
            if (meteorStyle != MeteorStyle.slow)
            {
                oneceMeteorCardData.amount = 1;
            }
            else
            {
                // A slow meteor is worth five cards and any other style one.
                oneceMeteorCardData.amount = 5;

            }
            oneceMeteorCardData.bornPos = meteorCardBornNGUIWorldPos;
            EventManager.instance.DispatchEvent(EventManager.instance, "MeteorCardIns_Generate", oneceMeteorCardData);
        }
        GeneratorMeteorManager.Instance.DestroySpecifyMetetor(this.gameObject);
    }

    void _OnDispear()
    {
        EventManager.RemoveListener(EventManager.instance, "TOUCH_DefaultObject", MeteorExplosion);
        // The restart event is sent once the last slow meteor is gone, unless a UI view is
        // showing. This pairs with the stop of generation made in FixedUpdate.
        if (meteorStyle == MeteorStyle.slow && !GeneratorMeteorManager.Instance.ExsistAnySpecifiedType(MeteorStyle.slow) && !scri_MainSceneView.isInUIShow)
        {
            EventManager.Dispatch(EventManager.instance, "TOUCH_Restart_Meteor", true);
        }
        StopCoroutine(MeteorMove(_MeteorLeanDirection));

        // This ends any move loop that is still running at its next check, and Init sets the flag
        // again.
        startMoveFlag = false;
    }
    void OnDisable()
    {
        if (everInit)
        {
            _OnDispear();
        }
    }
    void OnDestroy()
    {
        _OnDispear();
    }
}
