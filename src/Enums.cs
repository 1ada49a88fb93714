/// <summary>
/// One member per window; each name is also the window's class name.
/// </summary>
public enum WindowType
{
    BreakThroughPlotWindow,
    CheckInfoWindow,
    DefeatWindow,
    EquitmentWindow,
    GameTipsWindow,
    GameWindow,
    HomeWindow,
    LeftRightWindow,
    LoadingWindow,
    LongTimeTipsWindow,
    OldsTipsWindow,
    PauseWindow,
    PrivacyWindow,
    PurcahsePowerWindow,
    PurchaseSomethingWindow,
    PuzzlePreventionTipsWindow,
    RealNameCertificatoinIndexWindow,
    RealNameCertificatonWindow,
    SelectLevelBrainMasterWindow,
    SelectLevelNormalWindow,
    SelectLevelWindow,
    SettingsWindow,
    SplashWindow,
    ThemeIndexWindow,
    ThemeSelectLevelWindow,
    TipsWindow,
    VictoryWindow
}

/// <summary>
/// The window's layer: Tips windows are dialogs drawn above the others.
/// </summary>
public enum ScenesType
{
    None,
    Tips
}

/// <summary>
/// How a window comes in or goes out.
/// </summary>
public enum AnimationDirection
{
    None,
    LeftToRight,
    RightToLeft,
    ScaleToSmall
}

/// <summary>
/// The game modes.
/// </summary>
public enum GameType
{
    Spring,
    Normal,
    SafeBox,
    DrawLine,
    HuaRoad,
    FishPuzzle,
    BrainMaster,
    GridColor,
    PourWater
}

/// <summary>
/// Playing is 0, so a result field left at its default reports nothing. None and NONE are the same
/// value.
/// </summary>
public enum GameResult
{
    Playing = 0,
    None,
    NONE = None,
    Victory0,
    Victory1,
    Victory2,
    GameDefeat0,
    GameDefeat1,
    GmaeDefeat2,
    GameDefeat3,
    GameDefeat4,
    GameDefeat5,
    GameDefeat6,
    GameDefeat7,
    GameDefeat8
}

/// <summary>
/// Wait is the idle state GameStart, the state in which input is taken.
/// </summary>
public enum GameState
{
    GameStart,
    Wait = GameStart,
    GamePlayingAnim,
    GameOver
}

/// <summary>
/// Keys of GameDataEvent.
/// </summary>
public enum EventId
{
    gameData,
    ChangeTheme,
    PlayAnimation
}

/// <summary>
/// State of a level button.
/// </summary>
public enum LevelType
{
    Lock,
    Unlock,
    WatchTv,
    Select,
    Finished,
    Line
}

/// <summary>
/// How a scene item reacts: dragged from the bag UI, dragged in the scene, or tapped.
/// </summary>
public enum EquiptType
{
    Click,
    Drag,
    UIDrag
}

/// <summary>
/// Where an animation event goes in its clip: at the start or at the end.
/// </summary>
public enum EvnetPlace
{
    Start,
    End
}

public enum CoinOrDiamond
{
    Coin,
    Diamond,
    Star
}

/// <summary>
/// The name is also the dialog prefab's name.
/// </summary>
public enum SayType
{
    LeftDialog
}

public enum ThemeType
{
    Light,
    Middle,
    Dark
}

/// <summary>
/// Each name is an id in ThemeManager.ids.
/// </summary>
public enum ThemeColorId
{
    Background,
    Text
}

public enum TwoDProgressDirection
{
    X,
    Y
}

public enum Dir
{
    horizontal,
    vertical
}

namespace Level7
{
    /// <summary>
    /// The three scrolls of a couplet; a piece must be dropped on a target of the same type.
    /// </summary>
    public enum CoupletType
    {
        Left,
        Right,
        Middle
    }
}
