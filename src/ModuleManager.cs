/*
 * Central access point to the game's singleton managers. Each property returns the matching type's
 * static Instance on every read, so nothing is cached here. Other code reaches the managers
 * through ModuleManager.Instance, for example ModuleManager.Instance.poolManager. Init, called
 * from GameManager.Awake, reads every accessor once in a fixed order and stores the results in a
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager : MonoSingleton<ModuleManager>
{

    #region Manager

    /// <summary>
    /// Computed getter: if a manager's Instance is replaced, the next read picks up the new one
    /// without any change here.
    /// </summary>
    public WindowManager windowManager
    {
        get
        {
            return WindowManager.Instance;
        }
    }

    /// <summary>
    /// Scheduler that the other managers call with delays in milliseconds, as EffectManager's
    /// seconds-times-1000 conversion shows.
    /// </summary>
    public TimeManager timeManager
    {
        get
        {
            return TimeManager.Instance;
        }
    }

    public ResManager resManager
    {
        get
        {
            return ResManager.Instance;
        }
    }

    public JsonManager jsonManager
    {
        get
        {
            return JsonManager.Instance;
        }
    }

    public IOManager iOManager
    {
        get
        {
            return IOManager.Instance;
        }
    }

    public AnimationMgr animationManager
    {
        get
        {
            return AnimationMgr.Instance;
        }
    }

    /// <summary>
    /// Pools are addressed by string keys; EffectManager uses resource names and AudioManger uses
    /// one fixed key.
    /// </summary>
    public PoolManager poolManager
    {
        get
        {
            return PoolManager.Instance;
        }
    }

    public GameDataEvent gameDataEvent
    {
        get
        {
            return GameDataEvent.Instance;
        }
    }

    public GameDataMgr gameDataMgr
    {
        get
        {
            return GameDataMgr.Instance;
        }
    }

    public RealNameCertifcationMgr realNameCertifcationMgr
    {
        get
        {
            return RealNameCertifcationMgr.Instance;
        }
    }

    public PuzzlePreventionHelp puzzlePreventionHelp
    {
        get
        {
            return PuzzlePreventionHelp.Instance;
        }
    }

    public SettingsManager settingsManager
    {
        get
        {
            return SettingsManager.Instance;
        }
    }

    public EffectManager effectManager
    {
        get
        {
            return EffectManager.Instance;
        }
    }

    public PlayerLevelManager playerLevelManager
    {
        get
        {
            return PlayerLevelManager.Instance;
        }
    }

    public AudioManger audioManger
    {
        get
        {
            return AudioManger.Instance;
        }
    }

    public SignRewardManager signRewardManager
    {
        get
        {
            return SignRewardManager.Instance;
        }
    }

    /// <summary>
    /// EventManager starts its three-second queue loop in Awake, so actions added through this
    /// accessor run at that pace.
    /// </summary>
    public EventManager eventManager
    {
        get
        {
            return EventManager.Instance;
        }
    }
    public MonoMgr monoMgr
    {
        get
        {
            return MonoMgr.Instance;
        }
    }

    public LocalizationManager localizationManager
    {
        get
        {
            return LocalizationManager.Instance;
        }
    }

    public SceneMgr sceneMgr
    {
        get
        {
            return SceneMgr.Instance;
        }
    }
    /// <summary>
    /// ChatManager derives from MonoSingleton, while AudioManger and EffectManager derive from
    /// SingletonMono; all of them expose Instance.
    /// </summary>
    public ChatManager chatManager
    {
        get
        {
            return ChatManager.Instance;
        }
    }
    public AdEvent adEvent
    {
        get
        {
            return AdEvent.Instance;
        }
    }

    public SelectLevelMgr selectLevelMgr
    {
        get
        {
            return SelectLevelMgr.Instance;
        }
    }

    public BaseAdv baseAdv
    {
        get
        {
            return null;
        }
    }

    public NetWorkMamager netWorkMamager
    {
        get
        {
            return NetWorkMamager.Instance;
        }
    }

    public AdvManager advManager
    {
        get
        {
            return AdvManager.Instance;
        }
    }

    public Unity2AndroidManager unity2AndroidManager
    {
        get
        {
            return Unity2AndroidManager.Instance;
        }
    }

    public InterstialTimerMgr interstialTimerMgr
    {
        get
        {
            return InterstialTimerMgr.Instance;
        }
    }

    public SplashTimerMgr splashTimerMgr
    {
        get
        {
            return SplashTimerMgr.Instance;
        }
    }

    public UploadEventManager uploadEventManager
    {
        get
        {
            return UploadEventManager.Instance;
        }
    }

    public IntersitialRewardMgr intersitialRewardMgr
    {
        get
        {
            return IntersitialRewardMgr.Instance;
        }
    }

    #endregion


    /// <summary>
    /// Filled only by Init; each call appends another full set, so repeated calls leave duplicate
    /// entries.
    /// </summary>
    List<object> Objects = new List<object>();

    /// <summary>
    /// Reading each accessor runs its Instance getter in the order below; any work those getters do
    /// on first access happens in that order, so reordering these lines can change it.
    /// </summary>
    public void Init()
    {
        // The time, resource, JSON and IO managers are read before managers that call into
        // timeManager and resManager, such as EffectManager and AudioManger.
        Objects.Add(timeManager);
        Objects.Add(resManager);
        Objects.Add(jsonManager);
        Objects.Add(iOManager);
        Objects.Add(animationManager);
        Objects.Add(windowManager);
        Objects.Add(poolManager);
        Objects.Add(gameDataEvent);
        Objects.Add(gameDataMgr);
        Objects.Add(settingsManager);
        Objects.Add(effectManager);
        Objects.Add(playerLevelManager);
        Objects.Add(audioManger);
        Objects.Add(signRewardManager);
        Objects.Add(chatManager);
        Objects.Add(monoMgr);
        Objects.Add(localizationManager);
        Objects.Add(sceneMgr);
        Objects.Add(selectLevelMgr);
        Objects.Add(realNameCertifcationMgr);
        Objects.Add(puzzlePreventionHelp);
        Objects.Add(intersitialRewardMgr);
        Objects.Add(eventManager);
        Objects.Add(adEvent);
        Objects.Add(baseAdv);
        Objects.Add(netWorkMamager);
        Objects.Add(advManager);
        Objects.Add(unity2AndroidManager);
        Objects.Add(interstialTimerMgr);
        Objects.Add(splashTimerMgr);
        Objects.Add(uploadEventManager);
    }
}
