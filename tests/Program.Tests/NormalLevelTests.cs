/*
 * Plays each Normal-mode level from its intro to its result window. Every test builds GameObjects
 * in the layout the level's scene would hold, wires the level's CallbackClass methods into
 * CallbackData events, and then drives taps and drags through LevelScene. Each test advances time
 * with Run and finishes with Ends, which checks the result, the window, the message and, after a
 * victory, the unlock and save. Each build calls Scene before creating anything else. Tests with
 * several outcomes wrap the build in a local Build function and call Restart between runs, so each
 * outcome starts from a new scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Normal mode's levels, each built as its scene would hold it and played to its result.
/// </summary>
public class NormalLevelTests : GameTest
{
    /// <summary>The level picked in the Normal mode, its LevelMgr, and GameAnimationMgr playing its intro.</summary>
    static GameAnimationMgr Scene(int index, string level, int defeats, params string[] clips)
    {
        // Selects the Normal game type and the level's index before the level manager is created
        // in the next steps.
        LevelScene.Services(GameType.Normal, index);
        // Marks exactly this level as the furthest unlocked, so a victory must raise it to index +
        // 1 (for example 3 to 4 for Level1006), which Ends checks.
        StaticConstVariable.gameData.normalUnlockLevel = index;
        // defeats matches the defeat results a test can reach: Level1006 and Level2002 pass 2 and
        // reach GameDefeat1, while the others pass 1.
        LevelScene.Level(level, 1, defeats);
        // The clip names given here are the states the tests later expect on mAnimator, such as
        // godidle or monster_idle.
        GameAnimationMgr anim = LevelScene.Animations(clips);
        // Lets the intro play, so listeners added to playAnimationEndEvent (StartGame, Begin,
        // StartAni) run once it ends.
        anim.isPlayBegin = true;
        return anim;
    }

    /// <summary>A CallbackData entry as the inspector holds it: its target, result, clips and (empty) events.</summary>
    static CallbackData On(string target, GameResult result = GameResult.None, params string[] clips)
    {
        // Every event object is created new, so tests can call AddListener on any entry without a
        // null check, and no two entries share listeners.
        return new CallbackData
        {
            targetName = target,
            gameResult = result,
            animationClipName = clips.ToList(),
            playAnimationEndEvent = new PlayAnimationEndEvent2(),
            playAnimationStartEvent = new PlayAnimationEndEvent2(),
            onclikEvent = new OnclikEvent2(),
            finishEvent = new FinishEvent2(),
            triggerEvent = new FinishEvent2()
        };
    }

    /// <summary>A scene item (EquiptNode) with its inspector values; the first entry is its tap or bag entry.</summary>
    static EquiptNode Item(string name, float x, float y, EquiptType type, int uses, Transform parent, params CallbackData[] data)
    {
        // Scale 1 under the given parent; parent may be null, which leaves the item at the scene
        // root as agui, phone and card are.
        return LevelScene.Add<EquiptNode>(LevelScene.Sprite(name, x, y, 1, parent), e =>
        {
            e.equiptType = type;
            e.useCount = uses;
            e.callbackDataList = data.ToList();
            // The first entry is active at start: it holds the tap or bag behaviour, and later
            // entries hold drop targets such as agui or windowL.
            e.currCallbackData = data.FirstOrDefault();
        });
    }

    /// <summary>
    /// Builds a bare named node, used where a level looks up children by name (open, closed, angry
    /// icons, hand0 to hand2).
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays is false, so the child keeps a zero local position under its parent.
        go.transform.SetParent(parent, false);
        // Inactive children stand for nodes a level shows later, such as the open bag or the pens.
        go.SetActive(active);
        return go;
    }

    /// <summary>Drops the item's bag slot on a scene object.</summary>
    static void Use(EquiptNode item, GameObject target)
    {
        // Drags from the first bag slot, so the item must already be in the bag (a UIDrag item
        // tapped first) or this index fails; the drop point is the target's screen position.
        EventSystem.Drag(item.uiEquiptNodes[0].gameObject, Vector2.zero, LevelScene.ScreenOf(target.transform.position));
        // 0.3 s lets the drop's callbacks fire before the test checks the scene.
        Run(0.3f);
    }

    /// <summary>Drags a scene item onto a scene object and lets its clips play.</summary>
    static void Drop(GameObject item, GameObject target)
    {
        // Moves the scene item itself to the target's world position, unlike Use, which starts
        // from a bag slot.
        LevelScene.Drag(item, target.transform.position);
        Run(0.3f);
    }

    /// <summary>The result reached its window with its message; a victory unlocks the next level and is saved.</summary>
    static void Ends(GameResult result, string message, int index = 0, string level = null)
    {
        // Waits 1.5 s so the result window has time to open after the last clip.
        Run(1.5f);
        Assert.Equal(result, LevelScene.Result);
        // A non-null level name means a victory is expected; defeat checks pass none and expect
        // the DefeatWindow.
        Assert.True(LevelScene.Shown(level != null ? WindowType.VictoryWindow : WindowType.DefeatWindow));
        // The message follows the result, as in "victory 0" for Victory0 or "defeat 1" for
        // GameDefeat1.
        Assert.Equal(message, LevelScene.Find("InfoText").GetComponent<Text>().text);
        if (level != null)
        {
            // Scene set the unlock to index, so a win on index 1 must leave it at 2.
            Assert.Equal(index + 1, StaticConstVariable.gameData.normalUnlockLevel);
            Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(level));
        }
    }

    [Fact]
    public void Level1002StudentsShowTheirAnswersOnTheSecondScreen()
    {
        GameAnimationMgr anim = Scene(1, "Level1002", 1, "copy");
        // Two camera stops: x 0 for the first screen and x 6 for the second, where the student and
        // paper sit.
        LevelScene.Add<Level1002.Mgr>(new GameObject("Mgr"), m => m.xlist = new List<float> { 0, 6 });
        Level1002.CallBackClass cb = new GameObject("CallBack").AddComponent<Level1002.CallBackClass>();
        // Begin runs when the intro clip ends, starting the level.
        anim.playAnimationEndEvent.AddListener(cb.Begin);
        Transform room = new GameObject("room").transform;
        CallbackData stu = On("");
        // clickStu runs on the student's tap and is what reveals the hidden answer.
        stu.triggerEvent.AddListener(cb.clickStu);
        EquiptNode student = Item("stu1", 6, 1, EquiptType.Click, 9, Child("students", room).transform, stu);
        GameObject paper = LevelScene.Sprite("paper", 6, -3);
        // The answer starts hidden and carries the win: dropping it on paper plays copy and gives
        // Victory0.
        EquiptNode answer = Item("answer_stu1", 5, 3, EquiptType.Drag, 1, Child("triggerNode", room).transform, On("paper", GameResult.Victory0, "copy"));
        answer.gameObject.SetActive(false);
        Run(0.2f);

        // RightBrn moves the camera; 1.1 s is enough for it to reach the x 6 stop, after which
        // LeftBtn must exist.
        LevelScene.TapUI("RightBrn");
        Run(1.1f);
        Assert.Equal(6, Camera.main.transform.position.x, 3);
        Assert.NotNull(LevelScene.Find("LeftBtn"));
        // The student at x 6 is tapped only once the camera is there.
        LevelScene.Tap(student.gameObject);
        Assert.True(answer.gameObject.activeSelf);
        Drop(answer.gameObject, paper);
        Ends(GameResult.Victory0, "victory 0", 1, "Level1002");
    }

    [Fact]
    public void Level1005StudentsShowTheirAnswersAfterTheGodAppears()
    {
        GameAnimationMgr anim = Scene(2, "Level1005", 1, "godidle", "pray");
        Level1005.CallBackClass cb = new GameObject("CallBack").AddComponent<Level1005.CallBackClass>();
        // StartGame is hooked to the intro's end, the same way Begin is in Level1002.
        anim.playAnimationEndEvent.AddListener(cb.StartGame);
        Transform room = new GameObject("room").transform;
        CallbackData stu = On("");
        stu.triggerEvent.AddListener(cb.clickStu);
        EquiptNode student = Item("stu2", -1, 1, EquiptType.Click, 9, Child("students", room).transform, stu);
        // The god is a plain sprite held by the callback class, and the answer's drop entry
        // targets it by name.
        cb.godTirgger = LevelScene.Sprite("god", 1, -3);
        EquiptNode answer = Item("answer_stu2", 1, 3, EquiptType.Drag, 1, Child("triggerNode", room).transform, On("god", GameResult.Victory0, "pray"));
        answer.gameObject.SetActive(false);
        Run(0.2f);

        // The first intro clip is still playing after 0.2 s, so godidle is the current state.
        Assert.Equal("godidle", anim.mAnimator.currentStateName);
        LevelScene.Tap(student.gameObject);
        // Dropping the revealed answer on the god plays pray and ends with Victory0.
        Drop(answer.gameObject, cb.godTirgger);
        Ends(GameResult.Victory0, "victory 0", 2, "Level1005");
    }

    [Fact]
    public void Level1006CartoonBookGetsThePhoneAndThreeQuickTapsAngerAguiOrXiaodong()
    {
        // Filled by Build on each run, so every outcome works on the objects of its own fresh
        // scene.
        EquiptNode agui = null, xiaodong = null, book = null, bag = null;
        Level1006.CallBackClass cb = null;
        // Builds the whole level; it is called once per outcome, with Restart between calls.
        void Build()
        {
            GameAnimationMgr anim = Scene(3, "Level1006", 2, "give_book");
            LevelScene.Add<Level1006.Mgr>(new GameObject("Mgr"), m => m.xlist = new List<float> { 0, 6 });
            cb = new GameObject("CallBack").AddComponent<Level1006.CallBackClass>();
            anim.playAnimationEndEvent.AddListener(cb.StartGame);
            Transform room = new GameObject("room").transform;
            // The opened bag's nodes live under animNode/bag_green and are separate from the
            // tappable bag under bags.
            Transform animBag = Child("bag_green", Child("animNode", room).transform).transform;
            Child("open", animBag, false);
            CallbackData take = On("");
            // Tapping the book calls clickCartoonBook, which the test expects to hide the scene
            // book once it is taken.
            take.onclikEvent.AddListener(cb.clickCartoonBook);
            CallbackData give = On("agui", GameResult.None, "give_book");
            // When give_book ends on agui, cartoonBookToAgui runs and the phone is then expected
            // to be visible.
            give.playAnimationEndEvent.AddListener(cb.cartoonBookToAgui);
            // UIDrag with two entries: the first is the tap that takes the book, the second is the
            // drop on agui.
            book = Item("cartoon_book", -1, -2, EquiptType.UIDrag, 1, animBag, take, give);
            book.gameObject.SetActive(false);
            Child("pens", animBag, false);
            Child("closed", animBag);
            cb.cartoonBook = book.gameObject;
            CallbackData open = On("");
            open.triggerEvent.AddListener(cb.openBag);
            bag = Item("bag_green", -1, -2, EquiptType.Click, 1, Child("bags", room).transform, open);
            CallbackData[] angry = { On(""), On("") };
            angry[0].triggerEvent.AddListener(cb.clickAgui);
            angry[1].triggerEvent.AddListener(cb.clickXiaodong);
            // Use counts of 99 let the characters be tapped repeatedly without running out.
            agui = Item("agui", 1, 1, EquiptType.Click, 99, null, angry[0]);
            xiaodong = Item("xiaodong", 6, 1, EquiptType.Click, 99, null, angry[1]);
            foreach (EquiptNode n in new[] { agui, xiaodong })
            {
                // Each character gets an angry node with three hidden icons.
                Transform icons = Child("angry", n.transform).transform;
                for (int i = 0; i < 3; i++)
                {
                    Child("icon", icons, false);
                }
            }
            // The phone is hidden until the book reaches agui; tapping it is the winning step.
            cb.phone = Item("phone", 1, 3, EquiptType.Click, 1, null, On("", GameResult.Victory0)).gameObject;
            cb.phone.SetActive(false);
            Run(0.2f);
        }

        Build();
        // First outcome: open the bag, take the book, give it to agui, then tap the phone.
        LevelScene.Tap(bag.gameObject);
        Assert.True(book.gameObject.activeSelf);
        // Opening the bag removes the closed node, so a lookup for it finds nothing.
        Assert.Null(LevelScene.Find("closed"));
        LevelScene.Tap(book.gameObject);
        Assert.False(cb.cartoonBook.activeSelf);
        Use(book, agui.gameObject);
        Assert.True(cb.phone.activeSelf);
        LevelScene.Tap(cb.phone);
        Ends(GameResult.Victory0, "victory 0", 3, "Level1006");

        // Second outcome: the 1.6 s pause between two pairs of taps keeps the game going after
        // four taps, and the fifth tap ends it with defeat 0, so only three taps close together
        // anger agui.
        Restart();
        Build();
        LevelScene.Tap(agui.gameObject);
        LevelScene.Tap(agui.gameObject);
        Run(1.6f);
        LevelScene.Tap(agui.gameObject);
        LevelScene.Tap(agui.gameObject);
        // Four taps split by the pause must not end the level.
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        LevelScene.Tap(agui.gameObject);
        Ends(GameResult.GameDefeat0, "defeat 0");

        // Third outcome: xiaodong stands at x 6, so the camera moves there first, and three quick
        // taps give defeat 1.
        Restart();
        Build();
        LevelScene.TapUI("RightBrn");
        Run(1.1f);
        for (int i = 0; i < 3; i++)
        {
            LevelScene.Tap(xiaodong.gameObject);
        }
        Ends(GameResult.GameDefeat1, "defeat 1");
    }

    [Fact]
    public void Level1007BallBreaksTheWindowAndTheCardTransformsLlsOnceTheMonsterIsOut()
    {
        GameAnimationMgr anim = Scene(4, "Level1007", 1, "throw_ball", "lls_henshin", "fight");
        // The same two camera stops as the other two-screen levels; mgr is kept so the throw can
        // move the screen.
        Level1007.Mgr mgr = LevelScene.Add<Level1007.Mgr>(new GameObject("Mgr"), m => m.xlist = new List<float> { 0, 6 });
        Level1007.CallBackClass cb = new GameObject("CallBack").AddComponent<Level1007.CallBackClass>();
        anim.playAnimationEndEvent.AddListener(cb.StartGame);
        Transform room = new GameObject("room").transform;
        Transform animBag = Child("bag_brown", Child("animNode", room).transform).transform;
        Child("open", animBag, false);
        CallbackData take = On("");
        take.onclikEvent.AddListener(cb.clickBall);
        CallbackData thrown = On("windowL", GameResult.None, "throw_ball");
        thrown.playAnimationEndEvent.AddListener(cb.clickWindowL);
        // After the ball hits the window, clickWindowL runs and the screen moves to the second
        // stop.
        thrown.playAnimationEndEvent.AddListener((a, h, n) => mgr.MoveScreen2(2));
        EquiptNode ball = Item("ball", -1, -2, EquiptType.UIDrag, 1, animBag, take, thrown);
        ball.gameObject.SetActive(false);
        Child("closed", animBag);
        cb.ball = ball.gameObject;
        CallbackData open = On("");
        open.triggerEvent.AddListener(cb.openBag);
        EquiptNode bag = Item("bag_brown", -1, -2, EquiptType.Click, 1, Child("bags", room).transform, open);
        CallbackData henshin = On("lls");
        henshin.triggerEvent.AddListener(cb.llsHenShine);
        // The card's first entry is its tap into the bag; its second transforms lls through
        // llsHenShine.
        EquiptNode card = Item("card", 1, -2, EquiptType.UIDrag, 1, null, On(""), henshin);
        GameObject window = LevelScene.Sprite("windowL", 0, 3);
        GameObject lls = LevelScene.Sprite("lls", -1, 1);
        // The monster's tap plays fight and wins, but only after the card has been used.
        EquiptNode monster = Item("monster", 6, 2, EquiptType.Click, 1, null, On("", GameResult.Victory0, "fight"));
        Run(0.2f);

        LevelScene.Tap(bag.gameObject);
        LevelScene.Tap(ball.gameObject);
        Assert.False(cb.ball.activeSelf);
        LevelScene.Tap(card.gameObject);
        // Used before the monster is out, the card does not transform lls and stays in the bag as
        // a single slot.
        Use(card, lls);
        Assert.Single(card.uiEquiptNodes);
        Use(ball, window);
        // The thrown ball brings the monster out, so its idle state is current.
        Assert.Equal("monster_idle", anim.mAnimator.currentStateName);
        Run(1f);
        // After a second the camera reaches x 6, and RightBrn is gone because this is the last
        // stop.
        Assert.Equal(6, Camera.main.transform.position.x, 3);
        Assert.Null(LevelScene.Find("RightBrn"));
        LevelScene.TapUI("LeftBtn");
        Run(1.1f);
        // With the monster out, the same drop now uses the card up: the bag slot is gone and lls
        // is in its fighting state.
        Use(card, lls);
        Assert.Empty(card.uiEquiptNodes);
        Assert.Equal("fighting_idle", anim.mAnimator.currentStateName);
        LevelScene.TapUI("RightBrn");
        Run(1.1f);
        LevelScene.Tap(monster.gameObject);
        Ends(GameResult.Victory0, "victory 0", 4, "Level1007");
    }

    /// <summary>An entry that plays one clip on a drop, with the level's start and end events.</summary>
    static CallbackData Clip(string target, string clip, UnityAction<string, RaycastHit2D, EquiptNode> start, UnityAction<string, RaycastHit2D, EquiptNode> end, GameResult result = GameResult.None)
    {
        // Either listener may be null, and only the ones given are added.
        CallbackData d = On(target, result, clip);
        if (start != null)
        {
            d.playAnimationStartEvent.AddListener(start);
        }
        if (end != null)
        {
            d.playAnimationEndEvent.AddListener(end);
        }
        return d;
    }

    [Fact]
    public void Level2001TapeAndBottleMakeAGunWhoseBulletHitsTheMonster()
    {
        // Two clips: make_gun for building the gun and fire for shooting.
        GameAnimationMgr anim = Scene(5, "Level2001", 1, "make_gun", "fire");
        Level2001.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2001.CallBackClass>();
        GameObject bottle = LevelScene.Sprite("bottle", 1, -2);
        GameObject place = LevelScene.Sprite("gun_pos", -1, 2);
        CallbackData put = On("gun_pos");
        put.triggerEvent.AddListener(cb.put_gun_to_pos);
        // Two uses for two steps: the first entry turns tape and bottle into a gun, and the second
        // places the gun at gun_pos.
        EquiptNode maker = Item("tape_gun", -1, -2, EquiptType.Drag, 2, null, Clip("bottle", "make_gun", cb.make_gun_start, cb.make_gun), put);
        // The tape and gun are children of the item; make_gun is expected to swap which of them is
        // shown.
        cb.tape = Child("tape", maker.transform);
        cb.gun = Child("gun", maker.transform, false);
        cb.bottle = bottle;
        // A small bullet template, kept hidden, that GunCtrl takes as bulletPre.
        GameObject bullet = LevelScene.Sprite("bullet", 0, 0, 0.2f);
        bullet.SetActive(false);
        // A trigger collider and a Rigidbody2D with no gravity let the bullet fly straight right
        // and report overlaps rather than bounce.
        bullet.GetComponent<BoxCollider2D>().isTrigger = true;
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<BulletCtrl>().dir = Vector3.right;
        GunCtrl gun = LevelScene.Add<GunCtrl>(new GameObject("gunCtrl"), g =>
        {
            g.bulletPre = bullet;
            // Shots start from gun_pos at (-1, 2), and the bullet moving right reaches the monster
            // at (0.5, 2).
            g.initPos = place.transform;
        });
        CallbackData shot = Clip("", "fire", null, cb.fire);
        // When the fire clip ends, cb.fire runs and GunCtrl fires a bullet, which is what ends the
        // level.
        shot.playAnimationEndEvent.AddListener((a, h, n) => gun.Fire());
        cb.fireTrigger = Item("fire", 1, 0, EquiptType.Click, 1, null, shot).gameObject;
        cb.fireTrigger.SetActive(false);
        LevelScene.Sprite("monster", 0.5f, 2);
        Run(0.2f);

        // The first drop uses the bottle entry: the gun appears and the bottle is hidden.
        Drop(maker.gameObject, bottle);
        Assert.True(cb.gun.activeSelf);
        Assert.False(bottle.activeSelf);
        // The second drop uses the gun_pos entry, after which the fire trigger appears.
        Drop(maker.gameObject, place);
        Assert.True(cb.fireTrigger.activeSelf);
        LevelScene.Tap(cb.fireTrigger);
        // Tapping fire hides the gun before the bullet lands.
        Assert.False(cb.gun.activeSelf);
        Ends(GameResult.Victory0, "victory 0", 5, "Level2001");
    }

    [Fact]
    public void Level2002PencilWeaponHitsFiveSheepOrFiveEscape()
    {
        // Filled by each Build, so both outcomes use the weapon of their own scene.
        EquiptNode weapon = null;
        void Build()
        {
            GameAnimationMgr anim = Scene(6, "Level2002", 2, "make_weapon");
            Level2002.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2002.CallBackClass>();
            new GameObject("Mgr").AddComponent<Level2002.Mgr>();
            GameObject sheep = LevelScene.Sprite("sheepPre", 0, 2);
            sheep.SetActive(false);
            // The sheep template needs an Animator and a SheepCtrl before SheepManager spawns
            // copies of it.
            sheep.AddComponent<Animator>();
            sheep.AddComponent<Level2002.SheepCtrl>();
            LevelScene.Add<Level2002.SheepManager>(new GameObject("SheepManager"), m => m.sheepPre = sheep);
            cb.eraser = LevelScene.Sprite("eraser", 1, -2);
            // Dropping the pencil on the eraser plays make_weapon, after which the weapon is
            // expected to be visible.
            cb.pencil = Item("pencil", -1, -2, EquiptType.Drag, 1, null, Clip("eraser", "make_weapon", cb.make_weapon_start, cb.make_weapon)).gameObject;
            CallbackData hit = On("sheep");
            hit.triggerEvent.AddListener(cb.pencilHitSheep);
            // 99 uses let the weapon be thrown at sheep again and again.
            weapon = Item("weapon", 0, -3, EquiptType.Drag, 99, null, hit);
            weapon.gameObject.SetActive(false);
            cb.weapon = weapon.gameObject;
            Run(0.2f);
            Drop(cb.pencil, cb.eraser);
            Assert.True(weapon.gameObject.activeSelf);
            // 2.5 s gives SheepManager time to spawn the first sheep.
            Run(2.5f);
        }

        Build();
        // Victory: five hits, each followed by 1.3 s so the next sheep appears before the next
        // drop.
        for (int i = 0; i < 5; i++)
        {
            Drop(weapon.gameObject, LevelScene.Find("sheep"));
            Run(1.3f);
        }
        Ends(GameResult.Victory0, "victory 0", 6, "Level2002");

        Restart();
        Build();
        // Defeat: the next sheep is sent HideMe five times, 2 s apart, so five escape and the
        // result is defeat 1.
        for (int i = 0; i < 5; i++)
        {
            LevelScene.Find("sheep").SendMessage("HideMe");
            Run(2f);
        }
        Ends(GameResult.GameDefeat1, "defeat 1");
        // Two more seconds later no sheep is left, so spawning has stopped after the defeat.
        Run(2f);
        Assert.Null(LevelScene.Find("sheep"));
    }

    [Fact]
    public void Level2003KeyOpensTheBox()
    {
        Scene(7, "Level2003", 1, "open_box");
        Level2003.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2003.CallBackClass>();
        cb.box = LevelScene.Sprite("box", 1, 1);
        // A single drop of the key on the box plays open_box and wins.
        EquiptNode key = Item("key", -1, -2, EquiptType.Drag, 1, null, Clip("box", "open_box", null, cb.openBox, GameResult.Victory0));
        Run(0.2f);

        Drop(key.gameObject, cb.box);
        Assert.False(cb.box.activeSelf);
        Ends(GameResult.Victory0, "victory 0", 7, "Level2003");
    }

    [Fact]
    public void Level2004PencilAndEraserMakeTheWeaponThatOpensTheBox()
    {
        Scene(8, "Level2004", 1, "make_weapon", "open_box");
        Level2004.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2004.CallBackClass>();
        cb.box = LevelScene.Sprite("box", 1, 1);
        cb.eraser = LevelScene.Sprite("eraser", 1, -2);
        cb.pencil = Item("pencil", -1, -2, EquiptType.Drag, 1, null, Clip("eraser", "make_weapon", cb.make_weapon_start, cb.make_weapon)).gameObject;
        // The weapon starts hidden and holds the win; make_weapon is expected to reveal it and
        // hide the eraser.
        cb.weapon = Item("weapon", 0, -3, EquiptType.Drag, 1, null, Clip("box", "open_box", cb.openBox_start, null, GameResult.Victory0)).gameObject;
        cb.weapon.SetActive(false);
        Run(0.2f);

        Drop(cb.pencil, cb.eraser);
        Assert.False(cb.eraser.activeSelf);
        Drop(cb.weapon, cb.box);
        Assert.False(cb.box.activeSelf);
        Ends(GameResult.Victory0, "victory 0", 8, "Level2004");
    }

    [Fact]
    public void Level2005ItemsCombineIntoTheSpitballAndTheBasketballBoard()
    {
        // The clip names cover every combining step and the final shot.
        Scene(9, "Level2005", 1, "knife_book", "pencil_eraser", "pencil_book", "type_brokenBook", "type_basketballBoardFinish", "shoot");
        Level2005.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2005.CallBackClass>();
        GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }
        cb.book = LevelScene.Sprite("book", -2, 0);
        cb.eraser = LevelScene.Sprite("eraser", -1, 0);
        cb.books_broken = Hidden(LevelScene.Sprite("books_broken", 0, 0));
        cb.type_basketBoard_trigger = Hidden(LevelScene.Sprite("trigger", 1, 0));
        cb.basketball_board = Hidden(LevelScene.Sprite("basketball_board", 0, 3));
        cb.basketball_board_pencil = Hidden(LevelScene.Sprite("board_pencil", 0, 3));
        // The pencilled board begins hidden with its collider off.
        cb.basketball_board_pencil.GetComponent<Collider2D>().enabled = false;
        cb.basketballFinish_type = Hidden(new GameObject("finish_type"));
        cb.knife = Item("knife", -2, -4, EquiptType.Drag, 1, null, Clip("book", "knife_book", cb.knife_book_start, cb.knife_book)).gameObject;
        CallbackData combine = Clip("eraser", "pencil_eraser", cb.pencil_eraser_start, cb.pencil_eraser);
        GameState whileCombining = GameState.GameStart;
        // Records the game state at the moment the pencil and eraser clip starts.
        combine.playAnimationStartEvent.AddListener((c, h, n) => whileCombining = StaticConstVariable.baseLevelMgr.GameState);
        cb.pencil = Item("pencil", -1, -4, EquiptType.Drag, 1, null, combine).gameObject;
        // Two uses, one per entry: the first drop fixes the broken books, and the second finishes
        // the board through the trigger.
        cb.type = Item("type", 0, -4, EquiptType.Drag, 2, null, Clip("books_broken", "type_brokenBook", cb.type_brokenBook_start, cb.type_brokenBook),
            Clip("trigger", "type_basketballBoardFinish", cb.type_basketballBoardFinish_start, cb.type_basketballBoardFinish)).gameObject;
        cb.pencil_down = Hidden(Item("pencil_down", 1, -4, EquiptType.Drag, 1, null, Clip("basketball_board", "pencil_book", cb.pencil_book_start, cb.pencil_book)).gameObject);
        // The spitball has two uses, so a first shot before the board is finished can miss and
        // leave a second shot.
        cb.spitball = Hidden(Item("spitball", 2, -4, EquiptType.Drag, 2, null, On("board_pencil", GameResult.Victory0, "shoot")).gameObject);
        Run(0.2f);

        // The knife cuts the book, which shows books_broken as the target of the type's first
        // entry.
        Drop(cb.knife, cb.book);
        Assert.True(cb.books_broken.activeSelf);
        Drop(cb.pencil, cb.eraser);
        // A middle step: the level is not over while its clip plays.
        Assert.Equal(GameState.GamePlayingAnim, whileCombining);
        // The pencil on the board swaps the plain board for the pencilled one.
        Drop(cb.pencil_down, cb.basketball_board);
        Assert.True(cb.basketball_board_pencil.activeSelf);
        Assert.False(cb.basketball_board.activeSelf);
        // Fixing the broken books shows the spitball.
        Drop(cb.type, cb.books_broken);
        Assert.True(cb.spitball.activeSelf);
        // A shot before the board is finished leaves the level playing.
        Drop(cb.spitball, cb.basketball_board_pencil);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // The type's second use hits the trigger and shows finish_type, and the second spitball
        // then wins.
        Drop(cb.type, cb.type_basketBoard_trigger);
        Assert.True(cb.basketballFinish_type.activeSelf);
        Drop(cb.spitball, cb.basketball_board_pencil);
        Ends(GameResult.Victory0, "victory 0", 9, "Level2005");
    }

    [Fact]
    public void Level2006TheThirdNoteTakenAfterAPassIsRefused()
    {
        // The intro opens with left_pass_note; each side's entry plays take then pass, and the me
        // and refuse clips follow.
        GameAnimationMgr anim = Scene(10, "Level2006", 1, "left_pass_note", "left_take_note", "right_pass_note", "right_take_note",
            "me_1", "me_2", "me_3", "left_refuse", "right_refuse");
        Level2006.CallBackClass cb = new GameObject("CallBack").AddComponent<Level2006.CallBackClass>();
        anim.playAnimationEndEvent.AddListener(cb.StartAni);
        // Builds one side's drop entry; both sides hook StartAni and EndAni, the same pair the
        // intro's end triggers.
        CallbackData Pass(string side)
        {
            CallbackData d = On(side, GameResult.None, side + "_take_note", side + "_pass_note");
            d.playAnimationStartEvent.AddListener(cb.StartAni);
            d.playAnimationEndEvent.AddListener(cb.EndAni);
            return d;
        }
        // Nine uses allow several passes, and the first entry is for the left, the second for the
        // right.
        cb.spitball = Item("spitball", 0, -1, EquiptType.Drag, 9, null, Pass("left"), Pass("right")).gameObject;
        CallbackData take = On("");
        take.triggerEvent.AddListener(cb.me_take_note);
        EquiptNode me = Item("me", 0, -3, EquiptType.Click, 9, null, take);
        // The level turns this collider off while a note is in play and back on once it is passed.
        cb.meCollider2D = me.GetComponent<Collider2D>();
        GameObject left = LevelScene.Sprite("left", -2, 1);
        GameObject right = LevelScene.Sprite("right", 2, 1);
        Run(0.2f);

        Assert.Equal("left_pass_note", anim.mAnimator.currentStateName);
        // After the tap and 0.1 s the note appears and me can no longer be tapped.
        LevelScene.Tap(me.gameObject);
        Run(0.1f);
        Assert.True(cb.spitball.activeSelf);
        Assert.False(cb.meCollider2D.enabled);
        // The first pass, to the right, re-enables me.
        Drop(cb.spitball, right);
        Assert.True(cb.meCollider2D.enabled);
        LevelScene.Tap(me.gameObject);
        Drop(cb.spitball, left);
        // Third note: after a pass to the left, tapping me again leads to left_refuse and the win.
        LevelScene.Tap(me.gameObject);
        Run(0.1f);
        Assert.Equal("left_refuse", anim.mAnimator.currentStateName);
        Ends(GameResult.Victory0, "victory 0", 10, "Level2006");
    }

    [Fact]
    public void Level3001SlingshotMustPushEveryEnemyOffAndStayOnScreen()
    {
        // Set by each Build; after the second outcome it is checked against null because the tape
        // object is destroyed.
        Level3001.TapePlayer player = null;
        void Build()
        {
            GameAnimationMgr anim = Scene(11, "Level3001", 1);
            Level3001.CallBackClass cb = new GameObject("CallBack").AddComponent<Level3001.CallBackClass>();
            anim.playAnimationEndEvent.AddListener(cb.StartGame);
            // A single enemy above the tape, with a collider and FallCheck, and no gravity on its
            // body.
            GameObject enemy = new GameObject("enemy", typeof(CircleCollider2D), typeof(Level3001.FallCheck));
            enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
            enemy.transform.SetParent((cb.enemys = new GameObject("enemys")).transform, false);
            enemy.transform.position = new Vector3(0, -1, 0);
            GameObject tape = new GameObject("tape", typeof(CircleCollider2D));
            tape.transform.position = new Vector3(0, -3, 0);
            Rigidbody2D body = tape.AddComponent<Rigidbody2D>();
            body.gravityScale = 0;
            // Drag 2 slows the tape after a shot, so a moderate shot comes to rest on screen.
            body.drag = 2;
            GameObject aim = Child("aim", null, false);
            Child("arrow", aim.transform);
            GameObject hand = Child("hand", null, false);
            // Three hand children under a hidden hand node, given to the player as handNode.
            for (int i = 0; i < 3; i++)
            {
                Child("hand" + i, hand.transform);
            }
            // The tape's own GameObject carries the TapePlayer, with a force of 3000.
            cb.player = player = LevelScene.Add<Level3001.TapePlayer>(tape, p =>
            {
                p.rig2d = body;
                p.force = 3000;
                p.aimNode = aim.transform;
                p.handNode = hand.transform;
            });
            Run(0.2f);
        }

        Build();
        // First outcome: pulling 3 units straight down fires the tape up into the enemy.
        LevelScene.Drag(new Vector3(0, -3, 0), new Vector3(0, -6, 0));
        Assert.Equal(0, player.shotNum);
        // After 4 s the enemy is gone and the tape has stopped, which wins.
        Run(4f);
        Assert.Null(LevelScene.Find("enemy"));
        Assert.Equal(Vector2.zero, player.rig2d.velocity);
        Ends(GameResult.Victory0, "victory 0", 11, "Level3001");

        Restart();
        Build();
        // Second outcome: pulling 7 units down fires harder, so the enemy is pushed off but the
        // tape leaves the screen and is destroyed, giving defeat 0.
        LevelScene.Drag(new Vector3(0, -3, 0), new Vector3(0, -10, 0));
        Run(2f);
        Assert.Null(LevelScene.Find("enemy"));
        Assert.True(player == null);
        Ends(GameResult.GameDefeat0, "defeat 0");

        Restart();
        Build();
        // Third outcome: pulling 2 units to the right fires the tape left, missing the enemy; it
        // comes to rest between x -4 and -1 and the level gives defeat 0.
        LevelScene.Drag(new Vector3(0, -3, 0), new Vector3(2, -3, 0));
        Run(4f);
        Assert.NotNull(LevelScene.Find("enemy"));
        Assert.InRange(player.transform.position.x, -4f, -1f);
        Ends(GameResult.GameDefeat0, "defeat 0");
    }
}
