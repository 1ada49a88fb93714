/*
 * Drives the game's services end to end from the boot scene. Tests tap named buttons, type into
 * fields, and step the engine with Run for game time or RunUntil for real time while network
 * answers arrive. Most tests first seed saved state through PlayerPrefs, JSON files written by
 * iOManager, or environment variables. They then boot, act, and check both the live
 * StaticConstVariable copies and what was written back to file. The first group covers whole jobs
 * such as energy, ads, analytics, certification and audio; the second pins down the rules under
 * them, and the helpers at the end hold the shared steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using IdCheck;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>
/// The services (energy, ads, analytics, real-name check, play-time limits, settings and audio, themes,
/// dialogue, EventManager, the Android bridge), tried through the boot scene and the windows as a player would.
/// </summary>
public class ServicesTests : GameTest
{
    // ---- the jobs ----

    [Fact]
    public void EnergyIsChargedPerLevelStartButNotPerRestartAndAtZeroTheEnergyWindowOpensInstead()
    {
        // The saved player has agreed to privacy and is certified, so boot shows full energy,
        // 30/30, and a countdown just under five minutes.
        ReturningPlayer();
        Boot(3f);
        Assert.Equal("30/30", TextOf("powerText"));
        Assert.Matches("^04:5[0-9]$", TextOf("TimeText"));

        // Starting a level takes one energy, 30 to 29; the reset button inside the level must
        // leave it at 29.
        StartSpringLevel1();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(29, StaticConstVariable.gameData.power);
        OpenLevelScene();
        Tap("ResetBtn");
        Assert.Equal(29, StaticConstVariable.gameData.power);

        ModuleManager.Instance.sceneMgr.GoToHome();
        Run(0.5f);
        // Power is set directly and persisted with Write; the home label shows 0/30 at once,
        // without a Run.
        StaticConstVariable.gameData.power = 0;
        ModuleManager.Instance.gameDataMgr.Write();
        Assert.Equal("0/30", TextOf("powerText"));
        // With no energy, loading a level opens the purchase window instead and no loading window
        // appears. Tapping the level button again does the same, and the scene stays Home.
        ModuleManager.Instance.sceneMgr.LoadLevel();
        Assert.True(Shown(WindowType.PurcahsePowerWindow));
        Assert.False(Shown(WindowType.LoadingWindow));
        Tap("QuitBtn");
        Tap("BreakThroughPlotBtn");
        Tap("SpringBtn");
        Tap("Level1");
        Assert.True(Shown(WindowType.PurcahsePowerWindow));
        Assert.Equal("Home", SceneManager.GetActiveScene().name);

        // Watching the ad from that window closes it and refills to 30, both in memory and in the
        // gameData file.
        Tap("AdBtn");
        Run(0.5f);
        Assert.False(Shown(WindowType.PurcahsePowerWindow));
        Assert.Equal("30/30", TextOf("powerText"));
        Assert.Equal(30, ModuleManager.Instance.iOManager.ReadToObjectFromFile<GameData>("gameData").power);
    }

    [Fact]
    public void ARewardedVideoIsWatchedThroughTheSdkBeforeItsRewardUnlocksAHintOrALevel()
    {
        ReturningPlayer();
        Boot(3f);
        // Tapping Level2 loads it, moves the spring unlock level to 2 and counts one rewarded
        // video, so entering this level went through a reward.
        Tap("BreakThroughPlotBtn");
        Tap("SpringBtn");
        Tap("Level2");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, StaticConstVariable.gameData.springUnlockLevel);
        Assert.Equal(1, StaticConstVariable.interstitialReward.wathchRewardVideo);

        OpenLevelScene();
        // A banner ad exists while in the level and is gone once the player is back home.
        Assert.NotNull(ByteDance.Union.ABUBannerAd.Current);
        // The hint button marks tips as shown, opens the tips window and raises the saved
        // rewarded-video count to 2.
        Tap("TipsBtn");
        Assert.True(ModuleManager.Instance.sceneMgr.isHasShowTips);
        Assert.True(Shown(WindowType.GameTipsWindow));
        Assert.Equal(2, ModuleManager.Instance.iOManager.ReadToObjectFromFile<InterstitialReward>("InterstitialReward").wathchRewardVideo);

        ModuleManager.Instance.sceneMgr.GoToHome();
        Run(0.5f);
        Assert.Null(ByteDance.Union.ABUBannerAd.Current);
    }

    [Fact]
    public void TheFullScreenVideoShowsEveryThirdLevelStartOrResultOnceAMinuteHasPassedAndIsCountedForTheDay()
    {
        // Counters saved under yesterday's date are reset to zero on boot, and the date moves to
        // today.
        InterstitialReward yesterday = new InterstitialReward { wathchRewardVideo = 5, wathcInterstitial = 4, today = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") };
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(yesterday, "InterstitialReward");
        ReturningPlayer();
        Boot(3f);
        Assert.Equal(0, StaticConstVariable.interstitialReward.wathchRewardVideo);
        Assert.Equal(0, StaticConstVariable.interstitialReward.wathcInterstitial);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), StaticConstVariable.interstitialReward.today);

        // Three quick starts within the first minute show no full-screen video. After 60 s the
        // fourth start shows one, and the count is saved to file at once.
        StartSpringLevel1();
        StartSpringLevel1();
        StartSpringLevel1();
        Assert.Equal(0, StaticConstVariable.interstitialReward.wathcInterstitial);
        Run(60f);
        StartSpringLevel1();
        Assert.Equal(1, ModuleManager.Instance.iOManager.ReadToObjectFromFile<InterstitialReward>("InterstitialReward").wathcInterstitial);

        // The pattern repeats: three more starts add nothing until another minute passes, then the
        // next start counts the second video.
        StartSpringLevel1();
        StartSpringLevel1();
        StartSpringLevel1();
        Assert.Equal(1, StaticConstVariable.interstitialReward.wathcInterstitial);
        Run(60f);
        StartSpringLevel1();
        Assert.Equal(2, StaticConstVariable.interstitialReward.wathcInterstitial);

        // Results count like starts: after another minute, the first two victories leave the count
        // at 2 and only the third raises it to 3. RestartBtn returns to the level between results.
        Run(60f);
        for (int result = 1; result <= 3; result++)
        {
            Assert.Equal(2, StaticConstVariable.interstitialReward.wathcInterstitial);
            OpenLevelScene().GameResultAction(GameResult.Victory0);
            Run(1.5f);
            Tap("RestartBtn");
        }
        Assert.Equal(3, StaticConstVariable.interstitialReward.wathcInterstitial);
    }

    [Fact]
    public void AnalyticsStartWithKeyAndChannelAndTakeEachEventWithItsValuesButNoneBeforeInit()
    {
        // Booting without seeding shows the privacy window. An event uploaded now must neither
        // start the analytics SDK nor reach its event list.
        Boot();
        Assert.True(Shown(WindowType.PrivacyWindow));
        ModuleManager.Instance.uploadEventManager.UploadEvent(UploadEventManager.Home_Click, new Dictionary<string, string> { { "Btn", "体力" } });
        Assert.False(Umeng.Analytics.Started);
        Assert.Empty(Umeng.Analytics.Events);

        // Agreeing starts the SDK once the boot settles, with the app key and the default channel
        // official.
        Tap("AgreeBtn");
        Run(3f);
        Assert.True(Umeng.Analytics.Started);
        Assert.Equal("YOUR_UMENG_APP_KEY", Umeng.Analytics.AppKey);
        Assert.Equal("official", Umeng.Analytics.ChannelId);

        Tap("PowerBtn");
        Tap("AdBtn");
        StartSpringLevel1();
        OpenLevelScene().GameResultAction(GameResult.Victory0);
        Run(1f);
        // Events are compared in order, each with its attributes joined as key=value. The power
        // button, its ad, the story picker and the victory contribute events. The victory adds
        // two, while the spring and level buttons add none.
        Assert.Equal(new[]
        {
            "Home_Click Btn=体力",
            "Show_Rewarded_Video_Scene Times=1 scene=体力不足 Mode=过大年",
            "Home_Click Btn=剧情闯关",
            "Level_Success Level=过大年-L1 Mode=过大年",
            "Game_Result Mode=过大年 Level=1 Title=Level1 Result=胜利",
        }, Umeng.Analytics.Events.Select(e => e.EventId + " " + string.Join(" ", e.Attributes.Select(a => a.Key + "=" + a.Value))));
    }

    [Fact]
    public void RealNameEntryIsCheckedThenPostedToTheIdCheckServiceAndSuccessSavesTheAdult()
    {
        // The service knows one person; the steps below go from the window's local checks to the
        // service's answers.
        using (IdCheckServer service = IdCheckService(("110105199003071239", "张三")))
        {
            PlayerPrefs.SetString(PrivacyWindow.ReadPrivacy, "true");
            Boot(3f);
            // Each local check has its own tip, tried in order: empty name, then empty ID, then an
            // ID ending in 8 where the weighted sum calls for 9.
            Tap("CertificationBtn");
            Tap("EnterBtn");
            Run(0.5f);
            Assert.Contains("真实姓名不能为空", Tips());
            Type("NameInput", "张三");
            Run(0.6f);
            Tap("EnterBtn");
            Run(0.5f);
            Assert.Contains("身份证号码不能为空", Tips());
            Type("IDInput", "110105199003071238");
            Run(0.6f);
            Tap("EnterBtn");
            Run(0.5f);
            Assert.Contains("身份证信息有误", Tips());

            // A valid ID with a name the service does not pair with it gets the failure tip from
            // the network. RunUntil therefore waits in real time, and certification stays off.
            Type("NameInput", "李四");
            Type("IDInput", "110105199003071239");
            Run(0.6f);
            Tap("EnterBtn");
            RunUntil(() => Tips().Contains("身份验证失败"));
            Assert.Contains("身份验证失败", Tips());
            Assert.False(StaticConstVariable.realName.isRealNameCertification);

            // The matching name succeeds: the window closes, and the file holds the name, the ID
            // and the adult flag.
            Type("NameInput", "张三");
            Run(0.6f);
            Tap("EnterBtn");
            RunUntil(() => Tips().Contains("身份验证成功"));
            Assert.Contains("身份验证成功", Tips());
            Assert.False(Shown(WindowType.RealNameCertificatonWindow));
            RealName saved = ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>("RealName");
            Assert.True(saved.isRealNameCertification);
            Assert.False(saved.isChild);
            Assert.Equal("张三", saved.realName);
            Assert.Equal("110105199003071239", saved.idCard);
            // Once certified, online time counts in seconds: 10 s of frames gives longinTime 10.
            Run(10f);
            Assert.Equal(10, StaticConstVariable.realName.longinTime);
        }
    }

    [Fact]
    public void WhenTheIdCheckServiceCannotBeReachedTheWindowSaysSo()
    {
        // Disposing the server before boot leaves ID_CHECK_URL pointing where nothing answers. The
        // request fails, the window shows its other-error tip, and the saved record stays
        // uncertified.
        IdCheckServer gone = IdCheckService();
        gone.Dispose();
        PlayerPrefs.SetString(PrivacyWindow.ReadPrivacy, "true");
        Boot(3f);
        Tap("CertificationBtn");
        Type("NameInput", "张三");
        Type("IDInput", "110105199003071239");
        Run(0.6f);
        Tap("EnterBtn");
        RunUntil(() => Tips().Contains("其他错误"));
        Assert.Contains("其他错误", Tips());
        Assert.False(ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>("RealName").isRealNameCertification);
    }

    [Fact]
    public void AnAdultsTimeOnlineAddsUpAndPastSevenHoursTheLongTimeWindowOpens()
    {
        // Seven hours is 25200 s. Starting from 25170, 20 s brings the saved time to 25190 with no
        // window, and 10 s more reaches 25200 and opens it.
        ReturningPlayer(longinTime: 25170);
        Boot(3f);
        Run(20f);
        Assert.Equal(25190, ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>("RealName").longinTime);
        Assert.False(Shown(WindowType.LongTimeTipsWindow));
        Run(10f);
        Assert.True(Shown(WindowType.LongTimeTipsWindow));
        Assert.StartsWith("您已在线超过7小时", TextOf("Content"));
        // The window's confirm button asks the application to quit.
        Tap("EnterBtn");
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void MusicAndSoundTogglesDriveTheAudioAndAreSavedAndTheSettingsWindowWorks()
    {
        ReturningPlayer();
        Boot(3f);
        // Of the manager's own sources, the first plays on the home screen at volume 0.2 and the
        // second is silent.
        AudioManger audio = SingletonMono<AudioManger>.Instance;
        AudioSource[] music = audio.GetComponents<AudioSource>();
        Assert.True(music[0].isPlaying);
        Assert.False(music[1].isPlaying);
        Assert.Equal(0.2f, music[0].volume);

        // Turning music off stops both sources, and a level loaded meanwhile does not start the
        // second. Turning music back on at home plays the first again.
        Tap("BGMusicBtn");
        Assert.False(music[0].isPlaying || music[1].isPlaying);
        ModuleManager.Instance.sceneMgr.LoadLevel();
        Run(0.5f);
        Assert.False(music[1].isPlaying);
        ModuleManager.Instance.sceneMgr.GoToHome();
        Run(0.5f);
        Tap("BGMusicBtn");
        Assert.True(music[0].isPlaying);

        // Sound effects play from child sources; with the sound toggle off, a victory sound no
        // longer starts.
        audio.Play_victory();
        Assert.Contains(audio.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name.EndsWith("victory"));
        Tap("SoundBtn");
        Run(0.1f);
        audio.Play_victory();
        Assert.DoesNotContain(audio.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name.EndsWith("victory"));

        // The privacy button opens the URL kept in settings, and the quit button closes the
        // window.
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SettingsWindow);
        Tap("PrivacyBtn");
        Assert.Equal(StaticConstVariable.settings.privacy, Application.openedUrls.Last());
        Tap("QuitBtn");
        Assert.False(Shown(WindowType.SettingsWindow));

        // After a restart both choices come back from saved settings, and the sound toggle is
        // drawn off.
        Restart();
        Boot(3f);
        Assert.True(StaticConstVariable.settings.isBG);
        Assert.False(StaticConstVariable.settings.isSound);
        Assert.False(LevelScene.Find("SoundBtn").GetComponent<UIToggle>().isOn);
    }

    [Fact]
    public void ATimedSoundThatStopsEarlyDoesNotLaterPoolTheSoundThatReusesItsSource()
    {
        ReturningPlayer();
        Boot(3f);
        AudioManger audio = SingletonMono<AudioManger>.Instance;
        audio.Play_victory();
        AudioEffect effect = audio.audioContainer.GetComponentInChildren<AudioEffect>();
        // PlayAudio is given a duration of 1 with a clip that ends sooner, so after 0.5 s its
        // object is already inactive and free for reuse.
        effect.PlayAudio(effect.GetComponent<AudioSource>().clip, 1);
        Run(0.5f);
        Assert.False(effect.gameObject.activeSelf);
        // The next victory sound takes the same AudioEffect. Looping keeps it playing past the
        // first call's one-second mark, and the object must still be active then.
        audio.Play_victory();
        Assert.Same(effect, audio.audioContainer.GetComponentInChildren<AudioEffect>());
        // The next sound on that source lasts longer than the first one's second.
        effect.GetComponent<AudioSource>().loop = true;
        Run(1f);
        Assert.True(effect.gameObject.activeSelf);
    }

    [Fact]
    public void SetThemeRecoloursEveryThemeItem()
    {
        ReturningPlayer();
        Boot(3f);
        // Colours are matched to ids by position, so Light gives Background white and Text black.
        // Each ThemeItem takes its colour as soon as it is added, under the default Light theme.
        ThemeManager themes = LevelScene.Add<ThemeManager>(new GameObject("ThemeManager"), t =>
        {
            t.ids = new List<string> { "Background", "Text" };
            t.themes = new List<Theme>
            {
                new Theme { name = "Light", colors = new List<Color> { Color.white, Color.black } },
                new Theme { name = "Middle", colors = new List<Color> { Color.gray, Color.white } },
                new Theme { name = "Dark", colors = new List<Color> { Color.black, Color.white } },
            };
        });
        Image background = LevelScene.Add<ThemeItem>(new GameObject("BG", typeof(RectTransform), typeof(Image)), i => i.themeColorId = ThemeColorId.Background).GetComponent<Image>();
        Text label = LevelScene.Add<ThemeItem>(new GameObject("Label", typeof(RectTransform), typeof(Text)), i => i.themeColorId = ThemeColorId.Text).GetComponent<Text>();
        Assert.Equal(ThemeType.Light, themes.themeType);
        Assert.Equal(Color.white, background.color);
        Assert.Equal(Color.black, label.color);

        // SetTheme takes an index into themes: 2 is Dark, which swaps the two colours.
        themes.SetTheme(2);
        Assert.Equal(ThemeType.Dark, themes.themeType);
        Assert.Equal(Color.black, background.color);
        Assert.Equal(Color.white, label.color);

        // Destroy takes effect at the end of the frame, so Run lets it happen. SetTheme must then
        // pass over the destroyed item and still recolour the background, gray for index 1.
        UnityEngine.Object.Destroy(label.gameObject);
        Run(0.1f);
        themes.SetTheme(1);
        Assert.Equal(Color.gray, background.color);
    }

    [Fact]
    public void DialogueBubblesShowEachLineAfterItsDelayForItsTimeOneAfterAnother()
    {
        ReturningPlayer();
        Boot(3f);
        bool done = false;
        // Delay and showTime are in milliseconds. The text is set when ShowMsg is called, and the
        // bubble stays clear until 500 ms, shows until 1500 ms, then hides and calls back. So
        // alpha is 0 at 0.4 s, 1 at 0.9 s, and 0 at 2.2 s with done set.
        SpeakDialog speak = LevelScene.Add<SpeakDialog>(Bubble("SpeakDialog"), d => d.msgList.Add(new MsgData { msg = "饭好了", delay = 500, showTime = 1000 }));
        speak.ShowMsg(0, () => done = true);
        Assert.Equal("饭好了", speak.GetComponentInChildren<Text>().text);
        Run(0.4f);
        Assert.Equal(0f, speak.GetComponent<CanvasGroup>().alpha);
        Run(0.5f);
        Assert.Equal(1f, speak.GetComponent<CanvasGroup>().alpha);
        Run(1.3f);
        Assert.Equal(0f, speak.GetComponent<CanvasGroup>().alpha);
        Assert.True(done);

        // AutoSpeakDialog starts on its own when added and shows its lines in turn, each for 500
        // ms: the first at 0.4 s, the second by 1.4 s.
        AutoSpeakDialog auto = LevelScene.Add<AutoSpeakDialog>(Bubble("AutoSpeakDialog"), d =>
        {
            d.msgList.Add(new MsgData { msg = "一", delay = 0, showTime = 500 });
            d.msgList.Add(new MsgData { msg = "二", delay = 0, showTime = 500 });
        });
        Run(0.4f);
        Assert.Equal("一", auto.GetComponentInChildren<Text>().text);
        Assert.Equal(1f, auto.GetComponent<CanvasGroup>().alpha);
        Run(1f);
        Assert.Equal("二", auto.GetComponentInChildren<Text>().text);

        // With animations skipped, the opening bubble never writes its text. isSkip is reset
        // before the assert so later tests start unskipped.
        GameAnimationMgr.isSkip = true;
        AutoSpeakDialog opening = LevelScene.Add<AutoSpeakDialog>(Bubble("Opening"), d =>
        {
            d.isBeginAnim = true;
            d.msgList.Add(new MsgData { msg = "开场", delay = 0, showTime = 500 });
        });
        Run(0.5f);
        GameAnimationMgr.isSkip = false;
        Assert.Equal("", opening.GetComponentInChildren<Text>().text);

        // CreateChat places a bubble with the text at the given world position, and it is hidden
        // after 2.2 s.
        ModuleManager.Instance.chatManager.CreateChat("你好", new Vector3(1, 2, 0));
        ChatCtrl chat = UnityEngine.Object.FindObjectOfType<ChatCtrl>();
        Assert.Equal("你好", chat.GetComponentInChildren<Text>().text);
        Assert.Equal(new Vector3(1, 2, 0), chat.transform.position);
        Run(2.2f);
        Assert.False(chat.gameObject.activeSelf);
    }

    [Fact]
    public void EventManagerRunsOneQueuedActionEveryThreeSeconds()
    {
        ReturningPlayer();
        Boot();
        List<string> log = new List<string>();
        EventManager events = ModuleManager.Instance.eventManager;
        // The null entry takes its turn without running anything. a runs by 3.1 s, the null at the
        // next three-second tick and c at the one after, so after 9.1 s the log is a, c.
        events.AddEvent(() => log.Add("a"));
        events.AddEvent(null);
        events.AddEvent(() => log.Add("c"));
        events.AddEvent(() => log.Add("d"));
        Run(3.1f);
        Assert.Equal(new[] { "a" }, log);
        Run(6f);
        Assert.Equal(new[] { "a", "c" }, log);
        // Clearing drops d, which would have run next.
        events.ClearEvent();
        Run(6f);
        Assert.Equal(new[] { "a", "c" }, log);
    }

    [Fact]
    public void TheAndroidBridgeAsksForTheChannelWhoseAnswerReachesAnalytics()
    {
        // The channel is static on the bridge, so finally puts it back to null and later tests see
        // the default channel.
        try
        {
            Boot();
            Unity2AndroidManager bridge = ModuleManager.Instance.unity2AndroidManager;
            // At boot the bridge calls the Java GetChannelId with its own GameObject's name as the
            // address for the answer. Sending that message by hand delivers the answer.
            Assert.Contains(AndroidJavaObject.calls, c => c.methodName == "GetChannelId" && (string)c.args[0] == bridge.gameObject.name);
            bridge.gameObject.SendMessage("GetChannelId", "store-7");
            Tap("AgreeBtn");
            Run(1f);
            Assert.Equal("store-7", Umeng.Analytics.ChannelId);
        }
        finally
        {
            Unity2AndroidManager.ChannelId = null;
        }
    }

    // ---- the rules they rest on ----

    [Theory]
    [InlineData("110105199003071238", false)]
    [InlineData("110105199002301231", false)]
    [InlineData("11010519900307101X", true)]
    [InlineData("990105199003071232", false)]
    [InlineData("110105900307123", true)]
    [InlineData("110105900230123", false)]
    [InlineData("11010519900307123", false)]
    [InlineData("1101051990030712a9", false)]
    public void IdNumberNeedsItsLengthPlaceBirthDateAndCheckDigit(string id, bool valid)
    {
        // The birth date is read in the phone's culture; a 15-digit number's "yy-MM-dd" needs a Chinese one.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Cases: a wrong check digit; 30 February with a correct check character (sum 176, mod 11
        // = 0, character 1); X as check character; place 99 with a correct check (sum 318, mod 11
        // = 10, character 2); a valid 15-digit number; 15 digits with 30 February; 17 characters;
        // a letter inside. Each is retried in lowercase, so a lowercase x passes too.
        CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
        try
        {
            // The window is fetched from the window manager without booting or opening it, so
            // CheckIDCard alone decides.
            RealNameCertificatonWindow window = (RealNameCertificatonWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.RealNameCertificatonWindow);
            Assert.Equal(valid, window.CheckIDCard(id));
            Assert.Equal(valid, window.CheckIDCard(id.ToLowerInvariant()));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ThePlayerIsAnAdultFromTheEighteenthBirthYearOn()
    {
        // Both IDs carry correct check characters. Someone born on the last day of the year
        // eighteen years back is an adult even before that birthday, and someone born on the first
        // day seventeen years back is a minor, so age goes by birth year.
        string adult = IdNumber("440304", DateTime.Now.Year - 18, "12", "31");
        string minor = IdNumber("440304", DateTime.Now.Year - 17, "01", "01");
        using (IdCheckServer service = IdCheckService((adult, "王五"), (minor, "赵六")))
        {
            PlayerPrefs.SetString(PrivacyWindow.ReadPrivacy, "true");
            Boot(3f);
            Tap("CertificationBtn");
            Certify("王五", adult);
            Assert.False(ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>("RealName").isChild);

            // The window is opened again for the second person, and the saved record is replaced,
            // now with isChild true.
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.RealNameCertificatonWindow);
            Certify("赵六", minor);
            Assert.True(ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>("RealName").isChild);
        }
    }

    [Fact]
    public void AMinorMayPlayOnAHolidayOnlyAtTwentyOClock()
    {
        // Today is made a holiday in a copy of the game's data, so only the real clock's hour decides.
        string resources = Path.Combine(dataDir, "Resources");
        // Every resource file is copied under dataDir, keeping its relative path. Days.json is
        // then overwritten with a list holding only today, and GAME_RESOURCES points the game at
        // the copy.
        foreach (string file in Directory.GetFiles(Resources.root, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(resources, Path.GetRelativePath(Resources.root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.WriteAllText(Path.Combine(resources, "Config", "Days.json"), "[\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"]");
        Environment.SetEnvironmentVariable("GAME_RESOURCES", resources);
        ReturningPlayer(child: true);
        Boot(3f);
        // For a certified child the prevention window shows at any hour but 20, and no online time
        // is counted during the 3 s boot.
        Assert.Equal(DateTime.Now.Hour != 20, Shown(WindowType.PuzzlePreventionTipsWindow));
        Assert.Equal(0, StaticConstVariable.realName.longinTime);
    }

    [Fact]
    public void EnergyComesBackOnePerPeriodAwayOrRunningUpToThirty()
    {
        // Being away 1000 s with 20 energy gives 23 at boot: three whole 300 s periods. The 100 s
        // left over is not carried into the countdown, which starts from full.
        PlayerPrefs.SetString("lastPowerTime", DateTime.Now.AddSeconds(-1000).ToString("yyyy-MM-dd HH:mm:ss"));
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(new GameData { power = 20 }, "gameData");
        ReturningPlayer();
        Boot(3f);
        Assert.Equal(23, StaticConstVariable.gameData.power);
        Assert.Equal("23/30", TextOf("powerText"));

        // The countdown started with the home window, at two seconds.
        Run(297.5f);
        // After 3 s of boot and 297.5 s more, 298.5 s of the 300 have passed and the timer reads
        // 00:01. One more second crosses the end and adds one energy.
        Assert.Equal(23, StaticConstVariable.gameData.power);
        Assert.Equal("00:01", TextOf("TimeText"));
        Run(1f);
        Assert.Equal(24, StaticConstVariable.gameData.power);
        Assert.Equal("24/30", TextOf("powerText"));
        // A fresh countdown starts at the refill; 125 s later 175 s remain, shown as 02:55.
        Run(125f);
        Assert.Equal("02:55", TextOf("TimeText"));

        // Three hours away covers 36 periods, so energy stops at 30. lastPowerTime is rewritten to
        // now, compared to the minute.
        Restart();
        PlayerPrefs.SetString("lastPowerTime", DateTime.Now.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"));
        Boot(3f);
        Assert.Equal(30, StaticConstVariable.gameData.power);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), PlayerPrefs.GetString("lastPowerTime").Substring(0, 16));
    }

    // ---- helpers ----

    /// <summary>A player who agreed to the privacy terms and is certified (an adult unless child).</summary>
    static void ReturningPlayer(bool child = false, int longinTime = 0)
    {
        // Only the privacy flag and the RealName file are written; other saved data stays as it
        // is.
        PlayerPrefs.SetString(PrivacyWindow.ReadPrivacy, "true");
        RealName realName = new RealName { isRealNameCertification = true, realName = "张三", idCard = "110105199003071239", isChild = child, longinTime = longinTime };
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(realName, "RealName");
    }

    /// <summary>Fills in the real-name window and waits for the service to certify.</summary>
    static void Certify(string name, string id)
    {
        // Each field is typed, then 0.6 s of frames pass before Enter. RunUntil stops once the
        // live record holds this ID, and the assert fails if ten seconds pass first.
        Type("NameInput", name);
        Type("IDInput", id);
        Run(0.6f);
        Tap("EnterBtn");
        RunUntil(() => StaticConstVariable.realName.idCard == id);
        Assert.Equal(id, StaticConstVariable.realName.idCard);
    }

    /// <summary>From wherever the player is: home's story picker, spring levels, level 1.</summary>
    static void StartSpringLevel1()
    {
        // The home window may already be showing; otherwise the player goes home first so the
        // three taps find their buttons. The final 0.5 s lets the level load.
        if (!Shown(WindowType.HomeWindow))
        {
            ModuleManager.Instance.sceneMgr.GoToHome();
            Run(0.5f);
        }
        Tap("BreakThroughPlotBtn");
        Tap("SpringBtn");
        Tap("Level1");
        Run(0.5f);
    }

    /// <summary>What the loaded level's scene holds for the services: its LevelMgr.</summary>
    static LevelMgr OpenLevelScene()
    {
        LevelMgr levelMgr = LevelScene.Level(SceneManager.GetActiveScene().name);
        Run(0.5f);
        return levelMgr;
    }

    /// <summary>A bubble as the level scenes hold one: hidden, with its text at child 0 of child 0.</summary>
    static GameObject Bubble(string name)
    {
        // The bubble starts at alpha 0 so tests can tell when a dialogue shows it. The text sits
        // under a Frame child, where GetComponentInChildren finds it.
        GameObject bubble = new GameObject(name, typeof(RectTransform), typeof(CanvasGroup));
        bubble.GetComponent<CanvasGroup>().alpha = 0;
        GameObject frame = new GameObject("Frame", typeof(RectTransform));
        frame.transform.SetParent(bubble.transform, false);
        new GameObject("Text", typeof(RectTransform), typeof(Text)).transform.SetParent(frame.transform, false);
        return bubble;
    }

    /// <summary>The ID-check stand-in, with the window's address pointed at it for this test.</summary>
    IdCheckServer IdCheckService(params (string, string)[] people)
    {
        // The server is built with the people it knows, and its Url goes into ID_CHECK_URL before
        // Boot. Callers dispose it, and disposing it first gives an address that does not answer.
        IdCheckServer service = new IdCheckServer(people);
        Environment.SetEnvironmentVariable("ID_CHECK_URL", service.Url);
        return service;
    }

    /// <summary>An 18-digit ID number with its GB 11643 check character.</summary>
    static string IdNumber(string place, int year, string month, string day)
    {
        // The body is the 6-digit place, 4-digit year, 2-digit month and day, then 123: 17 digits.
        // Each digit times its weight is summed, and the sum mod 11 indexes the check characters.
        // For 11010519900307123 the sum is 190, 190 mod 11 = 3, giving 9.
        string body = place + year + month + day + "123";
        int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
        return body + "10X98765432"[body.Select((c, i) => (c - '0') * weights[i]).Sum() % 11];
    }

    static void Type(string field, string text)
    {
        // Start.Do returns null when the typing command succeeds; any other result fails the test.
        Assert.Null(Start.Do("type", field + " " + text));
    }

    /// <summary>The toasts on screen.</summary>
    static List<string> Tips()
    {
        // Every Text named ContentText in the scene is counted, so tips from earlier steps may
        // still be listed. Contains only checks that one of them holds the wanted text.
        return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == "ContentText").Select(t => t.text).ToList();
    }

    /// <summary>Runs frames while real time passes, for an answer from the network.</summary>
    static void RunUntil(Func<bool> done)
    {
        // The wait is in real time, up to 10 s, stepping one Frame and sleeping 5 ms per turn so a
        // network reply can arrive. It returns without failing on timeout, and callers assert
        // afterwards.
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            Engine.Step(Frame);
            Thread.Sleep(5);
        }
    }
}
