/*
 * A MonoBehaviour splash screen that does all its work once in Start. It increments and saves the
 * game-open count, then fills a progress bar over 2 seconds. When the bar is full it goes home,
 * opens either real-name certification or the minor-status tips, and destroys its own GameObject.
 * Meanwhile, if the ReadPrivacy key is missing, the privacy window opens; otherwise event upload
 * starts and advert setup is scheduled for later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Helper;

public class SplashWindowUi : MonoBehaviour
{
    private void Start()
    {
        //打开游戏次数更新
        StaticConstVariable.gameData.openGameTimes++;
        // The count is saved at once, so the increment persists even if the app closes during the
        // splash.
        ModuleManager.Instance.gameDataMgr.Write();

        var progressFront = transform.FindChildByName("ProgressFront").GetComponent<UnityEngine.UI.Image>();
        progressFront.fillAmount = 0;
        DOTweenModuleUI.DOFillAmount(progressFront, 1, 2).onComplete = () =>
        {
            ModuleManager.Instance.sceneMgr.GoToHome(false);

            //打开实名认证界面
            if (!StaticConstVariable.realName.isRealNameCertification)
            {
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.RealNameCertificatoinIndexWindow);
            }
            else
            {
                //打开未成年状态提示
                ModuleManager.Instance.puzzlePreventionHelp.ChekOpenPuzzlePreventionTips();
            }

            //摧毁自身
            Destroy(this.gameObject);
        };

        //是否第一次打开游戏
        if (!PlayerPrefs.HasKey("ReadPrivacy"))
        {
            // On this path neither the upload manager nor the advert manager is initialised here.
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PrivacyWindow);
        }
        else
        {
            //事件上传管理器的初始化
            ModuleManager.Instance.uploadEventManager.Init();

            //延迟0.5秒去加载广告Sdk
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                ModuleManager.Instance.advManager.Init();
            }), 500L);
        }
        // The old-tips button is bound whichever branch the privacy check took.
        transform.FindChildByName("OldsTipsBtn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.OldsTipsWindow);
        });
    }
}
