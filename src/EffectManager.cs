/*
 * Spawns particle effects from a pool keyed by resource name, parents them under this persistent
 * object and starts every ParticleSystem in them. CreateEffectByTime also schedules the object's
 * return to the pool after a delay. CreateEffect leaves that return to the caller through
 * CollectEffect. CreateEmoji picks a random emoji effect and attaches a mover to it.
 * CollectAllEffect sweeps every named pool back under the container.
 */
using UnityEngine;

public class EffectManager : SingletonMono<EffectManager>
{
    public const string DemageEffect = "DemageEffect";

    public const string InvincibleEffect = "InvincibleEffect";

    public const string HitGroundEffect1 = "HitGroundEffect1";

    public const string HitGroundEffect2 = "HitGroundEffect2";

    public const string RunEffect = "speed_lizi";

    public const string RespawnEffect = "RespawnEffect";

    public const string UpgradeEffect = "UpgradeEffect";

    public const string DecreaseHp_red_Effect = "DecreaseHp_red_Effect";

    public const string DecreaseHp_blue_Effect = "DecreaseHp_blue_Effect";

    public const string HPrecoverblue = "HPrecoverblue";

    public const string HPrecoverred = "HPrecoverred";

    public const string DeathEffect = "DeathEffect";

    public const string SnowEffect = "SnowEffect";

    public const string EmojiCool = "Emojis/EmojiCool";

    public const string EmojiDrool = "Emojis/EmojiDrool";

    public const string EmojiHappy = "Emojis/EmojiHappy";

    public const string EmojiSilly = "Emojis/EmojiSilly";

    public const string EmojiSmile = "Emojis/EmojiSmile";

    public const string healing_buff = "healing_buff";

    public const string juqi = "juqi1";

    /// <summary>
    /// Serves as the candidate list for CreateEmoji and as the key list that CollectAllEffect loops
    /// over, so an emoji added here is both picked and swept.
    /// </summary>
    public string[] Emojis = new string[]
    {
        EmojiCool,
        EmojiDrool,
        EmojiHappy,
        EmojiSilly,
        EmojiSmile,
    };

    Transform effectContainer;

    /// <summary>
    /// effectContainer must be set before any effect is created; CollectAllEffect checks it for
    /// null in case it runs earlier.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        effectContainer = transform;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 创建特效
    /// </summary>
    public void CreateEmoji(Transform target, float scale = 1f, float delay = 3f)
    {
        // Random.Range with int arguments excludes the upper bound, so with five entries the index
        // runs from 0 to 4 and every emoji can be chosen.
        var emoji = Emojis[UnityEngine.Random.Range(0, Emojis.Length)];

        // Spawned at the origin with unit scale; it returns to the pool after delay seconds, which
        // defaults to 3.
        var effect = CreateEffectByTime(emoji, Vector3.zero, Quaternion.identity, Vector3.one, null, delay);

        // A pooled emoji may already carry EmojisMoveCtrl from an earlier use, so the component is
        // added only once and is retargeted on later uses.
        if (effect.GetComponent<EmojisMoveCtrl>() == null)
        {
            var  effectMoveCtrl =  effect.AddComponent<EmojisMoveCtrl>();
            effectMoveCtrl.SetTarget(target, scale, 2f);
        }
        else
        {
            effect.GetComponent<EmojisMoveCtrl>().SetTarget(target, scale, 2f);
        }
    }

    public GameObject CreateEffectByTime(string name, Vector3 postion, Quaternion quaternion , Vector3 scale, Transform parent, float delayDestroyTime = 1f)
    {
        // The resource name doubles as the pool key, so a pooled object is reused only for the
        // same effect.
        var effect = ModuleManager.Instance.poolManager.CreateObject(name, ModuleManager.Instance.resManager.LoadEffect(name), null);
        // Parented here, after creation, because the pool call receives null as the parent.
        effect.transform.parent = effectContainer;
        effect.transform.position = postion;
        effect.transform.rotation = quaternion;
        effect.transform.localScale = scale;
        // Every particle system in the hierarchy is started on each spawn, including on a reused
        // pooled object.
        var particles = effect.GetComponentsInChildren<ParticleSystem>();
        foreach (var item in particles)
        {
            item.Play();
        }

        // Seconds become milliseconds cast to long: 1.5 gives 1500, and anything under a
        // millisecond is dropped, so 0.0009 gives 0.
        ModuleManager.Instance.timeManager.AddSchedule(() =>
           {
               CollectEffect(effect);
           }, (long)(delayDestroyTime * 1000));
        return effect;
    }

    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="name">资源名</param>
    public GameObject CreateEffect(string name, Vector3 postion, Quaternion quaternion, Vector3 scale)
    {
        var effect = ModuleManager.Instance.poolManager.CreateObject(name, ModuleManager.Instance.resManager.LoadEffect(name), null);
        effect.transform.parent = effectContainer;
        effect.transform.position = postion;
        effect.transform.rotation = quaternion;
        effect.transform.localScale = scale;
        var particles = effect.GetComponentsInChildren<ParticleSystem>();
        foreach (var item in particles)
        {
            item.Play();
        }

        return effect;
    }

    public void CollectEffect(GameObject go)
    {
        ModuleManager.Instance.poolManager.CollectObject(go, effectContainer);
    }

    public void CollectAllEffect()
    {
        if (effectContainer == null)
            return;

        // Sweeps every name constant declared in this class; effects created under any other name
        // are not returned here.
        ModuleManager.Instance.poolManager.CollectObjectByKey(DemageEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(InvincibleEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HitGroundEffect1, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HitGroundEffect2, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(RespawnEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(UpgradeEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(RunEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DecreaseHp_red_Effect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DecreaseHp_blue_Effect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HPrecoverblue, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HPrecoverred, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(SnowEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(healing_buff, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(juqi, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DeathEffect, effectContainer);

        for (int i = 0; i < Emojis.Length; i++)
        {
            var emoji = Emojis[i];
            ModuleManager.Instance.poolManager.CollectObjectByKey(emoji, effectContainer);
        }
    }
}
