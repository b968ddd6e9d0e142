/*
 * Plays a pooled meteor-explosion effect. The constructor takes a pooled instance at the given
 * position and parent, names it through EffectManager, hooks the animation's end callback and
 * registers the effect with EffectManager. When a non-looping animation ends, the effect asks
 * EffectManager to destroy it.
 */
using UnityEngine;

public class EffectMeteorExplode : EffectBase
{

    /*获取特效动画控制脚本*/
    private FrameMultipleAnimation scri_FrameMultipleAnimation = null;
  

    private string insObjName;

    public EffectMeteorExplode(Vector3 _pos, Transform _parent ,string _resPath)
    {
        position = _pos;
        parentTra = _parent;
        resPath = _resPath;
        // The key is the text after the last '/': "Effects/MeteorExplode" gives "MeteorExplode".
        // Without a slash, LastIndexOf returns -1 and the whole path is kept.
        string keyName = _resPath.Substring(_resPath.LastIndexOf('/') + 1);
        insObjName = EffectManager.instance.GeneratorInsName(keyName);       
        CreateEffectUnit();	
        EffectManager.instance.GenerateIns<EffectMeteorExplode>(this);
    }

    ~EffectMeteorExplode() {}
    void CreateEffectUnit()
    {
        //创建特效实例
        GameObject ins_EffectVedio = Pool.Get(resPath, position, Quaternion.identity, parentTra,false,true);
        ins_EffectVedio.name = insObjName;
        insObject = ins_EffectVedio;
        scri_FrameMultipleAnimation = ins_EffectVedio.GetComponent<FrameMultipleAnimation>();

        scri_FrameMultipleAnimation.call_back_end = ListenPlayEnded;

    }
    /*监听  播放动画结束后 清理视频特效缓存，销毁视频特效动画*/
    void ListenPlayEnded()
    {
        // A looping animation keeps the effect alive; only a non-looping finish releases it.
        if(scri_FrameMultipleAnimation.isLoop == false)
        {
            EffectManager.instance.DestroySpecifyUnit(this);
        }
    }


    public override void Update() { }


}
