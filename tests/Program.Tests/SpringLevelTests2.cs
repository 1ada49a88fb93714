/*
 * Plays spring levels 16 to 29 in a test engine: for each level a local Build assembles the scene
 * objects and wires them to that level's callback class, then input helpers drive play while time
 * is advanced. Fresh resets the engine and registers the level's services; Build must follow it,
 * and input only after Build. Drop, Touch, LevelScene.Tap, TapUI and direct mouse presses feed
 * input, while Run and Engine.Step advance time. Won and Lost check the result, the window shown
 * and its info text. The engine and LevelScene are static and shared, so an exception logged in
 * one scenario fails the next Fresh call. Several scenarios step frame by frame under a cap and
 * stop as soon as the result leaves Playing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Spring levels 16 to 29: each scene built as its scene file would hold it, played to its victory and defeat.
/// </summary>
public class SpringLevelTests2 : GameTest
{
    /// <summary>An item's reaction to a target, as the inspector holds it: its clips, each clip's end wired to `end`.</summary>
    static CallbackData On(string target, UnityAction<string, RaycastHit2D, EquiptNode> end, params string[] clips)
    {
        // gameResult is None, so the reaction itself sets no result. Both events are created so
        // listeners can be added to either; only the end event gets `end` here, and Level 29 adds
        // a start listener to one item later.
        CallbackData d = new CallbackData
        {
            targetName = target,
            animationClipName = clips.ToList(),
            gameResult = GameResult.None,
            playAnimationEndEvent = new PlayAnimationEndEvent2(),
            playAnimationStartEvent = new PlayAnimationEndEvent2()
        };
        // The listener's signature (string, RaycastHit2D, EquiptNode) is the one shared by every
        // level callback passed in as `end`.
        d.playAnimationEndEvent.AddListener(end);
        return d;
    }

    /// <summary>A scene item (EquiptNode) with its reactions.</summary>
    static EquiptNode Item(string name, float x, float y, EquiptType type, int uses, params CallbackData[] data)
    {
        // Sprite places the named object at (x, y), and Add attaches the EquiptNode and runs the
        // configuring lambda on it.
        return LevelScene.Add<EquiptNode>(LevelScene.Sprite(name, x, y), n =>
        {
            n.equiptType = type;
            n.useCount = uses;
            // The node keeps every reaction, so the three reactions given to Level 16's envelope
            // stay together, one for each target name.
            n.callbackDataList = data.ToList();
            // The first reaction becomes the current one, so at least one CallbackData must be
            // passed; an empty array throws IndexOutOfRangeException here.
            n.currCallbackData = data[0];
        });
    }

    /// <summary>GameAnimationMgr playing "Begin" first, its end wired to the level's startGame.</summary>
    static GameAnimationMgr Begin(UnityAction<string> startGame, params string[] clips)
    {
        // Level 24 calls this with no clip names, so the manager is then created with an empty
        // clip list.
        GameAnimationMgr g = LevelScene.Animations(clips);
        g.isPlayBegin = true;
        // startGame takes the clip name as a string. Level 18 also calls it by hand with another
        // name.
        g.playAnimationEndEvent.AddListener(startGame);
        return g;
    }

    /// <summary>Drags a scene item onto a point and lets its clips play.</summary>
    static void Drop(GameObject item, Vector3 to)
    {
        // The 0.3 s is the time every scenario gives a drop, and the next drop or assertion
        // assumes the previous reaction has finished within it.
        LevelScene.Drag(item, to);
        Run(0.3f);
    }

    /// <summary>A finger put down on the object for one frame.</summary>
    static void Touch(GameObject go)
    {
        // The finger goes down at the object's screen position for exactly one Engine.Step.
        // SetTouches with no arguments lifts it again, so later frames see no touch.
        Input.SetTouches(new Touch { position = LevelScene.ScreenOf(go.transform.position) });
        Engine.Step(Frame);
        Input.SetTouches();
    }

    /// <summary>The level ends in victory i: the window shows its message and the level is saved finished.</summary>
    static void Won(int i = 0)
    {
        // Time runs first so the result window has time to open. The result is enum arithmetic:
        // Won(2) expects Victory0 + 2 and the text "victory 2".
        Run(1.2f);
        Assert.Equal(GameResult.Victory0 + i, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.VictoryWindow));
        Assert.Equal("victory " + i, LevelScene.Find("InfoText").GetComponent<Text>().text);
        SelectLevelMgr levels = ModuleManager.Instance.selectLevelMgr;
        // Checks that the level selection manager records the current level as finished, which
        // Lost does not check.
        Assert.True(levels.isFinishByLevelName(levels.GetLevelItem().levelName));
    }

    /// <summary>
    /// Defeat i: Lost(3) expects GameDefeat0 + 3, the defeat window and the text "defeat 3". It
    /// runs no time first, so callers must already have let the result arrive.
    /// </summary>
    static void Lost(int i)
    {
        Assert.Equal(GameResult.GameDefeat0 + i, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.DefeatWindow));
        Assert.Equal("defeat " + i, LevelScene.Find("InfoText").GetComponent<Text>().text);
    }

    /// <summary>A new run on level n, once the last run logged no exception.</summary>
    static void Fresh(int level)
    {
        // An exception logged during the previous scenario fails here, before the engine is
        // restarted for the next one.
        Assert.Empty(Engine.exceptions);
        Restart();
        LevelScene.Services(GameType.Spring, level);
    }

    [Fact]
    public void Level16HideTheRedEnvelopeBeforeTheTimeRunsOut()
    {
        void Build()
        {
            LevelScene.Level("Level16", 1, 4);
            // Two camera stops at x 0 and x 10; the scenarios later expect the camera at 10.
            Level16.Mgr mgr = LevelScene.Add<Level16.Mgr>(new GameObject("Mgr"), m => m.xlist = new() { 0, 10 });
            GameObject hole = LevelScene.Sprite("hole", 8, -1);
            GameObject leaveHide = LevelScene.Sprite("leaveHide", 12, -1);
            // Both triggers start inactive. The second scenario expects a drop at the hole's spot
            // to leave the envelope where it is until the shovel has dug the ground.
            hole.SetActive(false);
            leaveHide.SetActive(false);
            Level16.CallBackClass cb = LevelScene.Add<Level16.CallBackClass>(new GameObject("CallBackClass"), c =>
            {
                c.mgr = mgr;
                c.holeTrigger = hole;
                c.leaveHideTrigger = leaveHide;
                // The progress bar's transform is a bare object, so this timer only has a bar to
                // scale.
                c.timerProgress = LevelScene.Add<TDProgress>(new GameObject("timer"), p => p.bar = new GameObject("bar").transform);
            });
            // The clip list holds the hiding clips, the clips of the tools, and the outcome clips.
            Begin(cb.startGame, "hide_in_sofa", "hide_in_hole", "hide_in_leave", "dig_hole", "clean_leave",
                "find_sofa", "find_hole", "find_leave", "find_clean_leave", "no_find");
            LevelScene.Sprite("sofa", -3, 0, 2);
            LevelScene.Sprite("ground", 8, -3, 2);
            LevelScene.Sprite("leaves", 12, -3, 2);
            // Each of the envelope's three reactions matches a different target name: sofa, hole
            // or leaves.
            Item("hongbao", 0, -4, EquiptType.Drag, 1, On("sofa", cb.completeHide, "hide_in_sofa"),
                On("hole", cb.completeHide, "hide_in_hole"), On("leaves", cb.hideInLeave, "hide_in_leave"));
            Item("shovel", 2, -4, EquiptType.Drag, 1, On("ground", cb.digHole, "dig_hole"));
            // The broom reacts only to the hidden leaveHide trigger, not to the visible leaves
            // sprite.
            Item("broom", 4, -4, EquiptType.Drag, 1, On("leaveHide", cb.completeHide, "clean_leave"));
            // 0.2 s lets the Begin clip end so startGame is called before any input.
            Run(0.2f);
        }

        // Hidden in the leaves, then the leaves swept over it: not found when the ten seconds are out.
        Fresh(16);
        Build();
        // Taps the right arrow; after 1.2 s the camera is expected at x 10 to three decimals.
        LevelScene.TapUI("RightBrn");
        Run(1.2f);
        Assert.Equal(10f, Camera.main.transform.position.x, 3);
        Drop(LevelScene.Find("hongbao"), new Vector3(12, -3));
        Drop(LevelScene.Find("broom"), new Vector3(12, -1));
        // At 6.5 s the level must still be playing; the result only arrives during the next 2 s or
        // the 1.2 s that Won waits.
        Run(6.5f);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        Run(2f);
        Won();

        // Hidden in the dug hole, from the first screen: the camera pans there and the envelope is found.
        Fresh(16);
        Build();
        // Before the digging, the drop onto the hole's spot leaves the envelope active.
        Drop(LevelScene.Find("hongbao"), new Vector3(8, -1));
        Assert.True(LevelScene.Find("hongbao").activeSelf);
        Drop(LevelScene.Find("shovel"), new Vector3(8, -3));
        Drop(LevelScene.Find("hongbao"), new Vector3(8, -1));
        // 11 s runs past the timer. The camera is then expected at x 10, where the hole at x 8 is
        // shown.
        Run(11f);
        Assert.Equal(10f, Camera.main.transform.position.x, 3);
        Lost(1);

        // Hidden under the sofa, or not hidden at all.
        foreach (int spot in new[] { 3, 2 })
        {
            Fresh(16);
            Build();
            Drop(LevelScene.Find("hongbao"), new Vector3(spot == 3 ? -3 : 0, 0));
            Run(11f);
            Lost(spot);
        }
    }

    [Fact]
    public void Level17ShoppingSeventeenGoodsOrTheCat()
    {
        Level17.CallBackClass Build()
        {
            LevelScene.Level("Level17");
            LevelScene.Add<Level17.Mgr>(new GameObject("Mgr"), m => m.xlist = new() { 0, 10 });
            Level17.CallBackClass cb = LevelScene.Add<Level17.CallBackClass>(new GameObject("CallBackClass"),
                c => c.shopProgress = LevelScene.Add<TDProgress>(new GameObject("shop"), p => p.bar = new GameObject("bar").transform));
            // Clip names buy_0 to buy_16, one for each good.
            Begin(cb.startGame, Enumerable.Range(0, 17).Select(i => "buy_" + i).ToArray());
            LevelScene.Sprite("cart", 0, -4, 2);
            for (int i = 0; i < 17; i++)
            {
                // Goods spread from x -12 for good0 to x 12 for good16. Each gets two uses, so a
                // good can be dragged to the cart a second time.
                Item("good" + i, i * 1.5f - 12, 2, EquiptType.Drag, 2, On("cart", cb.buyGoods, "buy_" + i));
            }
            GameObject cat = LevelScene.Sprite("cat", 4, 4);
            // The cat carries GameDefeat0, and its end event is wired to catEnd, so tapping it is
            // expected to end in Lost(0).
            LevelScene.Add<Cat>(cat, c => c.gameResult = GameResult.GameDefeat0).playAnimationEndEvent.AddListener(cb.catEnd);
            return cb;
        }

        // The same goods bought twice count once; the seventeenth kind wins.
        Fresh(17);
        Level17.CallBackClass shop = Build();
        Run(0.2f);
        for (int i = 0; i < 17; i++)
        {
            Drop(LevelScene.Find("good" + i), new Vector3(0, -4));
            if (i == 0)
            {
                // good0 is dropped on the cart a second time at once; the result check below still
                // expects Playing.
                Drop(LevelScene.Find("good0"), new Vector3(0, -4));
            }
            // Only the seventeenth distinct good (i = 16) turns the result to Victory0.
            Assert.Equal(i < 16 ? GameResult.Playing : GameResult.Victory0, LevelScene.Result);
        }
        // The shop bar's current value must reach exactly 1 within three decimals after seventeen
        // kinds.
        Assert.Equal(1f, shop.shopProgress.current, 3);
        Won();

        Fresh(17);
        Build();
        Run(0.2f);
        LevelScene.Tap(LevelScene.Find("cat"));
        Run(1.2f);
        Lost(0);
    }

    [Fact]
    public void Level18TwoChoiceDialogueRounds()
    {
        // The local functions capture box, and each Build replaces it, so assertions always read
        // the box of the current run.
        SelectBox box = null;
        // Builds one dialogue line. It has no result and no clip unless given.
        OnePoint Line(string msg, int role, GameResult result = GameResult.None, string anim = "")
        {
            return new OnePoint { msg = msg, role = role, gameResult = result, anim = anim };
        }
        // Dialog holds a bubble with a Text inside, so GetComponentInChildren<Text> on the dialog
        // finds the bubble's text.
        GameObject Dialog(string name)
        {
            GameObject d = new GameObject(name, typeof(RectTransform), typeof(CanvasGroup));
            GameObject bubble = new GameObject("bubble", typeof(RectTransform));
            bubble.transform.SetParent(d.transform, false);
            new GameObject("Text", typeof(RectTransform), typeof(Text)).transform.SetParent(bubble.transform, false);
            return d;
        }
        void Build(float seconds = 3f)
        {
            LevelScene.Level("Level18");
            LevelScene.Add<Level18.Mgr>(new GameObject("Mgr"));
            box = LevelScene.Add<SelectBox>(new GameObject("SelectBox", typeof(RectTransform)), b =>
            {
                b.text1 = new GameObject("Text1", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                b.text2 = new GameObject("Text2", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                b.btn1 = new GameObject("Btn1", typeof(RectTransform), typeof(Button)).GetComponent<Button>();
                b.btn2 = new GameObject("Btn2", typeof(RectTransform), typeof(Button)).GetComponent<Button>();
                // Index 0 "me" and 1 "boss" line up with the role values: the role 0 line appears
                // in dialogList[0] and the role 1 lines in dialogList[1].
                b.dialogList = new() { Dialog("me"), Dialog("boss") };
                // The button labels: text1 is expected to show "yes i" before the i-th tap, for i
                // = 1 to 7.
                b.msgList1 = Enumerable.Range(1, 7).Select(i => "yes " + i).ToList();
                b.msgList2 = Enumerable.Range(1, 7).Select(i => "no " + i).ToList();
                // Only three scripts are filled in. s2_2's defeat plays "angry", the one clip
                // registered with Begin below.
                b.s1_1 = new() { Line("Happy new year", 0) };
                b.s2_2 = new() { Line("Still single?", 1, GameResult.GameDefeat0, "angry") };
                b.s8_2 = new() { Line("Good child", 1, GameResult.Victory0) };
            });
            // No scene file wires the buttons here, so their clicks are bound by hand; TapUI
            // reaches these methods through onClick.
            box.btn1.onClick.AddListener(box.OnClickSelectBtn1);
            box.btn2.onClick.AddListener(box.OnClickSelectBtn2);
            Begin(LevelScene.Add<Level18.CallBackClass>(new GameObject("CallBackClass"), c => c.selectBox = box).startGame, "angry");
            // The default 3 s lets the intro and the first line play out; the third scenario
            // passes 1 s so the first line is still showing.
            Run(seconds);
        }

        // Seven answers; in round 8, as in rounds 4 and 7, the first button plays the second list.
        Fresh(18);
        Build();
        Assert.Equal("Happy new year", box.dialogList[0].GetComponentInChildren<Text>().text);
        for (int i = 1; i <= 7; i++)
        {
            Assert.Equal("yes " + i, box.text1.text);
            LevelScene.TapUI("Btn1");
        }
        // After the seventh answer the first button is no longer interactable.
        Assert.False(box.btn1.interactable);
        Assert.Equal("Good child", box.dialogList[1].GetComponentInChildren<Text>().text);
        Run(2.5f);
        Won();

        // A wrong answer in the first round: its line, its clip, then the defeat.
        Fresh(18);
        Build();
        LevelScene.TapUI("Btn2");
        Run(2.5f);
        Lost(0);

        // Skipped while the first line still shows: the first question stays until it is answered.
        Fresh(18);
        Build(1f);
        // Calls startGame a second time, by hand, with a clip name other than the one the Begin
        // clip passed.
        Object.FindObjectOfType<Level18.CallBackClass>().startGame("Begin2");
        Run(3f);
        Assert.Equal("yes 1", box.text1.text);
        // One tap moves the label from "yes 1" to "yes 2", a single step, so the second startGame
        // call did not add a round.
        LevelScene.TapUI("Btn1");
        Assert.Equal("yes 2", box.text1.text);
    }

    [Fact]
    public void Level19DumplingsCountedWhenTheTimeBarIsFull()
    {
        // Dumplings made in each run, mapped to the victory index at the end: 5 gives 1, 6 or more
        // gives 2, and 0 gives 0.
        foreach (int made in new[] { 5, 6, 0 })
        {
            Fresh(19);
            LevelScene.Level("Level19", 3);
            // These clip names match those used by the hand's reactions below, including the one
            // with spaces.
            LevelScene.Animations("dumpling_wrapper_animation", "add_suffingP_animation", "add_water_animation",
                "make dumplings animation", "make_dumplings_animation2", "make_dumplings_animation3", "put_it_on_the_plate");
            LevelScene.Add<Level19.Mgr>(new GameObject("Mgr"), m =>
            {
                m.xPos = new() { 0, 10 };
                m.TwoDProgress = LevelScene.Add<TwoDProgress>(new GameObject("time"), p => p.Mask = new GameObject("mask").transform);
            });
            LevelScene.Sprite("board", 0, 0, 2);
            GameObject dialog = new GameObject("dialog");
            GameObject BG = new GameObject("BG");
            // Creates an inactive object, optionally parented; with a null parent it stays at the
            // root.
            GameObject Hidden(string name, Transform parent = null)
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent);
                go.SetActive(false);
                return go;
            }
            Level19.CallBackClass cb = LevelScene.Add<Level19.CallBackClass>(new GameObject("CallBackClass"), c =>
            {
                c.BG = BG.transform;
                c.dialog = dialog;
                // Five hidden info texts under the dialog. The test expects InfoText0 to be
                // showing in the hierarchy after 3.2 s.
                c.infoTexts = Enumerable.Range(0, 5).Select(i => Hidden("InfoText" + i, dialog.transform)).ToList();
                c.wrappers_water_picuture = Hidden("wet");
                c.make_dumplings_animation2 = Hidden("fold2");
                c.make_dumplings_animation3 = Hidden("fold3");
                c.wrappers_finish = Hidden("folded");
                // Ten wrapper objects stay active, and the ten finished dumplings start hidden.
                c.jiaozipis = Enumerable.Range(0, 10).Select(i => new GameObject("pi" + i)).ToList();
                c.finishJiaos = Enumerable.Range(0, 10).Select(i => Hidden("jiao" + i)).ToList();
                c.me = new GameObject("me", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
                c.happySprite = new Sprite();
                c.makeDumplingsCountText = new GameObject("count", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            });
            // The dialog is deactivated only after CallBackClass has been configured with it.
            dialog.SetActive(false);
            // Each target is a sprite at y 3, and its BoxCollider2D is handed to the callback
            // class.
            BoxCollider2D Target(string name, float x)
            {
                return LevelScene.Sprite(name, x, 3).GetComponent<BoxCollider2D>();
            }
            cb.board_wrappers = Target("board_wrappers", -4);
            cb.stuffing_bowl = Target("stuffing_bowl", -2);
            cb.water_bowl = Target("water_bowl", 2);
            cb.dustpan = Target("dustpan", 4);
            // The stuffing and water bowls start with their colliders disabled.
            cb.stuffing_bowl.enabled = cb.water_bowl.enabled = false;
            // The hand has 99 uses so that many passes are possible. Its board reaction plays
            // three folding clips one after another.
            Item("hand", 0, -4, EquiptType.Drag, 99, On("board_wrappers", cb.dumpling_wrapper_animation, "dumpling_wrapper_animation"),
                On("stuffing_bowl", cb.add_suffingP_animation, "add_suffingP_animation"),
                On("water_bowl", cb.add_water_animation, "add_water_animation"),
                On("board", cb.make_dumplings_animation, "make dumplings animation", "make_dumplings_animation2",
                    "make_dumplings_animation3"),
                On("dustpan", cb.put_it_on_the_plate_animation, "put_it_on_the_plate"));
            Run(3.2f);
            Assert.True(LevelScene.Find("InfoText0").activeInHierarchy);
            for (int i = 0; i < made; i++)
            {
                // Out of order, a bowl is closed.
                foreach (float x in new[] { 2f, -4, -2, 2, -2, 0 })
                {
                    // In each pass, x 0 is the board at (0, 0); every other x is a bowl or board
                    // at y 3. The test expects exactly one dumpling per pass despite the extra
                    // drops.
                    Drop(LevelScene.Find("hand"), new Vector3(x, x == 0 ? 0 : 3));
                }
                // The pass ends at the dustpan at (4, 3).
                Drop(LevelScene.Find("hand"), new Vector3(4, 3));
            }
            Assert.Equal(made, cb.makeDumplingsCount);
            // Four children are added to BG for each dumpling: 5 made gives 20.
            Assert.Equal(made * 4, BG.transform.childCount);
            // The count text is "x5" for five, and stays empty when none are made.
            Assert.Equal(made > 0 ? "x" + made : "", cb.makeDumplingsCountText.text);
            // The happy sprite is expected from six dumplings on, and not at five or none.
            Assert.Equal(made >= 6, cb.me.sprite == cb.happySprite);
            // Runs the rest of a 100 s span, less the 3.2 s start and 6.6 s for each dumpling as
            // the test counts them. For example, made = 5 gives 100 - 3.2 - 33 = 63.8 s.
            Engine.Run(100 - 3.2f - made * 6.6f, 0.5f);
            Won(made == 5 ? 1 : made > 5 ? 2 : 0);
        }
    }

    [Fact]
    public void Level20BoilingDumplingsPastTheCatAndMother()
    {
        // Captured by Build and reassigned on each run, so the scenario loops read the current
        // run's objects.
        Level20.Mgr mgr = null;
        Level20.DustpanCtrl dustpan = null;
        GameObject Hidden(string name, params System.Type[] types)
        {
            GameObject go = new GameObject(name, types);
            go.SetActive(false);
            return go;
        }
        // raw sets how many raw dumplings the callback class holds; the warning scenario passes
        // 11.
        void Build(int raw = 2)
        {
            LevelScene.Level("Level20", 1, 6);
            LevelScene.Animations("add_wood");
            GameObject pot = new GameObject("pot");
            // The pot's dumpling starts inactive with its collider disabled. It carries both
            // movers, and the cooked mover starts disabled.
            GameObject alive = Hidden("alive", typeof(SpriteRenderer), typeof(BoxCollider2D));
            alive.transform.SetParent(pot.transform);
            alive.GetComponent<BoxCollider2D>().enabled = false;
            LevelScene.Add<Level20.AliveDumplingsMove>(alive);
            // The cooked mover is limited to x between -3 and 3.
            LevelScene.Add<Level20.CookedDumplingsMove>(alive, c => c.minMaxX = new Vector2(-3, 3)).enabled = false;
            GameObject cooked = Hidden("cooked");
            LevelScene.Add<Level20.DumplingsMoveToPlate>(cooked);
            Level20.CallBackClass cb = LevelScene.Add<Level20.CallBackClass>(new GameObject("CallBackClass"), c =>
            {
                c.alive_dumplings = Enumerable.Range(0, raw).Select(i => new GameObject("d" + i, typeof(SpriteRenderer))).ToList();
                // Two plate slots; the first scenario expects the second, plated1, to be shown at
                // the end.
                c.cooked_duplings = new() { Hidden("plated0"), Hidden("plated1") };
                c.dumplings_alive = alive;
                c.dumplings_cooked = cooked;
                c.mom_donnot_put_much = Hidden("tooMany");
            });
            GameObject cat = new GameObject("cat");
            cat.transform.position = new Vector3(1, 3);
            // The dustpan is told where the cat sits, at (1, 3).
            dustpan = LevelScene.Add<Level20.DustpanCtrl>(LevelScene.Sprite("dustpan", 0, -3, 1.5f), d => d.catTran = cat.transform);
            // A trigger child of the dustpan, placed level with the paw at x 1.
            LevelScene.Sprite("targetPoint", 1, -3, 0.5f, dustpan.transform).GetComponent<BoxCollider2D>().isTrigger = true;
            GameObject paw = LevelScene.Sprite("paw", 1, -1.5f);
            // Unity reports trigger contacts only when one of the two colliders has a Rigidbody2D.
            // A gravity scale of 0 keeps the paw where it is placed.
            paw.AddComponent<Rigidbody2D>().gravityScale = 0;
            paw.GetComponent<BoxCollider2D>().isTrigger = true;
            mgr = LevelScene.Add<Level20.Mgr>(new GameObject("Mgr"), m =>
            {
                m.TwoDProgress = LevelScene.Add<TwoDProgress>(new GameObject("bar"), p => p.Mask = new GameObject("mask").transform);
                m.momAngryProgress = LevelScene.Add<TwoDProgress>(new GameObject("anger"), p => p.Mask = new GameObject("mask").transform);
                m.cookedDumplingsSpeak = Hidden("ready");
                m.momAngryGo = Hidden("angry");
                m.momAngrySpeak = Hidden("scold");
                m.xPos = new() { 0, 10 };
                m.dustpanCtrl = dustpan;
                m.catCtrl = LevelScene.Add<Level20.CatCtrl>(paw, c =>
                {
                    c.hand = paw.transform;
                    c.catTips = Hidden("catTips");
                });
            });
            LevelScene.Sprite("stove", 4, -4);
            // Nine uses of wood for calming the mother, each dropped onto the stove at (4, -4).
            Item("wood", 6, -4, EquiptType.Drag, 9, On("stove", cb.add_wood, "add_wood"));
            LevelScene.Add<Level20.BeginCtrl>(new GameObject("Begin"));
            Run(0.2f);
        }

        // Two dumplings in the pot; the dustpan pulled back from the cat's paw, mother calmed with wood, each cooked dumpling
        // tapped once it has risen.
        Fresh(20);
        Build();
        // Two taps for the two raw dumplings, just as the eleven-dumpling scenario taps eleven
        // times.
        LevelScene.Tap(dustpan.gameObject);
        LevelScene.Tap(dustpan.gameObject);
        int pulled = 0;
        // At most 900 loop rounds. Drops inside a round run 0.3 s each, so the time covered
        // varies.
        for (int f = 0; f < 900 && LevelScene.Result == GameResult.Playing; f++)
        {
            // A dustpan heading for the cat is tapped back, and each pull-back is counted.
            if (dustpan.dustpanType == Level20.DustpanType.GotoCat)
            {
                LevelScene.Tap(dustpan.gameObject);
                pulled++;
            }
            // While the anger bar shows, wood is dropped onto the stove.
            if (mgr.momAngryProgress.gameObject.activeSelf)
            {
                Drop(LevelScene.Find("wood"), new Vector3(4, -4));
            }
            // Disabled objects are skipped by FindObjectsOfType. A cooked dumpling counts as ready
            // once its collider is enabled.
            GameObject ready = Object.FindObjectsOfType<Level20.CookedDumplingsMove>().Select(c => c.gameObject)
                .FirstOrDefault(g => g.GetComponent<Collider2D>().enabled);
            if (ready != null)
            {
                Touch(ready);
            }
            Engine.Step(Frame);
        }
        Assert.True(pulled > 0);
        Assert.True(LevelScene.Find("plated1").activeSelf);
        Won();

        // Nothing put in the pot within seven seconds.
        Fresh(20);
        Build();
        // Nothing is tapped for 7 s, and defeat 2 is expected.
        Run(7f);
        Lost(2);

        // Eleven dumplings in the pot at once: mother warns at ten.
        Fresh(20);
        Build(11);
        for (int i = 0; i < 11; i++)
        {
            LevelScene.Tap(dustpan.gameObject);
        }
        // Within 1.2 s the warning must be showing, and defeat 5 is expected with no further wait.
        Run(1.2f);
        Assert.True(LevelScene.Find("tooMany").activeSelf);
        Lost(5);
    }

    [Fact]
    public void Level21CatchGreenBlocksMissRedOnes()
    {
        void Build()
        {
            LevelScene.Level("Level21", 1, 2);
            GameObject last = null;
            // Eleven blocks, one every 3 units upward. k = 2 is Red at x 0; the others are Green
            // plus k at x -3 for even k and 3 for odd k. For example, k = 3 gives Green3 at (3,
            // 9), and the last, k = 10, is Green10 at (-3, 30).
            for (int k = 0; k <= 10; k++)
            {
                last = LevelScene.Sprite(k == 2 ? "Red" : "Green" + k, k == 2 ? 0 : k % 2 == 0 ? -3 : 3, 3 * k);
                GameObject image = new GameObject("Image", typeof(RectTransform));
                image.transform.SetParent(last.transform, false);
                ((RectTransform)image.transform).sizeDelta = Vector2.one;
                last.AddComponent<Level21.BlockItem>();
                last.AddComponent<Level21.Move>();
            }
            LevelScene.Add<Level21.Mgr>(new GameObject("Mgr"), m =>
            {
                m.TwoDProgress = LevelScene.Add<TwoDProgress>(new GameObject("bar"), p => p.Mask = new GameObject("mask").transform);
                // The manager is given the highest block, Green10.
                m.lastGo = last;
            });
            GameObject me = LevelScene.Sprite("me", 0, -8);
            // The catcher is a trigger with a gravity-free body, so it stays at y -8 and reports
            // overlaps.
            me.GetComponent<BoxCollider2D>().isTrigger = true;
            me.AddComponent<Rigidbody2D>().gravityScale = 0;
            // One object serves as both the happy and the sad effect prefab.
            LevelScene.Add<Level21.Me>(me, m => m.happyEffectPre = m.sadEffectPre = new GameObject("effect"));
            Run(0.1f);
        }

        // The catcher dragged under each green block, away from the red one: ten greens fill the bar.
        Fresh(21);
        Build();
        // The mouse goes down on the catcher and one frame runs before any move, so the drag
        // starts on it.
        Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(0, -8)));
        Input.PressMouse();
        Engine.Step(Frame);
        for (int f = 0; f < 900 && LevelScene.Result == GameResult.Playing; f++)
        {
            // Targets the lowest remaining green block; the mouse moves to its x while y stays at
            // -8.
            Transform next = Object.FindObjectsOfType<Level21.BlockItem>().Select(b => b.transform)
                .Where(t => t.name.StartsWith("Green")).OrderBy(t => t.position.y).FirstOrDefault();
            if (next != null)
            {
                Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(next.position.x, -8)));
            }
            Engine.Step(Frame);
        }
        Input.ReleaseMouse();
        // The red block must still exist when the greens have filled the bar.
        Assert.NotNull(LevelScene.Find("Red"));
        Won();

        // Left in the middle: the red block lands on an empty bar.
        Fresh(21);
        Build();
        Run(7f);
        // Left in the middle, the red block is expected to be gone after 7 s.
        Assert.Null(LevelScene.Find("Red"));
        Lost(0);
    }

    [Fact]
    public void Level22ShooterSurvivesSixtySeconds()
    {
        void Build()
        {
            LevelScene.Level("Level22");
            // An inactive enemy template at y 10, falling slowly under a gravity scale of 0.02.
            GameObject enemy = LevelScene.Sprite("Enemy", 0, 10, 1.5f);
            enemy.SetActive(false);
            enemy.AddComponent<Rigidbody2D>().gravityScale = 0.02f;
            // destroyTime 999 keeps the enemy's effect from removing it during the run.
            LevelScene.Add<Level22.Effect>(enemy, e => e.destroyTime = 999);
            GameObject reward = new GameObject("reward", typeof(Level22.RewardCtrl));
            reward.SetActive(false);
            LevelScene.Add<Level22.EnemyCtrl>(enemy, e => e.rewardPre = reward);
            // An inactive trigger bullet template below the screen, with speed 30.
            GameObject bullet = LevelScene.Sprite("bullet", 0, -20, 0.5f);
            bullet.SetActive(false);
            bullet.GetComponent<BoxCollider2D>().isTrigger = true;
            LevelScene.Add<Level22.BulletCtrl>(bullet, b => b.speed = 30);
            LevelScene.Add<Level22.EnemyMgr>(new GameObject("EnemyMgr"), m => m.enemys = new() { enemy });
            LevelScene.Add<Level22.Me>(LevelScene.Sprite("me", 0, -6), m =>
            {
                // The player moves between x -5 and 5.
                m.minMaxX = new Vector2(-5, 5);
                m.bulletPres = new() { bullet };
            });
            Run(0.1f);
            // The mouse goes down on the player and one frame runs, so later mouse moves drag it.
            Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(0, -6)));
            Input.PressMouse();
            Engine.Step(Frame);
        }

        // The player kept under the lowest enemy: every enemy is shot down before it passes.
        Fresh(22);
        Build();
        // At most 1800 frames, stopping once the level leaves Playing.
        for (int f = 0; f < 60 * 30 && LevelScene.Result == GameResult.Playing; f++)
        {
            Transform lowest = Object.FindObjectsOfType<Level22.EnemyCtrl>().Select(e => e.transform)
                .OrderBy(t => t.position.y).FirstOrDefault();
            // The player follows the lowest enemy's x, or x 0 when there is none.
            Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(lowest != null ? lowest.position.x : 0, -6)));
            Engine.Step(Frame);
        }
        Won();

        // The player dragged off to the side: the first enemy falls past the bottom.
        Fresh(22);
        Build();
        // Drags the player to the left edge of its range, and defeat 0 is expected within 16 s.
        Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(-5, -6)));
        Run(16f);
        Lost(0);
    }

    [Fact]
    public void Level23ThreeQuestionQuiz()
    {
        Level23.Mgr quiz = null;
        // The first `right` options are right ones. Options(3, 7, 5) makes q3_0 to q3_4 right and
        // q3_5 and q3_6 wrong, placed from x -4.5 in 1.5 steps.
        List<GameObject> Options(int q, int count, int right)
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                GameObject o = LevelScene.Sprite("q" + q + "_" + i, i * 1.5f - 4.5f, 0);
                // Each option gets a child named Select and a TwoDButton.
                new GameObject("Select").transform.SetParent(o.transform);
                o.AddComponent<TwoDButton>();
                LevelScene.Add<Level23.SelectAnswer>(o, a => a.isRight = i < right);
                return o;
            }).ToList();
        }
        void Build()
        {
            LevelScene.Level("Level23");
            quiz = LevelScene.Add<Level23.Mgr>(new GameObject("Mgr"), m =>
            {
                m.question1 = Options(1, 2, 1);
                m.question2 = Options(2, 3, 2);
                m.question3 = Options(3, 7, 5);
                m.ConfirmBtn = LevelScene.Sprite("confirm", 0, -4).AddComponent<TwoDButton>();
                m.meDialog = new GameObject("meDialog");
                m.wrong = new GameObject("wrong");
                m.right = new GameObject("right");
                m.wrong.SetActive(false);
                m.right.SetActive(false);
            });
            Run(0.1f);
        }
        // Taps the picks in order, then confirm, then waits 2.1 s for the right or wrong mark to
        // pass.
        void Answer(int q, params int[] picks)
        {
            foreach (int i in picks)
            {
                LevelScene.Tap(LevelScene.Find("q" + q + "_" + i));
            }
            LevelScene.Tap(LevelScene.Find("confirm"));
            Run(2.1f);
        }

        // Confirm with nothing ticked does nothing; a wrong option ticked and unticked again is not counted.
        Fresh(23);
        Build();
        // No pick: the right mark stays hidden.
        Answer(1);
        Assert.False(quiz.right.activeSelf);
        // Option 1 (wrong) is tapped twice, then option 0 (right). The test expects question 2
        // next and the dialog hidden.
        Answer(1, 1, 1, 0);
        Assert.Equal(2, quiz.index);
        Assert.False(quiz.meDialog.activeSelf);
        Answer(2, 0, 1);
        Answer(3, 0, 1, 2, 3, 4);
        Won();

        // The last question needs all five right options.
        Fresh(23);
        Build();
        // Questions 1 and 2 answered with one right option each, then four of the five right
        // options on question 3.
        Answer(1, 0);
        Answer(2, 1);
        Answer(3, 0, 1, 2, 3);
        Assert.True(quiz.wrong.activeSelf);
        Lost(0);

        // Ticking again and confirming again while the right mark shows does not skip question 2.
        Fresh(23);
        Build();
        // The first confirm is not followed by a wait, so the next taps and confirm fall while the
        // right mark shows.
        LevelScene.Tap(LevelScene.Find("q1_0"));
        LevelScene.Tap(LevelScene.Find("confirm"));
        Answer(1, 0, 0);
        Assert.Equal(2, quiz.index);
        Assert.True(LevelScene.Find("q2_0").activeSelf);
    }

    [Fact]
    public void Level24LazySusanDinner()
    {
        Dinner dinner = null;
        Level24.CallBackClass cb = null;
        // Parents with worldPositionStays false, so a child keeps its local zero position under
        // its parent.
        GameObject Child(string name, Transform parent, params System.Type[] types)
        {
            GameObject go = new GameObject(name, types);
            go.transform.SetParent(parent, false);
            return go;
        }
        // A hand holds a same-named child with an Animation, which holds a food sprite.
        GameObject Hand(string name)
        {
            GameObject hand = new GameObject(name);
            Child("food", Child(name, hand.transform, typeof(Animation)).transform, typeof(SpriteRenderer));
            return hand;
        }
        // monTarget places the mother's target. The far corner (20, -20) is used in the first
        // scenario and (5, 0) in the second.
        void Build(Vector3 monTarget)
        {
            LevelScene.Level("Level24", 1, 2);
            dinner = LevelScene.Add<Dinner>(new GameObject("dinner"), d =>
            {
                d.R = 5;
                // Eight dishes 45 degrees apart fill the 360-degree table of radius 5.
                d.perAngle = 45;
                d.speed = 90;
                d.meTarget = new GameObject("meTarget").transform;
                d.meTarget.position = new Vector3(0, -4);
                d.foodsSp = Enumerable.Range(0, 8).Select(i => new Sprite()).ToList();
            });
            for (int i = 0; i < 8; i++)
            {
                // Each dish is a sprite under the table, on layer 9, with dish, food and hpBar/hp
                // children, and a Food whose id is its index.
                GameObject food = LevelScene.Sprite("food" + i, 0, 0, 1, dinner.transform);
                food.layer = 9;
                Child("dish", food.transform);
                Child("food", food.transform);
                Child("hp", Child("hpBar", food.transform).transform, typeof(SpriteRenderer));
                dinner.foods.Add(LevelScene.Add<Food>(food, f => f.id = i));
            }
            Eater Diner(string name, Vector3 target)
            {
                Eater e = LevelScene.Add<Eater>(new GameObject(name, typeof(Animation)), x =>
                {
                    x.dinner = dinner;
                    x.target = new GameObject("target");
                    x.target.transform.position = target;
                    x.hand = Hand("hand");
                    x.exclamation = x.GetComponent<Animation>();
                });
                // Each eater is disabled right after being configured.
                e.enabled = false;
                return e;
            }
            GameObject dialog = new GameObject("dialog", typeof(CanvasGroup));
            Child("InfoText", Child("Image", dialog.transform).transform, typeof(RectTransform), typeof(Text));
            Child("foodImg", dialog.transform, typeof(RectTransform), typeof(Image));
            cb = LevelScene.Add<Level24.CallBackClass>(new GameObject("CallBackClass"), c =>
            {
                c.dialog = dialog;
                c.meHand = Hand("meHand");
                c.dinner = dinner;
                c.bar = new GameObject("bar");
                c.bar2 = new GameObject("bar2");
                c.mon = Diner("mon", monTarget);
                c.uncle = Diner("uncle", new Vector3(20, 20));
                c.aunt = Diner("aunt", new Vector3(-20, 20));
            });
            // The three eaters report to the same callback class.
            cb.mon.callback = cb.uncle.callback = cb.aunt.callback = cb;
            LevelScene.Sprite("leftBtn", -4, -7);
            LevelScene.Sprite("rightBtn", 4, -7);
            // Begin gets no clip names here.
            Begin(cb.startGame);
            Run(0.2f);
        }

        // The table turned until the dish asked for is in reach, then eaten, until the bar is full.
        Fresh(24);
        Build(new Vector3(20, -20));
        // The first request is expected to start with a fixed prefix.
        Assert.StartsWith("我想吃", LevelScene.Find("InfoText").GetComponent<Text>().text);
        for (int n = 0; n < 40 && LevelScene.Result == GameResult.Playing; n++)
        {
            // The dish asked for, looked up by the callback class's targetFoodId.
            Transform dish = dinner.foods[cb.targetFoodId].transform;
            // A dish within 2.9 units of the player's seat is tapped, and 6.2 s pass before the
            // next round.
            if (Vector2.Distance(dish.position, dinner.meTarget.position) < 2.9f)
            {
                LevelScene.Tap(dish.gameObject);
                Run(6.2f);
                continue;
            }
            // Otherwise the left button is held for up to 200 frames, until the dish comes within
            // 2.9 units, then released.
            Input.SetMousePosition(LevelScene.ScreenOf(LevelScene.Find("leftBtn").transform.position));
            Input.PressMouse();
            for (int f = 0; f < 200 && Vector2.Distance(dish.position, dinner.meTarget.position) >= 2.9f; f++)
            {
                Engine.Step(Frame);
            }
            Input.ReleaseMouse();
            Engine.Step(Frame);
        }
        // The bar's x scale must reach exactly 1 when the level is won.
        Assert.Equal(1f, cb.bar.transform.localScale.x);
        Won();

        // Turning the table while mother's hand is out.
        Fresh(24);
        Build(new Vector3(5, 0));
        // Waits up to 300 frames for some eater to start eating.
        for (int f = 0; f < 300 && cb.eatingNum == 0; f++)
        {
            Engine.Step(Frame);
        }
        // Turning the table now is expected to give defeat 0 at once, with no time run.
        LevelScene.Tap(LevelScene.Find("rightBtn"));
        Lost(0);
        // The level stops there: a dish in reach tapped afterwards is not eaten.
        LevelScene.Tap(dinner.getCanEat(dinner.meTarget.position, 3).Select(c => c.GetComponent<Food>()).First(f => f.has()).gameObject);
        Assert.False(cb.meEat);
    }

    [Fact]
    public void Level25WipeTwentyPlates()
    {
        Fresh(25);
        LevelScene.Level("Level25");
        LevelScene.Animations("take_plate", "put_it_on_the_plate");
        Level25.Mgr mgr = LevelScene.Add<Level25.Mgr>(new GameObject("Mgr"),
            m => m.TwoDProgress = LevelScene.Add<TwoDProgress>(new GameObject("bar"), p => p.Mask = new GameObject("mask").transform));
        // The dirty plate sits under the table and starts inactive; its scratch area uses a grid
        // of 2.
        GameObject dirty = LevelScene.Sprite("dirty", 0, 0, 2, new GameObject("table").transform);
        dirty.SetActive(false);
        LevelScene.Add<ScratchTest>(dirty, t => t.grid = 2);
        GameObject plates = LevelScene.Sprite("plates", -4, 0);
        Level25.CallBackClass cb = LevelScene.Add<Level25.CallBackClass>(new GameObject("CallBackClass"), c =>
        {
            c.UIItem = dirty;
            c.leftPlate = plates.GetComponent<BoxCollider2D>();
            c.cloth = new GameObject("cloth");
        });
        // The plate stack takes 20 uses; its single reaction has an empty target and plays
        // take_plate.
        LevelScene.Add<EquiptNode>(plates, n =>
        {
            n.useCount = 20;
            n.currCallbackData = On("", cb.take_plate_animation, "take_plate");
        });
        Run(0.1f);
        for (int i = 0; i < 20; i++)
        {
            LevelScene.Tap(plates);
            Run(0.1f);
            // Taken plates cannot be taken again until the one in hand is put back.
            Assert.False(cb.leftPlate.enabled);
            LevelScene.Tap(plates);
            // Wipes the dirty plate: the mouse goes down at (-0.5, -0.5), then moves round the
            // square's corners to the centre, with one frame per point.
            Input.SetMousePosition(LevelScene.ScreenOf(new Vector3(-0.5f, -0.5f)));
            Input.PressMouse();
            foreach (Vector3 p in new[] { new Vector3(0.5f, -0.5f), new Vector3(0.5f, 0.5f), new Vector3(-0.5f, 0.5f), Vector3.zero })
            {
                Engine.Step(Frame);
                Input.SetMousePosition(LevelScene.ScreenOf(p));
            }
            Input.ReleaseMouse();
            Run(0.2f);
            // Each wiped plate adds a child under the table: after the first, the table holds 2
            // children (the dirty plate and one wiped plate).
            Assert.Equal(i + 2, LevelScene.Find("table").transform.childCount);
            // Each plate adds 0.05 to the bar, so 20 plates give 1.0 within three decimals.
            Assert.Equal((i + 1) * 0.05f, mgr.TwoDProgress.currentPercent, 3);
        }
        // After the twentieth plate the stack is expected to be inactive.
        Assert.False(plates.activeSelf);
        Run(1f);
        Won();
    }

    [Fact]
    public void Level26TapHundredFireworks()
    {
        Fresh(26);
        LevelScene.Level("Level26");
        GameObject bursts = new GameObject("bursts");
        GameObject burst = new GameObject("burst");
        burst.transform.SetParent(bursts.transform);
        burst.SetActive(false);
        // An inactive burst template under bursts, holding one particle prefab.
        LevelScene.Add<Level26.FireworksItem>(burst, b => b.prefabs = new[] { new GameObject("sparks", typeof(ParticleSystem)) });
        GameObject rocket = LevelScene.Sprite("rocket", 0, -9);
        rocket.SetActive(false);
        // A negative gravity scale makes the rocket rise from y -9.
        rocket.AddComponent<Rigidbody2D>().gravityScale = -0.3f;
        LevelScene.Add<Level26.UIFireworkItem>(rocket, u =>
        {
            u.firework = bursts.transform;
            u.sp1 = u.sp2 = rocket.GetComponent<SpriteRenderer>();
        });
        LevelScene.Add<Level26.Mgr>(new GameObject("Mgr"), m =>
        {
            m.uIfireWorks = new() { rocket };
            // Two launch points at x -2 and x 2, both at y -8.
            m.poses = new() { new GameObject("left").transform, new GameObject("right").transform };
            m.poses[0].position = new Vector3(-2, -8);
            m.poses[1].position = new Vector3(2, -8);
            m.TwoDProgress = LevelScene.Add<TwoDProgress>(new GameObject("bar"), p => p.Mask = new GameObject("mask").transform);
        });
        // A click with the mouse is not a touch.
        Run(1f);
        LevelScene.Tap(Object.FindObjectOfType<Level26.UIFireworkItem>().gameObject);
        Assert.Null(Object.FindObjectOfType<Level26.FireworksItem>());
        int taps = 0;
        for (int f = 0; f < 1800 && LevelScene.Result == GameResult.Playing; f++)
        {
            // Picks one active rocket, in a fixed order by instance id.
            Level26.UIFireworkItem up = Object.FindObjectsOfType<Level26.UIFireworkItem>().OrderBy(u => u.GetInstanceID()).LastOrDefault();
            if (up == null)
            {
                Engine.Step(Frame);
                continue;
            }
            Touch(up.gameObject);
            // A touched rocket must be inactive by the end of that frame.
            Assert.False(up.gameObject.activeSelf);
            taps++;
        }
        // One per cent a tap, added in float: a hundred of them fall just short of 1, so the 101st tap fills the bar.
        Assert.Equal(101, taps);
        Assert.NotNull(Object.FindObjectOfType<Level26.FireworksItem>());
        Won();
    }

    [Fact]
    public void Level28MatchCardPairs()
    {
        Fresh(28);
        LevelScene.Level("Level28");
        // One back sprite is shared by every card, so assertions can compare against it.
        Sprite back = new Sprite();
        GameObject counter = new GameObject("fuCounter", typeof(SpriteRenderer));
        new GameObject("TextBG").transform.SetParent(counter.transform);
        // The counter's text background starts hidden, and its count text starts at "0".
        counter.transform.GetChild(0).gameObject.SetActive(false);
        new GameObject("count", typeof(RectTransform), typeof(Text)).transform.SetParent(counter.transform);
        counter.GetComponentInChildren<Text>().text = "0";
        GameObject fu = new GameObject("fu", typeof(SpriteRenderer));
        fu.SetActive(false);
        LevelScene.Add<Level28.RewardItem>(fu, r => r.targetPos = counter.transform);
        LevelScene.Add<Level28.RewardItemMgr>(new GameObject("RewardItemMgr"), r => r.rewardItems = new() { fu });
        GameObject cards = new GameObject("cards", typeof(GridLayout));
        // Three card prefabs, each with its own face sprite, parked inactive at y 20.
        LevelScene.Add<Level28.CardItemMgr>(cards, m => m.cardItemPres = new[] { "cardA", "cardB", "cardC" }.Select(n =>
        {
            GameObject c = LevelScene.Sprite(n, 0, 20);
            c.GetComponent<SpriteRenderer>().sprite = new Sprite();
            c.SetActive(false);
            LevelScene.Add<Level28.CardItemCtrl>(c, k => k.backCard = back);
            return c;
        }).ToList());
        Run(0.1f);
        // Groups the dealt cards by name, so each group is a pair made from one prefab; three
        // groups are expected.
        Level28.CardItemCtrl[][] pairs = cards.GetComponentsInChildren<Level28.CardItemCtrl>().GroupBy(c => c.name)
            .Select(g => g.ToArray()).ToArray();
        Assert.Equal(3, pairs.Length);
        // Every first card of a pair starts face down.
        Assert.All(pairs, p => Assert.Equal(back, p[0].GetComponent<SpriteRenderer>().sprite));

        // Two different cards turn back over.
        LevelScene.Tap(pairs[0][0].gameObject);
        LevelScene.Tap(pairs[1][0].gameObject);
        Run(2.5f);
        // Two different cards are turned face down again within 2.5 s, and neither is marked
        // right.
        Assert.Equal(back, pairs[0][0].GetComponent<SpriteRenderer>().sprite);
        Assert.False(pairs[1][0].isRight);

        foreach (Level28.CardItemCtrl[] pair in pairs)
        {
            LevelScene.Tap(pair[0].gameObject);
            LevelScene.Tap(pair[1].gameObject);
            Run(1.2f);
            Assert.True(pair[0].isRight && pair[1].isRight);
        }
        Run(1f);
        // One reward per matched pair: three pairs give "3".
        Assert.Equal("3", counter.GetComponentInChildren<Text>().text);
        Won();
    }

    [Fact]
    public void Level29StayingUpUntilMidnight()
    {
        Level29.Mgr mgr = null;
        void Build()
        {
            LevelScene.Level("Level29");
            LevelScene.Animations("mom_comb_bookshelf", "eat_fruit", "pour_tea", "drink_tea", "Speak", "me_play_lamp");
            mgr = LevelScene.Add<Level29.Mgr>(new GameObject("Mgr"), m =>
            {
                m.clock = LevelScene.Add<Clock>(new GameObject("clock"), c =>
                {
                    c.hourTransform = new GameObject("hour").transform;
                    c.minuteTransform = new GameObject("minute").transform;
                });
                m.windowFinish = new GameObject("windowFinish");
                m.endSpeakGo = new GameObject("endSpeak");
                m.naiCollider = new GameObject("nai");
                m.windowFinish.SetActive(false);
                m.endSpeakGo.SetActive(false);
            });
            Level29.CallBackClass cb = LevelScene.Add<Level29.CallBackClass>(new GameObject("CallBackClass"));
            // Click items with an empty target name; `uses` caps how often each can be tapped.
            EquiptNode Act(string name, float x, int uses, UnityAction<string, RaycastHit2D, EquiptNode> end, string clip)
            {
                return Item(name, x, 0, EquiptType.Click, uses, On("", end, clip));
            }
            Act("comb", -6, 4, cb.mom_comb_bookshelf, "mom_comb_bookshelf");
            Act("fruit", -4, 1, cb.eat_fruit, "eat_fruit");
            Act("speak", -2, 9, cb.Speak, "Speak");
            Act("lamp", 0, 2, cb.me_play_lamp, "me_play_lamp");
            cb.cup = Act("cup", 2, 3, cb.drink_tea, "drink_tea").gameObject;
            cb.teapotCollider = Act("teapot", 4, 2, cb.pour_tea, "pour_tea").gameObject;
            cb.teapotLastCollider = Act("teapotLast", 6, 1, cb.pour_tea, "pour_tea").gameObject;
            // Only the first teapot gets a start listener, pour_tea_start.
            cb.teapotCollider.GetComponent<EquiptNode>().currCallbackData.playAnimationStartEvent.AddListener(cb.pour_tea_start);
            cb.cup.SetActive(false);
            // The cup and the last teapot start hidden.
            cb.teapotLastCollider.SetActive(false);
            Run(0.1f);
        }
        // Taps each named object, with 0.2 s after each tap.
        void Do(params string[] names)
        {
            foreach (string name in names)
            {
                LevelScene.Tap(LevelScene.Find(name));
                Run(0.2f);
            }
        }

        // Combing four times, the fruit, three cups of tea (the third from the last pour), one talk and one lamp: 8:00 to 12:00.
        Fresh(29);
        Build();
        Do("comb", "comb", "comb", "comb", "fruit", "speak", "speak", "lamp");
        // After these eight taps the clock must read 11.
        Assert.Equal(11, mgr.clock.hour);
        Do("teapot", "cup", "teapot", "cup");
        // After two pours, its two uses, the teapot is expected to be gone.
        Assert.Null(LevelScene.Find("teapot"));
        Do("teapotLast", "cup");
        // The last pour and the cup bring the clock to 12, and the closing speech shows.
        Assert.Equal(12, mgr.clock.hour);
        Assert.True(mgr.endSpeakGo.activeSelf);
        Run(3f);
        Assert.True(mgr.windowFinish.activeSelf);
        Won();

        // The lamp played twice.
        Fresh(29);
        Build();
        // The lamp has two uses; using both gives defeat 0.
        Do("lamp", "lamp");
        Lost(0);
    }
}
