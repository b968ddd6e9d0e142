/*
 * Spawns pooled star objects in several motion patterns and keeps some of the live ones in a
 * shared list. StartGenerateMeteor reads flags set beforehand through write-only properties and
 * makes one timer-manager call for each enabled pattern, whose callback runs one Generate method.
 * StopGenerateMeteor asks that same timer manager to stop. The emission point must be assigned
 * before any pattern that reads it runs. The clear, lookup and destroy methods work on the shared
 * list, under a lock, to recycle stars or test whether a style is present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorMeteorManager
{
    #region field
    /// <summary>
    /// Created once, eagerly; every caller reaches the same state through Instance.
    /// </summary>
    private static GeneratorMeteorManager instance = new GeneratorMeteorManager();
    private float _xRan;
    private float _yRan;
    /// <summary>
    /// Depth given to horizontal and fall-down spawns; the four bounds below are the x and y ranges
    /// those two patterns pick from.
    /// </summary>
    private float _z = 20;
    private float minRangeX = -6;
    private float maxRangeX = 6;
    private float minRangeY = -10;
    private float maxRangeY = 10;
    private Vector3 offsetLean = new Vector3(9,9,0);
    private Vector3 offsetDown  = new Vector3(0, 20, 0);
    private Vector3 offsetEmission = new Vector3(15, 15, 15);
    private Transform _emissionPoint;
    private bool _isHorizontal;
    private bool _isLean;
    private bool _isEmission;
    private bool _isFallDown;
    private bool _isChangeAngle;
    /// <summary>
    /// Bounds for the style roll; both int random calls used exclude the upper bound, so rolls run
    /// from 0 to 99.
    /// </summary>
    private int _minRan = 0;
    private int _maxRan = 100;
    private float _MeteorGenerateIndex;
    private MeteorStyle _meteorStyle = MeteorStyle.normal;
    /// <summary>
    /// Holds stars from the lean, change-angle and big-star paths; horizontal, emission, fall-down
    /// and tutorial spawns are not added.
    /// </summary>
    private List<GameObject> list_meteor = new List<GameObject>();

    public bool tutorialMeteorStoped;

    /// <summary>
    /// Bounds handed to the timer for lean spawns; SetFrequencyRateRandValue overwrites them at the
    /// start of each StartGenerateMeteor call.
    /// </summary>
    private float emitInterval_min = 100; //流星最小发射间隔时间;
    private float emitInterval_max = 1000; //流星最大发射间隔时间;

    [HideInInspector]
    public Vector3 tutorialPos_local = new Vector3(-10.08611f, -13.42959f, -9.186106f);
    /// <summary>
    /// Guards adds, removes and scans of list_meteor.
    /// </summary>
    private System.Object meteorLock = new System.Object();
    #endregion

    #region func
    public static GeneratorMeteorManager Instance
    {
        get
        {
            return instance;
        }
    }

    public Transform emissionPoint
    {
        set
        {
            _emissionPoint = value;
        }
    }

    public bool isHorizontal
    {
        set { _isHorizontal = value; }
    }

    public bool isLean
    {
        set { _isLean = value; }
    }

    public bool isEmission
    {
        set { _isEmission = value; }
    }

    public bool isFallDown
    {
        set { _isFallDown = value; }
    }

    public bool isChangeAngle
    {
        set
        {
            _isChangeAngle = value;
        }
    }
    
    public bool willTutorial { get; set; }

    /// <summary>
    /// Maps a 0–100 rate to lean interval bounds, with lower rates giving longer intervals. For 30,
    /// min is 250 and max is 250 + 250/3 ≈ 333.33. Values above 100 match no branch and leave the
    /// previous bounds in place.
    /// </summary>
    void SetFrequencyRateRandValue(float randValue)
    {
        if (randValue <= 20)
        {
            emitInterval_min = 500;
            emitInterval_max = 1000;
        }
        else if (randValue <= 40)
        {
            emitInterval_min = 250;
            emitInterval_max = 250 + (500 - 250) / 3f;
        }
        else if (randValue <= 60)
        {
            emitInterval_min = 500 / 3f;
            emitInterval_max = 200;
        }
        else if (randValue <= 80)
        {
            emitInterval_min = 125;
            emitInterval_max = 125 + (250 - 125)/7f;
        }
        else if (randValue <= 100)
        {
            emitInterval_min = 100;
            emitInterval_max = 100 + (125 - 100)/9f;
        }
    }


    /// <summary>
    /// Call after the pattern flags and emission point are set. Only the lean pattern uses the
    /// rate-based bounds; the other patterns pass fixed ones.
    /// </summary>
    public void StartGenerateMeteor()
    {
        SetFrequencyRateRandValue(MainSceneDataManager.instance.meteorFrequencyRate);

        if(_isHorizontal)
        {
            TimerUtilManager.instance.SettingParam(500, 1000, ()=>
            {
                GenerateHoriMeteor();
            }, true);
        }

        if(_isLean)
        {
            // While a tutorial is pending, lean spawning goes through Tutorial_func instead of the
            // timer here.
            if (willTutorial)
            {
                Tutorial_func();
            }
            else
            {
                // The cast truncates, so a max of 333.33 becomes 333.
                TimerUtilManager.instance.SettingParam((int) emitInterval_min, (int) emitInterval_max, () =>
                {
                    GenerateLeanMeteor();
                }, true);
            }
        }

        if (_isEmission)
        {
            TimerUtilManager.instance.SettingParam(500, 1000, () =>
            {
                GenerateEmissionMeteor();
            }, true);
        }

        if (_isFallDown)
        {
            TimerUtilManager.instance.SettingParam(500, 1000, () =>
            {
                GenerateFallDownMeteor();
            }, true);
        }

        if(_isChangeAngle)
        {
            TimerUtilManager.instance.SettingParam(125, 175, () =>
            {
                GenerateChangeAngleMeteor();
            }, true);
        }
    }

    public void StopGenerateMeteor()
    {
        TimerUtilManager.instance.StopUpdateParam();
    }


	private void GenerateHoriMeteor()
	{
        GameObject Go;
        Go = Pool.Get(ResConfig.Model_Meteor);

        // Float Random.Range includes both ends, so x lies in [-6, 6] and y in [-10, 10].
        _xRan = UnityEngine.Random.Range(minRangeX, maxRangeX);
        _yRan = UnityEngine.Random.Range(minRangeY, maxRangeY);
        Go.transform.localPosition = new Vector3(_xRan, _yRan, _z);
        Go.GetComponent<LaunchMeteor>().StartMeteorHori();
	}

    private void GenerateEmissionMeteor()
    {
        GameObject Go;
        Go = Pool.Get(ResConfig.Model_Meteor);
        Go.transform.localPosition = _emissionPoint.position;
        Go.GetComponent<LaunchMeteor>().StartMeteorEmission();
    }

    private void GenerateFallDownMeteor()
    {
        GameObject Go;
        Go = Pool.Get(ResConfig.Model_Meteor);

        _xRan = UnityEngine.Random.Range(minRangeX, maxRangeX);
        _yRan = UnityEngine.Random.Range(minRangeY, maxRangeY);
        // offsetDown lifts the spawn by 20, so y ends up in [10, 30].
        Go.transform.localPosition = new Vector3(_xRan, _yRan, _z) + offsetDown;
        Go.GetComponent<LaunchMeteor>().StartMeteorFall();
    }

    /// <summary>
    /// Roll 0–99. Above 40 gives a normal star and 1–40 a special one. 0 gives a slow item, but
    /// only if none is tracked yet; otherwise nothing spawns.
    /// </summary>
    private void GenerateChangeAngleMeteor()
    {
        _MeteorGenerateIndex = UnityEngine.Random.Range(_minRan, _maxRan);
        GameObject Go = null;
        // The upper test always holds for a 0–99 roll, and the next branch's > _minRan test leaves
        // exactly 0 for the slow case.
        if (_MeteorGenerateIndex > 40 && _MeteorGenerateIndex < _maxRan)
        {
            Go = Pool.Get(ResConfig.Model_Meteor);
            _meteorStyle = MeteorStyle.normal;
            setMeteorParam(ref Go, _meteorStyle);

        }
        else if(_MeteorGenerateIndex > _minRan && _MeteorGenerateIndex <= 40)
        {
            Go = Pool.Get(ResConfig.Model_Special_Meteor);
            _meteorStyle = MeteorStyle.special;
            setMeteorParam(ref Go, _meteorStyle);
        }
        else if (!ExsistAnySpecifiedType(MeteorStyle.slow))
        {//生成慢速道具
            Go = Pool.Get(ResConfig.Model_Slow);
            _meteorStyle = MeteorStyle.slow;
            setMeteorParam(ref Go, _meteorStyle);

        }
        
        // Go stays null when the roll is 0 and a slow item is already tracked, so nothing is
        // added.
        if (list_meteor != null && Go != null)
        {
            lock (meteorLock)
                list_meteor.Add(Go);
        }
    }

    /// <summary>
    /// Places the star at the emission point, parents it there so it follows that transform, then
    /// starts its change-angle flight with the given style.
    /// </summary>
    void setMeteorParam(ref GameObject Go, MeteorStyle meteorStyle)
    {
        Go.transform.localPosition = _emissionPoint.position;
        Go.transform.parent = _emissionPoint;
        Go.GetComponent<LaunchMeteor>().StartMeteorChangeAngle(meteorStyle);
    }

    private void GenerateLeanMeteor()
    {
        // Seeds a fresh generator from the clock by OR-ing the low and high 32 bits of the tick
        // count.
        long tick = DateTime.Now.Ticks;
        System.Random ran = new System.Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
        // A roll of 41–99 picks a normal star (59 of 100 rolls) and 0–40 picks a special one; this
        // path has no slow case.
        _MeteorGenerateIndex = ran.Next(_minRan, _maxRan);
        GameObject Go = null;
        if (_MeteorGenerateIndex > 40 && _MeteorGenerateIndex < _maxRan)
        {
            // onUnitSphere has length 1, so this offset is exactly 2 long, and stars spawn on a
            // sphere of radius 2 around the emission point.
            Vector3 offset = UnityEngine.Random.onUnitSphere * 2; //生成2米范围内的随机xyz向量
            Go = Pool.Get(ResConfig.Model_Meteor, _emissionPoint.position + offset, Quaternion.identity, _emissionPoint);
            _meteorStyle = MeteorStyle.normal;
        }
        else
        {
            Vector3 offset = UnityEngine.Random.onUnitSphere * 3; //生成3米范围内的随机xyz向量
            Go = Pool.Get(ResConfig.Model_Special_Meteor, _emissionPoint.position + offset, Quaternion.identity, _emissionPoint);
            _meteorStyle = MeteorStyle.special;
        }
        // The style of the branch taken.
        Go.GetComponent<LaunchMeteor>().meteorStyle = _meteorStyle;
        if (meteorLock != null)
            lock (meteorLock)
                list_meteor.Add(Go);
    }

    /// <summary>
    /// 大爆炸特效启动时，生成一出慢速星星
    /// </summary>
    public void GenerateLeanMeteorBigStar()
    {
        GameObject Go = null;
        // At most one slow item is spawned this way; if one is already tracked, the call does
        // nothing.
        if (!ExsistAnySpecifiedType(MeteorStyle.slow))
        {//生成慢速道具
            Vector3 offset = UnityEngine.Random.onUnitSphere * 0.2f; //生成0.2米范围内的随机xyz向量
            Go = Pool.Get(ResConfig.Model_Slow, _emissionPoint.position + offset, Quaternion.identity, _emissionPoint);
            Go.GetComponent<LaunchMeteor>().meteorStyle = MeteorStyle.slow;
            lock (meteorLock)
                list_meteor.Add(Go);
		}
    }

    /// <summary>
    /// Drops the star from tracking first, then recycles it; an object not in the list is still
    /// recycled, since List.Remove just returns false.
    /// </summary>
    public void DestroySpecifyMetetor(GameObject _item)
    {
        if (list_meteor != null)
        {
            lock (meteorLock)
            {
                list_meteor.Remove(_item);
            }
        }
        if (_item != null)
        {
            Pool.instance.Recycle(_item);
        }
    }

    public void ClearAllMeteors()
    {
        if (list_meteor != null)
        {
            lock (meteorLock)
            {
                // Walks from the end. Removing an item just read from the list always succeeds, so
                // i falls by one each pass and the loop ends at -1.
                int i = list_meteor.Count - 1;
                while (i >= 0)
                {
                    GameObject target = list_meteor[i];
                    Pool.instance.Recycle(target);
                    bool removed = list_meteor.Remove(target);
                    if (removed)
                    {
                        i--;
                    }
                }
            }
        }
    }

    public void ClearAllMeteorsExceptType(MeteorStyle exceptType)
    {
        if (list_meteor != null)
        {
            lock (meteorLock)
            {
                for (int i = list_meteor.Count - 1; i >= 0; i--)
                {
                    GameObject target = list_meteor[i];
                    // Null entries and stars without a LaunchMeteor are left in the list.
                    if (target != null)
                    {
                        LaunchMeteor lm = list_meteor[i].GetComponent<LaunchMeteor>();
                        if (lm != null)
                        {
                            if (lm.meteorStyle != exceptType)
                            {
                                Pool.instance.Recycle(target);
                                list_meteor.Remove(target);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true at the first tracked star with the specified style.
    /// </summary>
    public bool ExsistAnySpecifiedType(MeteorStyle specifiedType)
    {
        bool res = false;
        
        if (list_meteor != null)
        {
            lock (meteorLock)
            {
                for (int i = 0; i < list_meteor.Count; i++)
                {
                    // Null entries are skipped, the loop stops at the first match, and an empty
                    // list gives false.
                    if (list_meteor[i] != null && list_meteor[i].GetComponent<LaunchMeteor>().meteorStyle == specifiedType)
                    {
                        res = true;
                        break;
                    }
                        
                }
            }
        }
        
        return res;
    }


    public void Tutorial_func()
    {
        TimerUtilManager.instance.SettingParam((int) emitInterval_min, (int) emitInterval_max, () =>
        {
            GenerateLeanMeteor();
        }, true);
        
        StopGenerateMeteor();
        Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().StopWaitAndBigStar();

        GameObject Go;
        // The tutorial star uses a fixed offset instead of a random one and is not added to
        // list_meteor, so the clear methods never recycle it.
        Vector3 offset = new Vector3(0.4f, 1.4f, 1.3f);
        Go = Pool.Get(ResConfig.Model_Meteor, _emissionPoint.position + offset, Quaternion.identity, _emissionPoint);
        Go.GetComponent<LaunchMeteor>().meteorStyle = MeteorStyle.normal;
        Go.GetComponent<LaunchMeteor>().DelayStopTutorialMeteor();
    }

    /// <summary>
    /// Picks uniformly among tracked stars whose head is inside the on-screen window; returns null
    /// when none qualify, including when the list is empty.
    /// </summary>
    public GameObject GetOneRandomMeteor()
    {
        List<GameObject> validMeteor = new List<GameObject>();

        foreach (var item in list_meteor)
        {
            Vector3 vp = Vector3.zero;
            if (item != null)
            {
                LaunchMeteor lMeteor = item.GetComponent<LaunchMeteor>();
                if (lMeteor != null)
                {
                    vp = Camera.main.WorldToViewportPoint(lMeteor.headCollider.position);
                    // Viewport x and y run from 0 to 1 across the camera. With an unvalidRect of
                    // (0.8, 0.8), a head at (0.5, 0.5) passes and one at (0.1, 0.5) does not.
                    if (vp.x >= 0.2f && vp.x < lMeteor.unvalidRect.x && vp.y >= 0.2f && vp.y < lMeteor.unvalidRect.y)
                    {
                        validMeteor.Add(item);
                    }
                }
            }
        }
        if (validMeteor.Count > 0)
        {
            // Int Random.Range excludes the upper bound, so every index from 0 to Count-1 can be
            // picked.
            return validMeteor[UnityEngine.Random.Range(0, validMeteor.Count)];
        }
        return null;
    }
    #endregion
}
