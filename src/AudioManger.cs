/*
 * Plays the game's audio: two looping background tracks on AudioSources attached to this object,
 * and one-shot sound effects taken from a shared object pool. Start builds both music sources,
 * loads the effect prefab, makes this object the pool parent and keeps it alive across scene
 * loads. SetBgMusic and SetGameBgMusic switch between the two tracks, and each stops the other
 * track first, so through these methods at most one track plays at a time. Every Play_ method is
 * gated by the sound setting, pulls a pooled object under one shared key and hands it a clip
 * loaded by name.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class AudioManger : SingletonMono<AudioManger>
{
    /// <summary>
    /// Resource names passed to LoadMusic; each Play_ method reads exactly one of them, so renaming
    /// an asset means changing the matching constant.
    /// </summary>
    const string buttonClickAudio =         "btn_click";
    const string bgAudio =                  "bgm";
    const string gameBgAudio =              "gameingBg";
    const string answer_right =             "answer_right";
    const string answer_wrong =             "answer_wrong";
    const string bianpao =                  "bianpao";
    const string cat_angry =                "cat_angry";
    const string chongtianlei =             "chongtianlei";
    const string clean =                    "clean";
    const string daoshui =                  "daoshui";
    const string didadia =                  "didadia";
    const string dipen =                    "dipen";
    const string fail =                     "fail";
    const string victory =                  "victory";
    const string jietu =                    "jietu";
    const string moshudan =                 "moshudan";
    const string saoluoye =                 "saoluoye";
    const string surprise =                 "surprise";
    /// <summary>
    /// Menu track; reuses an AudioSource already on the object if one exists.
    /// </summary>
    AudioSource bgAS;
    /// <summary>
    /// In-game track; held on a separate AudioSource so each track keeps its own clip, loop flag
    /// and volume.
    /// </summary>
    AudioSource bgASGame;

    /// <summary>
    /// InitBGMusic runs before the effect prefab and container are set, so a Play_ call that
    /// reaches this object before Start finishes hands a null prefab and a null parent to the pool.
    /// </summary>
    void Start()
    {
        InitBGMusic();
        audioEffectPre = ModuleManager.Instance.resManager.Load3DGameObject("AudioEffect");
        audioContainer = transform;

        // Keeps the music sources, and any effect objects parented under this transform, alive
        // when scenes change.
        DontDestroyOnLoad(gameObject);
    }

    void InitBGMusic()
    {
        bgAS = GetComponent<AudioSource>();

        if (bgAS == null)
        {
            bgAS = gameObject.AddComponent<AudioSource>();
        }
        // The volumes are fixed here, 0.2 for the menu track and 0.3 for the game track; the isBG
        // setting only switches music on or off.
        bgAS.clip = ModuleManager.Instance.resManager.LoadMusic(bgAudio);
        bgAS.loop = true;
        bgAS.volume = 0.2f;

        // bgASGame starts null, so the first call adds a second AudioSource and a repeat call
        // reuses it.
        if (bgASGame == null)
        {
            bgASGame = gameObject.AddComponent<AudioSource>();
        }
        bgASGame.clip = ModuleManager.Instance.resManager.LoadMusic(gameBgAudio);
        bgASGame.loop = true;
        bgASGame.volume = 0.3f;

        // Starts in menu-music mode and applies the isBG setting immediately.
        SetBgMusic();
    }

    /// <summary>
    /// Re-reads isBG on every call, so it also applies a changed setting. With music on, the menu
    /// track starts only if it is not already playing, so it is not restarted from the beginning;
    /// with music off, it is stopped.
    /// </summary>
    public void SetBgMusic()
    {
        // Stopped unconditionally so the game track never overlaps the menu track.
        bgASGame.Stop();

        if(StaticConstVariable.settings.isBG)
        {
            if (bgAS.isPlaying == false)
            {
                bgAS.Play();
            }
        }
        else
        {
            bgAS.Stop();
        }
    }

    /// <summary>
    /// Mirror of SetBgMusic for gameplay: it stops the menu track, then starts or stops the game
    /// track according to isBG, again without restarting a track that is already playing.
    /// </summary>
    public void SetGameBgMusic()
    {
        bgAS.Stop();

        if (StaticConstVariable.settings.isBG)
        {
            if (bgASGame.isPlaying == false)
            {
                bgASGame.Play();
            }
        }
        else
        {
            bgASGame.Stop();
        }
    }

    /// <summary>
    /// One pool key serves every sound effect, so pooled AudioEffect objects are reused for any
    /// clip rather than pooled per sound.
    /// </summary>
    const string audioEffectKey = "audioEffectKey";
    /// <summary>
    /// Parent handed to the pool for effect objects; Start sets it to this transform.
    /// </summary>
    public Transform audioContainer { get; private set; }
    /// <summary>
    /// Template the pool clones when it has no free effect object; loaded once in Start.
    /// </summary>
    GameObject audioEffectPre;

    /// <summary>
    /// The isSound check comes first, so with sound off nothing is taken from the pool or loaded.
    /// </summary>
    public void PlayButtonClickAudio()
    {
        if(!StaticConstVariable.settings.isSound)
        {
            return;
        }

        // The prefab must carry an AudioEffect component; otherwise GetComponent yields null and
        // the next line throws.
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(buttonClickAudio));
    }
    /// <summary>
    /// Each Play_ method below repeats the same three steps with a different clip name; adding a
    /// sound takes a new constant plus a method of this shape.
    /// </summary>
    public void Play_answer_right()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(answer_right));
    }
    public void Play_answer_wrong()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(answer_wrong));
    }
    public void Play_bianpao()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(bianpao));
    }
    public void Play_cat_angry()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(cat_angry));
    }
    public void Play_chongtianlei()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(chongtianlei));
    }
    public void Play_clean()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(clean));
    }
    public void Play_daoshui()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(daoshui));
    }
    public void Play_didadia()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(didadia));
    }
    public void Play_dipen()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(dipen));
    }
    public void Play_fail()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(fail));
    }
    public void Play_victory()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(victory));
    }
    public void Play_jietu()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(jietu));
    }
    public void Play_moshudan()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(moshudan));
    }
    public void Play_saoluoye()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(saoluoye));
    }
    public void Play_surprise()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        // Effect clips are loaded through MonoSingleton<ResManager>, while the music clips in
        // InitBGMusic come through ModuleManager's resManager accessor.
        var audioEffect = ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>();
        audioEffect.PlayAudio(MonoSingleton<ResManager>.Instance.LoadMusic(surprise));
    }

}
