/*
 * Builds spring levels object by object inside the tests, wires them the way their scenes would,
 * and plays them with simulated mouse, UI and bag-slot input until a result can be asserted. Small
 * helpers build reactions (Use), items (Node), end-of-clip handlers (Then), speech bubbles
 * (Dialog) and the two-picture couplet scene (Couplets, played by Hang). A test usually starts
 * with Open, builds through a local Build, plays, and ends in Won or Lost, which read the shared
 * Result, the shown window and the InfoText message. Tests that try several endings call Restart
 * between attempts and rebuild, so each attempt gets a fresh scene and freshly captured
 * references.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>
/// Spring levels 1 to 15 (first half), each built as its scene would hold it and played to its results.
/// </summary>
public class SpringLevelTests1 : GameTest
{
    /// <summary>The services, and level n picked from the saved progress that reached it.</summary>
    static void Open(int n)
    {
        // Services runs first and the unlock level is set afterwards, so progress sits exactly at
        // the opened level. Won relies on this when it expects the unlock level to rise by one:
        // Open(5) followed by a win leaves it at 6.
        Services(GameType.Spring, n);
        StaticConstVariable.gameData.springUnlockLevel = n;
    }

    static string Message()
    {
        // Won and Lost compare this text against "victory 0" or "defeat " plus an index, so it
        // only means something once a result window is shown.
        return Find("InfoText").GetComponent<Text>().text;
    }

    /// <summary>Drags an item's bag slot onto a world point and lets a frame run.</summary>
    static void DropSlot(EquiptNode item, Vector3 world)
    {
        // Only the first UI slot is dragged, so the item must already have one, as nodes made with
        // inBag true do. The drag starts at screen point (100, 100) and ends at the world point's
        // screen projection. The single frame lets the drop be handled before the caller goes on.
        EventSystem.Drag(item.uiEquiptNodes[0].gameObject, new Vector2(100, 100), ScreenOf(world));
        Engine.Step(Frame);
    }

    static CallbackData Use(string target, GameResult result, params string[] clips)
    {
        // The event objects are created fresh on each call, so two reactions never share
        // listeners, and Then and the tests can call AddListener on them directly. The clip names
        // go into a new list. Passing no clips gives an empty list, as the broom and the first
        // wood reaction do.
        return new CallbackData
        {
            targetName = target,
            gameResult = result,
            animationClipName = new List<string>(clips),
            playAnimationEndEvent = new PlayAnimationEndEvent2(),
            playAnimationStartEvent = new PlayAnimationEndEvent2(),
            finishEvent = new FinishEvent2(),
            triggerEvent = new FinishEvent2(),
            onclikEvent = new OnclikEvent2()
        };
    }

    /// <summary>A scene item with its reactions; the first is also its tap reaction.</summary>
    static EquiptNode Node(string name, float x, float y, EquiptType type, bool inBag, params CallbackData[] uses)
    {
        // The node is configured inside Add, so its type, bag flag and reactions are in place when
        // the tests go on to bind handlers to them.
        return Add<EquiptNode>(Sprite(name, x, y), n =>
        {
            n.equiptType = type;
            n.inBagOnStart = inBag;
            n.callbackDataList.AddRange(uses);
            // With no reactions, currCallbackData keeps the component's own value. Every call in
            // this class passes at least one reaction.
            if (uses.Length > 0)
            {
                n.currCallbackData = uses[0];
            }
        });
    }

    /// <summary>Binds a handler to the end of every clip of an item's reactions, as the inspector would.</summary>
    static EquiptNode Then(EquiptNode node, UnityAction<string, RaycastHit2D, EquiptNode> end)
    {
        // Binding to every reaction matters for items with several targets, such as the Level3
        // money or the Level6 ingredients, because whichever reaction fires must still reach the
        // handler. The node is returned so calls can be chained, as with the Level13 sweets.
        foreach (CallbackData use in node.callbackDataList)
        {
            use.playAnimationEndEvent.AddListener(end);
        }
        return node;
    }

    /// <summary>A speech bubble: a canvas group over a box holding its text.</summary>
    static SpeakDialog Dialog(params string[] lines)
    {
        // The dialog, box and text nesting exists before SpeakDialog is added. Level13 later reads
        // the child named "text" and the canvas group's alpha.
        GameObject dialog = new GameObject("dialog", typeof(RectTransform), typeof(CanvasGroup));
        GameObject box = new GameObject("box", typeof(RectTransform));
        box.transform.SetParent(dialog.transform);
        new GameObject("text", typeof(RectTransform), typeof(Text)).transform.SetParent(box.transform);
        // One MsgData is made per line, in order. For example, Dialog("spoon", "cylinder") gives
        // two messages, and Level6 expects its "spoon" and "wood" lines to appear.
        return Add<SpeakDialog>(dialog, d => d.msgList = lines.Select(l => new MsgData { msg = l }).ToList());
    }

    /// <summary>
    /// Indexed by the couplet type cast from 0, 1 and 2. Couplets places each slot here, and Hang
    /// looks up each couplet's target by the same number.
    /// </summary>
    static readonly Vector3[] SlotAt = { new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(0, 3, 0) };

    /// <summary>Level7's scene (Level9's too): two pictures, each with its left, right and middle slots and
    /// couplets; the second picture's middle couplet swings.</summary>
    static List<GameObject> Couplets(int level, int total = 6, bool hidden = false)
    {
        Level("Level" + level);
        Animations();
        // The right and wrong markers start inactive; the tests read their activeSelf to see how a
        // hang was judged.
        GameObject right = new GameObject("right");
        GameObject wrong = new GameObject("wrong");
        right.SetActive(false);
        wrong.SetActive(false);
        var pictures = new List<GameObject>();
        for (int p = 1; p <= 2; p++)
        {
            // The pictures are named couplet_an_01 and couplet_an_02. Level9 expects the first of
            // these, pictures[0], to be the one shown.
            Transform picture = new GameObject("couplet_an_0" + p).transform;
            var pair = new List<GameObject>();
            for (int t = 0; t < 3; t++)
            {
                Level7.CoupletType type = (Level7.CoupletType)t;
                Sprite("slot", SlotAt[t].x, SlotAt[t].y, 0.8f, picture).AddComponent<CoupletShow>().coupletType = type;
                // Each couplet starts at x = 1.5 - 1.5 * t, so types 0, 1 and 2 start at x 1.5, 0
                // and -1.5 on y = -3, away from their slots. Each one therefore needs a real drag.
                pair.Add(Add<Couplet>(Sprite("couplet", 1.5f - 1.5f * t, -3, 0.8f, picture), c =>
                {
                    c.equiptType = EquiptType.Drag;
                    c.targetTags.Add("slot");
                    c.gameResult = GameResult.NONE;
                    c.coupletType = type;
                    // Only the second picture's third couplet (p = 2, t = 2) swings, which is why
                    // Hang has a separate press-and-wait path for it.
                    c.isRotate = p == 2 && t == 2;
                }).gameObject);
            }
            // Each picture's CoupletRamdom gets only its own three couplets, in type order.
            Add<CoupletRamdom>(picture.gameObject, r => r.goes = pair);
            // With hidden set, both pictures start inactive, so which one is shown is left to the
            // scene's components.
            picture.gameObject.SetActive(!hidden);
            pictures.Add(picture.gameObject);
        }
        Add<Level7.Mgr>(new GameObject("Mgr"), m =>
        {
            // total defaults to 6, two pictures of three couplets each; the second Level9 test
            // passes 3.
            m.total = total;
            m.gos = new List<GameObject>(pictures);
            m.right = right;
            m.wrong = wrong;
        });
        // The short run lets the components start before the tests look for the active picture.
        Run(0.2f);
        return pictures;
    }

    /// <summary>Hangs the shown picture's couplets on their slots (left and right swapped if asked); the swinging
    /// one is held over its slot until it hangs straight.</summary>
    static void Hang(List<GameObject> pictures, bool swap = false)
    {
        // Only the first active picture is hung. Between calls, the tests run time so that the
        // next picture can become active.
        GameObject picture = pictures.Find(p => p.activeSelf);
        foreach (Couplet c in picture.GetComponentsInChildren<Couplet>())
        {
            int t = (int)c.coupletType;
            // With swap, types 0 and 1 trade targets (0 goes to slot 1, 1 goes to slot 0) while
            // type 2 keeps its own slot. This gives exactly one wrongly placed pair.
            Vector3 to = SlotAt[swap && t < 2 ? 1 - t : t];
            if (!c.isRotate)
            {
                Drag(c.gameObject, to);
                Run(0.3f);
                continue;
            }
            // The swinging couplet is pressed where it stands, moved over its slot, and held half
            // a second before its angle is polled.
            Input.SetMousePosition(ScreenOf(c.transform.position));
            Input.PressMouse();
            Engine.Step(Frame);
            Input.SetMousePosition(ScreenOf(to));
            Run(0.5f);
            // Frames are stepped one at a time until CheckAngle's result, taken absolutely, is no
            // more than 1. The release then happens at that near-straight moment.
            do
            {
                Engine.Step(Frame);
            }
            while (Mathf.Abs(Helper.TransformHelper.CheckAngle(c.transform, c.transform.localEulerAngles.z)) > 1);
            Input.ReleaseMouse();
            Run(0.3f);
        }
    }

    static void Won(int level)
    {
        // The result must already be Victory0 when Won is called. The window and message are
        // checked only after 1.2 seconds, and the unlock level and finished-level record are
        // checked last.
        Assert.Equal(GameResult.Victory0, Result);
        Run(1.2f);
        Assert.True(Shown(WindowType.VictoryWindow));
        Assert.Equal("victory 0", Message());
        Assert.Equal(level + 1, StaticConstVariable.gameData.springUnlockLevel);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level" + level));
    }

    static void Lost(GameResult result, int index)
    {
        // Unlike Won, Lost checks the window at once, so callers must run enough time beforehand
        // for the defeat window to appear.
        Assert.Equal(result, Result);
        Assert.True(Shown(WindowType.DefeatWindow));
        Assert.Equal("defeat " + index, Message());
    }

    [Fact]
    public void Level5SteersRoundTheCarsToTheRoadsEnd()
    {
        // Build is a local function so that the attempt after Restart gets the same layout and a
        // new player reference.
        Level5.Me Build()
        {
            Open(5);
            Level("Level5");
            GameObject me = Sprite("me", 0, -3);
            // Gravity is off so the player only moves when steered.
            me.AddComponent<Rigidbody2D>().gravityScale = 0;
            Level5.Me player = me.AddComponent<Level5.Me>();
            Add<Level5.Mgr>(new GameObject("Mgr"), m => m.me = player);
            GameObject road = new GameObject("road");
            road.AddComponent<Level5.RoadCtrl>();
            // The car sits on the road at y -8 as a trigger collider. With no input, the first
            // attempt expects defeat 0 after 2 seconds.
            Sprite("car", 0, -8, 1, road.transform).GetComponent<Collider2D>().isTrigger = true;
            return player;
        }

        Build();
        Run(2);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        Level5.Me me = Build();
        Vector3 at = ScreenOf(me.transform.position);
        Input.SetMousePosition(at);
        Input.PressMouse();
        // The mouse moves 3 pixels right per frame for ten frames, ending 30 pixels right of where
        // the press started.
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMousePosition(at + new Vector3(i * 3, 0, 0));
            Engine.Step(Frame);
        }
        Input.ReleaseMouse();
        Run(3);
        // Three seconds after the release the level must still be playing. The win only comes 1.2
        // seconds later, with the player at y -5.27 to two decimals.
        Assert.Equal(GameResult.Playing, Result);
        Run(1.2f);
        Assert.Equal(-5.27f, me.transform.position.y, 2);
        Won(5);
    }

    [Fact]
    public void Level11CutsFortyPaperCutsThroughTheSnowAndTheTiger()
    {
        Open(11);
        Level("Level11");
        GameObject fu = new GameObject("fu");
        GameObject snow = new GameObject("snow");
        GameObject tiger = new GameObject("tigger");
        new GameObject("Game_Fu", typeof(SpriteRenderer)).transform.SetParent(fu.transform);
        new GameObject("Game_Snow", typeof(SpriteRenderer)).transform.SetParent(snow.transform);
        snow.SetActive(false);
        tiger.SetActive(false);
        Add<Level11.Mgr>(new GameObject("Mgr"), m =>
        {
            m.fu = fu;
            m.snow = snow;
            m.tigger = tiger;
            m.effectPre = new GameObject("effect");
        });
        GameObject knife = new GameObject("Knife");
        GameObject[] cuts = new GameObject[40];
        for (int i = 0; i < 40; i++)
        {
            // The forty cuts lie on a 5 by 8 grid with x = i % 5 - 2 and y = i / 5 - 4; for
            // example, cut 13 sits at (1, -2). All of them share one Knife object.
            cuts[i] = Sprite("cut" + i, i % 5 - 2, i / 5 - 4, 0.8f);
            cuts[i].AddComponent<Level11.ClickItemCtrl>().Knife = knife;
        }

        for (int i = 0; i < 40; i++)
        {
            Tap(cuts[i]);
            // After the 14th and 28th taps (indexes 13 and 27), the test waits 4.2 seconds before
            // tapping on.
            if (i == 13 || i == 27)
            {
                Run(4.2f);
            }
        }
        // After all forty taps, fu and snow must be inactive and the tiger shown. The result must
        // still read Playing 2.5 seconds later and become a win within another 0.6.
        Assert.False(fu.activeSelf || snow.activeSelf);
        Assert.True(tiger.activeSelf);
        Run(2.5f);
        Assert.Equal(GameResult.Playing, Result);
        Run(0.6f);
        Won(11);
    }

    [Fact]
    public void Level14WalksEveryHouseInOneStroke()
    {
        Open(14);
        Level("Level14");
        GameObject mgr = new GameObject("Mgr", typeof(LineRenderer));
        Level14.HouseItem[] houses = new Level14.HouseItem[25];
        for (int i = 0; i < 25; i++)
        {
            // The houses form a 5 by 5 grid with x = i % 5 - 2 and y = 2 - i / 5. House 0 is the
            // top-left corner at (-2, 2) and house 24 the bottom-right at (2, -2).
            GameObject house = Sprite("house" + i, i % 5 - 2, 2 - i / 5, 0.9f);
            new GameObject("game_ui_border").transform.SetParent(house.transform);
            // Each house's border child starts hidden.
            house.transform.GetChild(0).gameObject.SetActive(false);
            houses[i] = house.AddComponent<Level14.HouseItem>();
        }
        // House 0 is marked walked and set as the first house, so the stroke starts on it.
        houses[0].isWalk = true;
        Add<Level14.Mgr>(mgr, m =>
        {
            m.houses = new List<Level14.HouseItem>(houses);
            m.firstHouse = houses[0];
        });

        Input.SetMousePosition(ScreenOf(houses[0].transform.position));
        Input.PressMouse();
        Engine.Step(Frame);
        // Houses 6 at (-1, 1) and 12 at (0, 0) lie diagonally from house 0, while house 1 at (-1,
        // 2) is beside it. The points are nudged by (0.2, 0.1) so they do not hit the exact
        // centres.
        foreach (int i in new[] { 6, 12, 1 })
        {
            Input.SetMousePosition(ScreenOf(houses[i].transform.position + new Vector3(0.2f, 0.1f, 0)));
            Engine.Step(Frame);
        }
        // The diagonal houses are expected to be refused and only house 1 added, which gives two
        // line points.
        Assert.False(houses[6].isWalk || houses[12].isWalk);
        Assert.True(houses[1].isWalk);
        Assert.Equal(2, mgr.GetComponent<LineRenderer>().positionCount);
        for (int row = 0; row < 5; row++)
        {
            // The path runs as a snake: even rows go left to right and odd rows right to left. Row
            // 0 starts at k = 2 because houses 0 and 1 are already walked.
            for (int k = row == 0 ? 2 : 0; k < 5; k++)
            {
                // For row 1 with k = 0, i = 5 + (4 - 0) = 9, so the path runs 2, 3, 4, then 9 down
                // to 5, then 10 to 14, and so on to 24.
                int i = row * 5 + (row % 2 == 0 ? k : 4 - k);
                Input.SetMousePosition(ScreenOf(houses[i].transform.position));
                Engine.Step(Frame);
            }
        }
        Input.ReleaseMouse();
        Engine.Step(Frame);
        // Every house is on the line exactly once, so the line holds 25 points after the release.
        Assert.Equal(25, mgr.GetComponent<LineRenderer>().positionCount);
        Won(14);
    }

    [Fact]
    public void Level15KeepsTheBalanceForThirtySeconds()
    {
        Transform Build()
        {
            Open(15);
            Level("Level15", 1, 2);
            GameObject middle = new GameObject("middle");
            GameObject bar = new GameObject("bar", typeof(SpriteRenderer));
            // The scene's push to the right is less than the button's push to the left.
            Level15.MiddleCtrl ctrl = Add<Level15.MiddleCtrl>(middle, c =>
            {
                c.animations = new GameObject("animations").transform;
                c.speed = 1;
            });
            // The progress bar's text is the "time" object whose "0s" the last attempt checks.
            TwoDProgress progress = Add<TwoDProgress>(bar, p =>
            {
                p.spriteRendererFront = bar.GetComponent<SpriteRenderer>();
                p.text = new GameObject("time", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            });
            Add<Level15.Mgr>(new GameObject("Mgr"), m =>
            {
                m.MiddleCtrl = ctrl;
                m.TwoDProgress = progress;
            });
            Sprite("button", 0, -4).AddComponent<Level15.UIButton>();
            return middle.transform;
        }

        Build();
        // With no input, the first attempt expects defeat 1 within eight seconds.
        Run(8);
        Lost(GameResult.GameDefeat1, 1);

        Restart();
        Transform marker = Build();
        // The mouse sits on the button at (0, -4). Holding the button for twenty seconds is
        // expected to end in defeat 0.
        Input.SetMousePosition(ScreenOf(new Vector3(0, -4, 0)));
        Input.PressMouse();
        Run(20);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        marker = Build();
        Input.SetMousePosition(ScreenOf(new Vector3(0, -4, 0)));
        // The loop steps 30 * 31 = 930 frames, pressing while the marker is right of x = 0 and
        // releasing otherwise, so the button only pushes while the marker is on the right.
        // Afterwards the timer must read "0s" and the level must be won.
        for (int i = 0; i < 30 * 31; i++)
        {
            if (marker.position.x > 0)
            {
                Input.PressMouse();
            }
            else
            {
                Input.ReleaseMouse();
            }
            Engine.Step(Frame);
        }
        Assert.Equal("0s", Find("time").GetComponent<Text>().text);
        Won(15);
    }

    [Fact]
    public void Level12FillsTheGridWithAnimalPieces()
    {
        Open(12);
        Level("Level12");
        var grids = new List<Level12.GridItemCtrl>();
        for (int i = 0; i < 4; i++)
        {
            // The cells sit at (-0.5, 0.5), (0.5, 0.5), (-0.5, -0.5) and (0.5, -0.5). For example,
            // i = 3 gives x = 1 - 0.5 and y = 0.5 - 1.
            GameObject cell = Sprite("GridItem" + i, i % 2 - 0.5f, 0.5f - i / 2, 0.8f);
            cell.GetComponent<Collider2D>().isTrigger = true;
            grids.Add(cell.AddComponent<Level12.GridItemCtrl>());
        }
        Add<Level12.Mgr>(new GameObject("Mgr"), m => m.grids = grids);
        Transform tray = new GameObject("tray").transform;
        GameObject[] pieces = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            pieces[i] = Sprite("animal" + i, i * 2 - 1.5f, -4.5f, 1, tray);
            // The pieces are put on layer 9, and the mask 1 << 9 = 512 selects that layer only.
            pieces[i].layer = 9;
            // Each collider is 1.6 by 0.6 and shifted 0.5 to the right, so a piece spans two cells
            // side by side while its position marks the left cell, as the asserts below expect.
            pieces[i].GetComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.6f);
            pieces[i].GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
            pieces[i].AddComponent<Rigidbody2D>().gravityScale = 0;
            Add<Level12.AnimalItemCtrl>(pieces[i], a =>
            {
                a.layerMask = 1 << 9;
                // Positions are limited to -0.5..0.5 on both axes, the range of the cell centres.
                a.minMaxX = new Vector2(-0.5f, 0.5f);
                a.minMaxY = new Vector2(-0.5f, 0.5f);
            });
        }

        Drag(pieces[0], new Vector3(-0.4f, 0.6f, 0));
        Drag(pieces[1], new Vector3(0.6f, 0.4f, 0));
        Run(0.4f);
        // The first piece snaps to the top row's left cell. The second piece, dropped across that
        // same top row, is expected back at its tray start (0.5, -4.5).
        Assert.Equal(new Vector3(-0.5f, 0.5f, 0), pieces[0].transform.position);
        Assert.Equal(new Vector3(0.5f, -4.5f, 0), pieces[1].transform.position);
        Assert.Equal(GameResult.Playing, Result);
        Drag(pieces[1], new Vector3(-0.6f, -0.4f, 0));
        Run(0.2f);
        // Dropped near (-0.6, -0.4), the second piece snaps to (-0.5, -0.5) and fills the bottom
        // row, which wins the level.
        Assert.Equal(new Vector3(-0.5f, -0.5f, 0), pieces[1].transform.position);
        Won(12);
    }

    [Fact]
    public void Level1LeavesTheBlanketForTheDoor()
    {
        Open(1);
        Level("Level1");
        Animations("get_up");
        // The two sprites come from Resources, and the asserts below compare them by reference.
        Sprite open = Resources.Load<Sprite>("xiankai");
        Sprite shut = Resources.Load<Sprite>("gaishang");
        SpriteRenderer blanket = new GameObject("beizi").AddComponent<SpriteRenderer>();
        blanket.sprite = shut;
        Sprite("door", 0, 3);
        // surprises counts how often the end listener ran; the test expects exactly one run.
        int surprises = 0;
        Level1.Me me = Add<Level1.Me>(Sprite("me", 0, -2), m =>
        {
            m.equiptType = EquiptType.Drag;
            m.targetTags.Add("door");
            m.animationClipName = new List<string> { "get_up" };
            m.gameResult = GameResult.Victory0;
            m.beizi = blanket.gameObject;
            m.xiankai = open;
            m.gaishang = shut;
        });
        Level1.PlaySuripriseAudio audio = new GameObject("surprise").AddComponent<Level1.PlaySuripriseAudio>();
        me.playAnimationEndEvent.AddListener((clip, hit, item) =>
        {
            audio.PlayAudio();
            surprises++;
        });
        Run(0.1f);

        Input.SetMousePosition(ScreenOf(me.transform.position));
        Input.PressMouse();
        Engine.Step(Frame);
        // Pressing on the player swaps the blanket to the open sprite.
        Assert.Same(open, blanket.sprite);
        Input.SetMousePosition(ScreenOf(new Vector3(2, 0, 0)));
        Engine.Step(Frame);
        Input.ReleaseMouse();
        Run(0.3f);
        // Dropping the player at (2, 0), away from the door, should restore the shut sprite and
        // return the player to (0, -2).
        Assert.Same(shut, blanket.sprite);
        Assert.Equal(new Vector3(0, -2, 0), me.transform.position);

        // Dropped on the door at (0, 3), the player is hidden, the end listener runs once, and the
        // level is won.
        Drag(me.gameObject, new Vector3(0, 3, 0));
        Run(0.1f);
        Assert.False(me.gameObject.activeSelf);
        Assert.Equal(1, surprises);
        Won(1);
    }

    [Fact]
    public void Level4FeedsTheCatOrAngersIt()
    {
        (GameObject, EquiptNode, GameObject) Build()
        {
            Open(4);
            Level("Level4");
            Animations("cat_eat");
            // The camera starts at x -5.4 with the cat at 5.4. The first attempt moves the camera
            // there with the RightBrn button.
            Camera.main.transform.position = new Vector3(-5.4f, 0, -10);
            Add<Level4.Mgr>(new GameObject("Mgr"));
            GameObject dish = Sprite("dish", -5, -3);
            Level4.CallBackClass callBack = Add<Level4.CallBackClass>(new GameObject("CallBack"), c => c.dish = dish);
            Add<Level4.CatFood>(Sprite("catfood", -7, -3), c => c.dish = dish);
            GameObject cat = Sprite("cat", 5.4f, -2);
            Add<Cat>(cat, c => c.gameResult = GameResult.GameDefeat0);
            EquiptNode food = Node("food", -6, 3, EquiptType.UIDrag, true, Use("cat", GameResult.Victory0, "cat_eat"));
            // Tapping the food's bag slot fires this click event, so HideDish runs.
            food.currCallbackData.onclikEvent.AddListener(callBack.HideDish);
            Run(0.2f);
            return (dish, food, cat);
        }

        (GameObject dish, EquiptNode food, GameObject cat) = Build();
        // Tapping the catfood is expected to hide the dish as well.
        Tap(Find("catfood"));
        Assert.False(dish.activeSelf);
        TapUI("RightBrn");
        Run(1);
        Assert.Equal(5.4f, Camera.main.transform.position.x, 3);
        // Tapping the cat in the first attempt ends in defeat 0.
        Tap(cat);
        Run(1.1f);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        (dish, food, cat) = Build();
        // Food that starts in the bag has its scene object inactive, so only its slot can be used.
        Assert.False(food.gameObject.activeSelf);
        EventSystem.Tap(food.uiEquiptNodes[0].gameObject);
        Engine.Step(Frame);
        Assert.False(dish.activeSelf);
        DropSlot(food, cat.transform.position);
        Run(0.1f);
        Won(4);
    }

    [Fact]
    public void Level2CleansTheRoomUnlessTheCatIsDisturbed()
    {
        // bar and food are reassigned by each Build, so the asserts always see the current
        // attempt's objects.
        TwoDProgress bar = null;
        GameObject food = null;
        Level2.CallBackClass Build()
        {
            Open(2);
            Level("Level2");
            Animations("clean_rubbish0", "clean_rubbish1", "clean_rubbish2", "clean_rubbish3", "catfood", "pack");
            bar = Add<TwoDProgress>(new GameObject("bar", typeof(SpriteRenderer)), p => p.spriteRendererFront = p.GetComponent<SpriteRenderer>());
            Add<Level2.Mgr>(new GameObject("Mgr"), m => m.TwoDProgress = bar);
            food = new GameObject("food");
            food.SetActive(false);
            Cat cat = Add<Cat>(Sprite("cat", 2, 2), c => c.gameResult = GameResult.GameDefeat0);
            // The bag's single reaction targets the dustbin with six pack clips, and the bag
            // starts unusable through isCanUse.
            EquiptNode bag = Node("bag", 0, 4, EquiptType.UIDrag, true, Use("dustbin", GameResult.None, "pack", "pack", "pack", "pack", "pack", "pack"));
            bag.isCanUse = false;
            Sprite("dustbin", -2, 2);
            Level2.CallBackClass callBack = Add<Level2.CallBackClass>(new GameObject("CallBack"), c =>
            {
                c.bag = bag;
                c.cat = cat;
                c.catfood = food;
            });
            Then(bag, callBack.UpdateProgress2);
            for (int i = 0; i < 4; i++)
            {
                Then(Node("rubbish" + i, i - 1.5f, -2, EquiptType.Click, false, Use("", GameResult.None, "clean_rubbish" + i)), callBack.UpdateProgress2);
            }
            Then(Node("cupboard", 2.6f, -2, EquiptType.Click, false, Use("", GameResult.None, "catfood")), callBack.UpdateProgress2);
            // The broom has no clip; its trigger event calls CatBark. Dragging the broom onto the
            // cat at (2, 2) is the first attempt's loss.
            Node("broom", -2.6f, -2, EquiptType.Drag, false, Use("cat", GameResult.None)).currCallbackData.triggerEvent.AddListener(callBack.CatBark);
            Run(0.2f);
            return callBack;
        }

        Build();
        Tap(Find("cupboard"));
        Run(0.1f);
        Assert.True(food.activeSelf);
        // Opening the cupboard shows the food but leaves progress at 0.
        Assert.Equal(0, bar.currentPercent);
        Drag(Find("broom"), new Vector3(2, 2, 0));
        Run(1.1f);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        Level2.CallBackClass room = Build();
        DropSlot(room.bag, new Vector3(-2, 2, 0));
        Run(0.3f);
        // Dropping the bag on the dustbin before any rubbish is cleared leaves progress at 0.
        Assert.Equal(0, bar.currentPercent);
        for (int i = 0; i < 4; i++)
        {
            Tap(Find("rubbish" + i));
        }
        Run(0.2f);
        // Four rubbish taps bring progress from 0 to 0.4, compared to four decimals.
        Assert.Equal(0.4f, bar.currentPercent, 4);
        // The second bag drop on the dustbin ends the level in a win.
        DropSlot(room.bag, new Vector3(-2, 2, 0));
        Run(0.3f);
        Won(2);
    }

    [Fact]
    public void Level13LightsTheFirecrackersWithTheSweetOnceTheStoneIsMoved()
    {
        EquiptNode crackers = null, lighter = null;
        Level13.CallBackClass Build()
        {
            Open(13);
            Level("Level13", 1, 3);
            Animations("move_stone", "put_stick", "put_firecrackers", "ignite");
            Add<Level13.Mgr>(new GameObject("Mgr"), m => m.xlist = new List<float> { 0, 10 });
            Sprite("roadside", 2, 3);
            Sprite("ground", -1, -3);
            // The stick trigger and the two firecracker triggers, with and without the stone,
            // start inactive. The callback receives them by their positions in this array.
            GameObject[] triggers = { Sprite("stickTrigger", 1, -3), Sprite("crackers_stone", 1, -1), Sprite("crackers", 1, -1) };
            foreach (GameObject trigger in triggers)
            {
                trigger.SetActive(false);
            }
            // Lights builds new reactions on each call, so the lighter and each sweet get their
            // own event objects. Shared objects would let Then bind the lighter's handler and the
            // sweets' handler to the same events.
            CallbackData[] Lights() => new[] { Use("crackers_stone", GameResult.None, "ignite"), Use("crackers", GameResult.None, "ignite") };
            EquiptNode stone = Node("stone", -2, 0, EquiptType.Drag, false, Use("roadside", GameResult.None, "move_stone"));
            EquiptNode stick = Node("stick", -2, 4, EquiptType.UIDrag, true, Use("ground", GameResult.None, "put_stick"));
            crackers = Node("firecrackers", -1, 4, EquiptType.UIDrag, true, Use("stickTrigger", GameResult.None, "put_firecrackers"));
            lighter = Node("lighter", 0, 4, EquiptType.UIDrag, true, Lights());
            EquiptNode[] sweets = { Node("sweetR", 2, -4, EquiptType.UIDrag, false, Lights()), Node("sweetL", -2, -4, EquiptType.UIDrag, false, Lights()) };
            Level13.CallBackClass callBack = Add<Level13.CallBackClass>(new GameObject("CallBack"), c =>
            {
                c.stone = stone.gameObject;
                c.speakDialog = Dialog("The stone moved");
                c.stickTrigger = triggers[0];
                c.firecrackerTriggerHaveStone = triggers[1];
                c.firecrackerTriggerNotHaveStone = triggers[2];
                c.stick = stick;
                c.sweetR = sweets[0];
                c.sweetL = sweets[1];
            });
            Then(stone, callBack.moveStone);
            Then(stick, callBack.putStick);
            Then(crackers, callBack.putFirecrackers);
            Then(lighter, callBack.ignitionBylighter);
            foreach (EquiptNode sweet in sweets)
            {
                // Each sweet ends in ignitionBySweet, and its click event calls getSweet.
                Then(sweet, callBack.ignitionBySweet).currCallbackData.onclikEvent.AddListener(callBack.getSweet);
            }
            Run(0.2f);
            return callBack;
        }
        void Light(Level13.CallBackClass scene, EquiptNode tool)
        {
            // Light lays the stick on the ground at (-1, -3) and the firecrackers on the stick
            // trigger at (1, -3). It then drops the tool at (1, -1), where both firecracker
            // triggers sit.
            DropSlot(scene.stick, new Vector3(-1, -3, 0));
            Run(0.3f);
            DropSlot(crackers, new Vector3(1, -3, 0));
            Run(0.3f);
            DropSlot(tool, new Vector3(1, -1, 0));
            Run(0.3f);
        }

        Level13.CallBackClass scene = Build();
        Tap(scene.sweetR.gameObject);
        Tap(scene.sweetL.gameObject);
        // After both sweets are tapped, the second one is expected to have no bag slot, so the
        // first attempt lights with sweetR.
        Assert.Empty(scene.sweetL.uiEquiptNodes);
        Light(scene, scene.sweetR);
        // Lighting with a sweet while the stone is still in place ends in GmaeDefeat2, index 2.
        Lost(GameResult.GmaeDefeat2, 2);

        Restart();
        // Lighting with the lighter ends in defeat 0.
        Light(Build(), lighter);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        scene = Build();
        Tap(scene.sweetL.gameObject);
        Drag(scene.stone.gameObject, new Vector3(2, 3, 0));
        Run(0.5f);
        // Dragging the stone to the roadside at (2, 3) hides it and shows the dialog fully opaque
        // with its one line.
        Assert.False(scene.stone.activeSelf);
        Assert.Equal("The stone moved", Find("text").GetComponent<Text>().text);
        Assert.Equal(1, scene.speakDialog.GetComponent<CanvasGroup>().alpha);
        Light(scene, scene.sweetL);
        // Lighting with the sweet after the stone has moved leaves the crackers trigger active and
        // wins the level.
        Assert.True(Find("crackers").activeSelf);
        Won(13);
    }

    [Fact]
    public void Level7HangsEachPicturesCouplets()
    {
        Open(7);
        var pictures = Couplets(7);
        // Exactly one of the two pictures is shown after start-up.
        Assert.Single(pictures, p => p.activeSelf);
        Hang(pictures, true);
        // Swapping left and right makes the wrong marker appear, and defeat 0 follows a second
        // later.
        Assert.True(Find("wrong").activeSelf);
        Run(1);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        // Couplets does not call Open, so after Restart the progress is set again before
        // rebuilding.
        Open(7);
        pictures = Couplets(7);
        GameObject first = pictures.Find(p => p.activeSelf);
        Hang(pictures);
        // A correct hang shows the right marker. A second later the first picture is gone, leaving
        // the other one to hang.
        Assert.True(Find("right").activeSelf);
        Run(1);
        Assert.False(first.activeSelf);
        Hang(pictures);
        Run(1.5f);
        // The win must not come within 1.5 seconds of the last hang; it is checked 0.3 seconds
        // after that.
        Assert.Equal(GameResult.Playing, Result);
        Run(0.3f);
        Won(7);
    }

    [Fact]
    public void Level9ShowsItsPictureFirst()
    {
        Open(9);
        List<GameObject> pictures = null;
        // The scene is built from the sceneLoaded handler. The single frame step lets LoadScene
        // finish, so the pictures exist before they are checked.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => pictures = Couplets(9);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level9");
        Engine.Step(Frame);
        // pictures[0] is the first built picture, couplet_an_01, and it must be the one shown.
        Assert.True(pictures[0].activeSelf);
        Hang(pictures);
        Run(1);
        Hang(pictures);
        Run(2);
        Won(9);
        // After the win, RawImage is expected to be active and InfoSprite absent.
        Assert.True(Find("RawImage").activeSelf);
        Assert.Null(Find("InfoSprite"));
    }

    [Fact]
    public void Level9ShowsItsPictureFirstWhenTheDrawLeftItOut()
    {
        Open(9);
        List<GameObject> pictures = null;
        // The pictures wait hidden; one is drawn of the two, so the draw leaves the fixed one out about
        // every other time.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => pictures = Couplets(9, 3, true);
        // Twelve loads, each rebuilding the scene through the handler and reassigning pictures;
        // every load must show the first picture.
        for (int i = 0; i < 12; i++)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Level9");
            Engine.Step(Frame);
            Assert.True(pictures[0].activeSelf);
        }
    }

    [Fact]
    public void Level3ShopsWithTheHundred()
    {
        EquiptNode note = null, money = null, goods = null;
        Level3.CallBackClass Build()
        {
            Open(3);
            Level("Level3", 1, 2);
            GameAnimationMgr animations = Animations("Boss1_chaffer", "Boss2_chaffer");
            // isPlayBegin is set and BeginEnd listens for the end event. The first assert expects
            // Boss1Idle's animator to be enabled right after Build.
            animations.isPlayBegin = true;
            Camera.main.transform.position = new Vector3(-5, 0, -10);
            money = Node("money", 0, 4, EquiptType.UIDrag, true, Use("Boss1", GameResult.None, "Boss1_chaffer"), Use("Boss2", GameResult.None, "Boss2_chaffer"));
            // Money has one reaction per boss and three uses. The note has one reaction per boss's
            // note and two uses.
            money.uiNodeUseCount = 3;
            note = Node("note", 1, 4, EquiptType.UIDrag, true, Use("Boss1Note", GameResult.None), Use("Boss2Note", GameResult.None));
            note.uiNodeUseCount = 2;
            GameObject[] idles = new GameObject[2];
            GameObject[] bought = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                string boss = "Boss" + (i + 1);
                // The stalls sit at x = -6 + 3 * i, so Boss1 is at -6 and Boss2 at -3. Each stall
                // has its note at y 1, its boss at y 2 with the collider off, and a Say child that
                // starts hidden.
                Transform stall = new GameObject(boss + "Stall").transform;
                new GameObject(boss + "Say").transform.SetParent(stall);
                stall.GetChild(0).gameObject.SetActive(false);
                Sprite(boss + "Note", -6 + 3 * i, 1, 1, stall);
                Sprite(boss, -6 + 3 * i, 2, 1, stall).GetComponent<Collider2D>().enabled = false;
                idles[i] = new GameObject(boss + "Idle", typeof(Animator));
                idles[i].GetComponent<Animator>().enabled = false;
                // Each boss's goods are hidden items whose only target is the tashcan at (-3, -3).
                bought[i] = Node("goods" + i, -6 + 3 * i, 3, EquiptType.UIDrag, false, Use("tashcan", GameResult.None)).gameObject;
                bought[i].SetActive(false);
            }
            Sprite("tashcan", -3, -3);
            // endX 5 is where RightBrn takes the player in the third attempt.
            Level3.Me me = Add<Level3.Me>(Sprite("me", -5, -3), m => m.endX = 5);
            Add<Level3.Mgr>(new GameObject("Mgr"), m =>
            {
                m.me = me;
                m.money = money.gameObject.AddComponent<Level3.Money>();
            });
            Level3.CallBackClass callBack = Add<Level3.CallBackClass>(new GameObject("CallBack"), c =>
            {
                c.Boss1Idle = idles[0];
                c.Boss2Idle = idles[1];
                c.goods1 = bought[0];
                c.goods2 = bought[1];
            });
            animations.playAnimationEndEvent.AddListener(callBack.BeginEnd);
            Then(money, callBack.PlayAnimationEndCallBack);
            foreach (CallbackData ask in note.callbackDataList)
            {
                ask.triggerEvent.AddListener(callBack.AskForBoss);
            }
            note.currCallbackData.onclikEvent.AddListener(callBack.OpenNote);
            goods = bought[0].GetComponent<EquiptNode>();
            // Only the first goods get TargetCallBack. The second attempt drops them in the
            // tashcan for defeat 0.
            goods.currCallbackData.triggerEvent.AddListener(callBack.TargetCallBack);
            Run(0.2f);
            return callBack;
        }
        void Ask(int boss, string answer)
        {
            // Ask drops the note at x = -9 + 3 * boss, so boss 1 gives -6 and boss 2 gives -3,
            // onto the note at y 1. It then answers with the named button.
            DropSlot(note, new Vector3(-9 + 3 * boss, 1, 0));
            TapUI(answer);
            Run(0.6f);
        }
        void Pay(int boss)
        {
            // Pay drops the money on the boss itself, at y 2.
            DropSlot(money, new Vector3(-9 + 3 * boss, 2, 0));
            Run(0.5f);
        }

        Build();
        Assert.True(Find("Boss1Idle").GetComponent<Animator>().enabled);
        // Answering Yes to Boss1 is the first attempt's loss, defeat 1.
        Ask(1, "YesBtn");
        Lost(GameResult.GameDefeat1, 1);

        Restart();
        Build();
        Ask(1, "NoBtn");
        Pay(1);
        DropSlot(goods, new Vector3(-3, -3, 0));
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        Build();
        EventSystem.Tap(note.uiEquiptNodes[0].gameObject);
        Engine.Step(Frame);
        // Tapping the note's slot opens the check-info window, which YesBtn then answers.
        Assert.True(Shown(WindowType.CheckInfoWindow));
        TapUI("YesBtn");
        TapUI("RightBrn");
        Run(1);
        Assert.Equal(5, Find("me").transform.position.x, 3);
        TapUI("LeftBtn");
        Run(1);
        Ask(1, "NoBtn");
        // After asking Boss1 and answering No, Boss1Idle is expected to be gone.
        Assert.Null(Find("Boss1Idle"));
        Pay(1);
        // Paying Boss1 leaves the money total at 50.
        Assert.Equal(50, money.GetComponent<Level3.Money>().total);
        Ask(2, "YesBtn");
        // Asking Boss2 and answering Yes shows this fixed text in ContentText.
        Assert.Equal("你的钱不够", Find("ContentText").GetComponent<Text>().text);
        Pay(2);
        // Paying Boss2 does not win at once; the win is checked a second later.
        Assert.Equal(GameResult.Playing, Result);
        Run(1);
        Won(3);
    }

    [Fact]
    public void Level6CooksForSixtySecondsOfGoodHeat()
    {
        Level6.CallBackClass cook = null;
        EquiptNode rice = null, flour = null, water = null, wood = null;
        GameObject spoon = null, cylinder = null;
        // Pour is Use with no result and one clip.
        CallbackData Pour(string pan, string clip) => Use(pan, GameResult.None, clip);
        void Build()
        {
            Open(6);
            Level("Level6", 1, 5);
            Animations("pour_rice", "pour_flour", "pour_water", "shenghuo", "add_fire", "add_wood", "stir");
            Add<Level6.Mgr>(new GameObject("Mgr"), m => m.me = Add<Level3.Me>(Sprite("me", -5, -3), c => c.endX = 7));
            GameObject pan = Sprite("panTirgger", 0, 0);
            GameObject stove = Sprite("woodTirgger", 2, -2);
            Sprite("fire", 0, -2).AddComponent<Animator>();
            // Each ingredient has one reaction for the empty pan and one for a later pan trigger
            // name.
            rice = Node("rice", -2, 4, EquiptType.UIDrag, true, Pour("panTirgger", "pour_rice"), Pour("panTirgger_water", "pour_rice"));
            flour = Node("flour", -1, 4, EquiptType.UIDrag, true, Pour("panTirgger", "pour_flour"), Pour("panTirgger_water", "pour_flour"));
            water = Node("water", 0, 4, EquiptType.UIDrag, true, Pour("panTirgger", "pour_water"), Pour("panTirgger_has", "pour_water"));
            // Wood's first reaction has no clip, and its trigger event calls cannotPutWood.
            wood = Node("wood", 1, 4, EquiptType.UIDrag, true, Use("woodTirgger", GameResult.None), Pour("woodTirgger_has", "add_wood"));
            // Wood can be used up to 99 times, so the play loop can keep feeding it.
            wood.uiNodeUseCount = 99;
            spoon = Node("spoon", -2, -4, EquiptType.Drag, false, Pour("panTirgger_water", "stir"), Pour("panTirgger_has", "stir")).gameObject;
            cylinder = Node("cylinder", 2, -4, EquiptType.Drag, false, Pour("fire", "add_fire")).gameObject;
            // spoonCanotUse sits at the spoon's position, (-2, -4).
            EquiptNode spoonCanotUse = Node("spoonCanotUse", -2, -4, EquiptType.Click, false, Use("", GameResult.None));
            GameObject tip = new GameObject("tip", typeof(RectTransform));
            new GameObject("tipText", typeof(RectTransform), typeof(Text)).transform.SetParent(tip.transform);
            tip.SetActive(false);
            cook = Add<Level6.CallBackClass>(new GameObject("CallBack"), c =>
            {
                c.panTirgger = pan;
                c.woodTirgger = stove;
                c.speakDialog = Dialog("spoon", "cylinder", "has", "water", "wood", "cold", "wood low", "half", "nearly");
                c.spoon = spoon;
                c.spoonCanotUse = spoonCanotUse.gameObject;
                c.cylinder = cylinder;
                c.cylinderCanotUse = new GameObject("cylinderCanotUse");
                c.animator = Find("fire").GetComponent<Animator>();
                c.smoke = new GameObject("smoke");
                c.topBar = new GameObject("topBar");
                c.tbar = Add<TemperatureBar>(new GameObject("tbar"), t => t.bar = new GameObject("marker").transform);
                c.powerBar = Add<TDProgress>(new GameObject("powerBar"), t => t.bar = new GameObject("wood").transform);
                c.dialog = tip;
            });
            // spoon, cylinder, smoke and topBar start hidden. Only spoon and cylinder carry an
            // EquiptNode, and their useCount is raised to 99 for repeated stirring and heating.
            foreach (GameObject g in new[] { spoon, cylinder, cook.smoke, cook.topBar })
            {
                g.SetActive(false);
                if (g.GetComponent<EquiptNode>())
                {
                    g.GetComponent<EquiptNode>().useCount = 99;
                }
            }
            Then(rice, cook.pourRiceOrFlour);
            Then(flour, cook.pourRiceOrFlour);
            Then(water, cook.pourWater);
            Then(wood, cook.addPower);
            Then(spoon.GetComponent<EquiptNode>(), cook.stir);
            Then(cylinder.GetComponent<EquiptNode>(), cook.addTemperature);
            wood.callbackDataList[0].triggerEvent.AddListener(cook.cannotPutWood);
            spoonCanotUse.currCallbackData.finishEvent.AddListener(cook.clickSpoonCanotUse);
            Run(0.2f);
        }
        void Begin(params EquiptNode[] ingredients)
        {
            foreach (EquiptNode ingredient in ingredients)
            {
                DropSlot(ingredient, Vector3.zero);
                Run(0.2f);
            }
            Run(0.2f);
        }
        // The player heats when the marker nears the cold end, adds wood when the bar runs low, and stirs now and then.
        void Play(float seconds, bool stirs = true)
        {
            // fired starts at -9, so a heat is allowed at once (time - (-9) > 5.5 whenever time is
            // 0 or more). stirred starts at the current time, so the first stir waits 7 seconds.
            // fed starts at 0, so feeding is allowed once game time passes 6.5.
            float fired = -9, stirred = Time.time, fed = 0;
            // The loop stops at the time limit, or as soon as Result leaves Playing.
            for (float end = Time.time + seconds; Time.time < end && Result == GameResult.Playing;)
            {
                // Heating has priority, then stirring, then wood, with at most one action per
                // half-second pass. Heat is added when the marker's x over totalLen drops below
                // 0.4, for example 1.5 of 5.
                if (cook.tbar.bar.localPosition.x / cook.tbar.totalLen < 0.4f && Time.time - fired > 5.5f)
                {
                    fired = Time.time;
                    Drag(cylinder, new Vector3(0, -2, 0));
                }
                else if (stirs && Time.time - stirred > 7)
                {
                    stirred = Time.time;
                    Drag(spoon, Vector3.zero);
                }
                else if (cook.powerBar.getProgress() < 0.4f && Time.time - fed > 6.5f)
                {
                    fed = Time.time;
                    DropSlot(wood, new Vector3(2, -2, 0));
                }
                Run(0.5f);
            }
        }

        Build();
        TapUI("RightBrn");
        Run(1);
        // RightBrn moves the player to endX 7, and LeftBtn brings the player back to -5.
        Assert.Equal(7, Find("me").transform.position.x, 3);
        TapUI("LeftBtn");
        Run(1);
        Assert.Equal(-5, Find("me").transform.position.x, 3);
        Tap(Find("spoonCanotUse"));
        // Tapping spoonCanotUse shows the "spoon" line.
        Assert.Equal("spoon", Find("text").GetComponent<Text>().text);
        DropSlot(wood, new Vector3(2, -2, 0));
        // Dropping wood on the stove at this point shows the "wood" line.
        Assert.Equal("wood", Find("text").GetComponent<Text>().text);
        Begin(flour, water);
        // Flour then water reveals the spoon and the top bar.
        Assert.True(spoon.activeSelf && cook.topBar.activeSelf);
        Drag(cylinder, new Vector3(0, -2, 0));
        Run(9);
        // One heat followed by nine idle seconds ends in defeat 0.
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        Build();
        Begin(water, flour);
        Run(13);
        // Water then flour with no further input ends in defeat 3 within 13 seconds.
        Lost(GameResult.GameDefeat3, 3);

        Restart();
        Build();
        Begin(flour, water);
        Play(80, false);
        // Playing without stirring ends in defeat 4.
        Lost(GameResult.GameDefeat4, 4);

        Restart();
        Build();
        Begin(rice, water);
        Play(80);
        // Rice with water, played with stirring, ends in GmaeDefeat2.
        Lost(GameResult.GmaeDefeat2, 2);

        Restart();
        Build();
        Begin(water, flour);
        Play(80);
        // Water then flour, played with heating, stirring and wood, is the order that wins.
        Won(6);
    }
}
