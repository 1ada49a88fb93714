/*
 * Plays more game engines from hand-built scenes: the SafeBox keypad and dials, a card game, tower
 * stacking, grid piece placement, an item bag with items dropped on targets, drags released over
 * UI, and a gun firing at a moving plane. Each test picks a level through LevelScene.Services and
 * LevelScene.Level, creates the objects with LevelScene.Sprite and LevelScene.Add, then runs the
 * clock and feeds taps and drags. Won and Lost check an outcome the same way each time: the result
 * value, the matching window and its info text, and for a win that the level is recorded as
 * finished. Tests with two rounds call Restart and rebuild the scene through a local Build.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The safe box, cards, towers and grid placement engines, the item bag, and the shared mechanics that no level
/// in src/ uses, each played from what its scene would hold.
/// </summary>
public class ModeEngineTests2 : GameTest
{
    /// <summary>
    /// Waits 1.5 s for the victory window before checking the result, window, text and finished
    /// level.
    /// </summary>
    static void Won(string scene)
    {
        Run(1.5f);
        Assert.Equal(GameResult.Victory0, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.VictoryWindow));
        Assert.Equal("victory 0", LevelScene.Find("InfoText").GetComponent<Text>().text);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(scene));
    }

    /// <summary>
    /// Waits only 0.5 s, and checks no finished-level record.
    /// </summary>
    static void Lost()
    {
        Run(0.5f);
        Assert.Equal(GameResult.GameDefeat0, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.DefeatWindow));
        Assert.Equal("defeat 0", LevelScene.Find("InfoText").GetComponent<Text>().text);
    }

    /// <summary>
    /// Uses the full 3D distance, z included, within 0.01.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// A UI button under parent with onClick wired, which TapUI can then reach by name.
    /// </summary>
    static Button UIButton(string name, UnityEngine.Events.UnityAction onClick, Transform parent = null)
    {
        Button b = new GameObject(name, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        b.transform.SetParent(parent, false);
        b.onClick.AddListener(onClick);
        return b;
    }

    [Fact]
    public void SafeKeypadOpensOnItsCodeAndLosesOnAnother()
    {
        Text Build()
        {
            LevelScene.Services(GameType.SafeBox, 1);
            LevelScene.Level("keypad");
            GameObject pad = new GameObject("Keypad");
            for (int i = 0; i < 4; i++)
            {
                // Four keys one unit apart around x = 0, at -1.5, -0.5, 0.5 and 1.5, labelled 7,
                // 3, 8 and 2 by their child Text.
                GameObject key = LevelScene.Sprite("key" + i, i - 1.5f, 0, 0.9f, pad.transform);
                new GameObject("Label", typeof(Text)).transform.SetParent(key.transform);
                key.GetComponentInChildren<Text>().text = "7382"[i].ToString();
                key.AddComponent<TwoDButton>();
            }
            Text input = new GameObject("InputText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            // The manager sits on the keypad and writes the typed digits to InputText.
            LevelScene.Add<Level5001.Mgr>(pad, m => m.InputText = input);
            Run(0.1f);
            return input;
        }

        Text shown = Build();
        // Keys 0 to 2 type "738"; three digits do not end the game.
        for (int i = 0; i < 3; i++)
        {
            LevelScene.Tap(LevelScene.Find("key" + i));
        }
        Assert.Equal("738", shown.text);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // The fourth key completes 7382, which wins and unlocks level 2 of the mode.
        LevelScene.Tap(LevelScene.Find("key3"));
        Won("Level5001");
        Assert.Equal(2, StaticConstVariable.gameData.safeBoxUnlockLevel);

        Restart();
        shown = Build();
        // Reverse order types 2837; a wrong four-digit code loses.
        foreach (int i in new[] { 3, 2, 1, 0 })
        {
            LevelScene.Tap(LevelScene.Find("key" + i));
        }
        Assert.Equal("2837", shown.text);
        Lost();
    }

    [Fact]
    public void SafeDialsOpenOnlyWithEveryDialAtZero()
    {
        LevelScene.Services(GameType.SafeBox, 2);
        LevelScene.Level("dials");
        Vector3 centre = new Vector3(0, 1, 0);
        GameObject dial = new GameObject("dial");
        dial.transform.position = centre;
        // Two concentric rings named by their step in degrees; the inner one lies nearer the camera.
        CircleCollider2D outer = new GameObject("90", typeof(CircleCollider2D)).GetComponent<CircleCollider2D>();
        CircleCollider2D inner = new GameObject("45", typeof(CircleCollider2D)).GetComponent<CircleCollider2D>();
        outer.radius = 2;
        inner.radius = 1;
        outer.transform.SetParent(dial.transform, false);
        inner.transform.SetParent(dial.transform, false);
        inner.transform.localPosition = new Vector3(0, 0, -0.5f);
        // The trigger sprite lies in front of both rings at z = -1; it is gone while zoomed in and
        // back after zooming out.
        LevelScene.Sprite("dialTrigger", 0, 1, 4).transform.position = new Vector3(0, 1, -1);
        GameObject open = LevelScene.Sprite("open", 1.2f, -1.6f, 0.5f);
        Animation anim = open.AddComponent<Animation>();
        LevelScene.Add<Level5002.SafeBox>(new GameObject("SafeBox"), s =>
        {
            s.dial = dial;
            s.camera = Camera.main;
            s.anim = anim;
        });
        Run(0.1f);

        // Grabs a ring at radius r and turns the pointer about the centre so that the dial turns back by `back` degrees.
        void Turn(Collider2D ring, float r, float back)
        {
            // At(a) is a point on the ring a degrees from straight down; At(0) = centre + (0, -r).
            // With r = 1.5 and back = 90 the drag runs from (1.06, -0.06) to (-1.06, -0.06),
            // sweeping clockwise across the bottom.
            Vector3 At(float a) => centre + r * new Vector3(-Mathf.Sin(a * Mathf.Deg2Rad), -Mathf.Cos(a * Mathf.Deg2Rad), 0);
            LevelScene.Drag(At(-back / 2), At(back / 2), 1);
        }

        float depth = Camera.main.transform.position.z;
        // Tapping the dial zooms the camera to size 3 within 0.6 s.
        LevelScene.Tap(centre);
        Run(0.6f);
        Assert.Equal(3f, Camera.main.orthographicSize, 3);
        // The camera keeps its depth in front of the dials.
        Assert.Equal(depth, Camera.main.transform.position.z, 3);
        Assert.Null(LevelScene.Find("dialTrigger"));
        // Each ring is turned to one and a half of its step, 135 for the 90 ring and 67.5 for the
        // 45 ring, and settles at 90 and 45, a step below.
        Turn(outer, 1.5f, outer.transform.eulerAngles.z - 135);
        Turn(inner, 0.5f, inner.transform.eulerAngles.z - 67.5f);
        Assert.Equal(90f, outer.transform.eulerAngles.z, 2);
        Assert.Equal(45f, inner.transform.eulerAngles.z, 2);
        // Dials not at zero make open play open_err, and play goes on.
        LevelScene.Tap(open);
        Run(1);
        Assert.Equal("open_err", anim.lastPlayed);
        Assert.Equal(GameResult.Playing, LevelScene.Result);

        // Turning back by the full current angle brings each ring to zero.
        Turn(outer, 1.5f, outer.transform.eulerAngles.z);
        Turn(inner, 0.5f, inner.transform.eulerAngles.z);
        // A tap away from the dial zooms back out to size 5.
        LevelScene.Tap(new Vector3(-1.5f, 3.5f, 0));
        Run(0.6f);
        Assert.Equal(5f, Camera.main.orthographicSize, 3);
        Assert.NotNull(LevelScene.Find("dialTrigger"));
        // A dial back at zero may read a hair below 360.
        outer.transform.eulerAngles = new Vector3(0, 0, -0.001f);
        LevelScene.Tap(open);
        // With every dial at zero, open plays open_right at once.
        Assert.Equal("open_right", anim.lastPlayed);
        Won("Level5002");
    }

    [Fact]
    public void CardsWinWhenTheHandEmptiesFirstAndLoseWhenAnotherDoes()
    {
        // Cards are made in deck order as card plus value, each with arrow, back and face
        // children; the four face slots under grandfather hold the hint, and the fourth is checked
        // below.
        GameObject Build(params int[] deck)
        {
            LevelScene.Services(GameType.Spring, 27);
            LevelScene.Level("cards");
            GameObject cards = new GameObject("cards");
            GameObject grandfather = new GameObject("grandfather");
            for (int i = 0; i < 4; i++)
            {
                new GameObject("face" + i).transform.SetParent(grandfather.transform);
            }
            foreach (int v in deck)
            {
                GameObject card = new GameObject("card" + v, typeof(Animation));
                foreach (string part in new[] { "arrow", "back", "face" })
                {
                    new GameObject(part, typeof(SpriteRenderer)).transform.SetParent(card.transform);
                }
                card.transform.SetParent(cards.transform);
                LevelScene.Add<W8Card>(card, c => c.val = v);
            }
            // Player 0 is the one not marked enemy, at (0, -3); players 1 and 2 are enemies at
            // (-2, 3) and (2, 3), from i * 4 - 6.
            List<W8Player> players = Enumerable.Range(0, 3).Select(i => LevelScene.Add<W8Player>(new GameObject("player" + i), p =>
            {
                p.idx = i;
                p.isEnemy = i > 0;
                p.cardBox = p.gameObject;
                p.transform.position = new Vector3(i == 0 ? 0 : i * 4 - 6, i == 0 ? -3 : 3, 0);
            })).ToList();
            GameObject btns = new GameObject("btns", typeof(RectTransform));
            W8Game game = LevelScene.Add<W8Game>(new GameObject("W8Game"), g =>
            {
                g.cards = cards;
                g.btns = btns;
                g.cardPool = new GameObject("cardPool");
                g.grandfather = grandfather;
                g.players = players;
                g.arrow = new GameObject("arrow").transform;
                g.cardList = new W8Card[deck.Length];
            });
            // The buttons are wired once the game exists and start inactive; after 2 s of play the
            // button panel must be active.
            UIButton("RightBtn", game.onClickRightBtn, btns.transform);
            UIButton("GetBtn", game.onClickGetCardBtn, btns.transform);
            btns.SetActive(false);
            Run(2);
            Assert.True(btns.activeSelf);
            return grandfather;
        }

        // Player 0 holds the turtle (8) and a 1; the next player holds an 8 and the matching 1.
        GameObject hint = Build(8, 8, 8, 1, 1, 1);
        // Six cards among three players: two each.
        Assert.Equal(2, LevelScene.Find("player0").transform.childCount);
        // RightBtn is tapped only if the hint is not yet shown; either way the fourth face slot
        // must end up active.
        if (!hint.transform.GetChild(3).gameObject.activeSelf)
        {
            LevelScene.TapUI("RightBtn");
        }
        Assert.True(hint.transform.GetChild(3).gameObject.activeSelf);
        // After GetBtn and 5 s, player 0 holds one card and play goes on.
        LevelScene.TapUI("GetBtn");
        Run(5);
        Assert.Equal(1, LevelScene.Find("player0").transform.childCount);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // The others draw in turn; the third player takes the turtle, the last card of player 0.
        Run(12);
        Won("Level27");

        Restart();
        // A four-card deck: after player 0 draws, the round must end in defeat within 6 s.
        Build(8, 1, 1, 1);
        LevelScene.TapUI("GetBtn");
        Run(6);
        Lost();
    }

    [Fact]
    public void TowersTakeLighterDiscsOnlyAndTheFullWinningTowerWins()
    {
        LevelScene.Services(GameType.Spring, 8);
        LevelScene.Level("towers");
        List<GameObject> towers = new List<GameObject>();
        Transform small = null, big = null;
        for (int i = 0; i < 3; i++)
        {
            GameObject tower = LevelScene.Sprite("tower" + i, i * 1.8f - 1.8f, -1, 1.5f);
            tower.tag = "tower";
            Transform content = new GameObject("content").transform;
            content.SetParent(tower.transform, false);
            if (i == 0)
            {
                // Both discs start on tower 0, small first; weight decides which may rest on
                // which, and height 0.4 spaces them.
                small = LevelScene.Add<MoveNode>(new GameObject("small"), n => { n.height = 0.4f; n.weight = 1; }).transform;
                big = LevelScene.Add<MoveNode>(new GameObject("big"), n => { n.height = 0.4f; n.weight = 2; }).transform;
                small.SetParent(content, false);
                big.SetParent(content, false);
            }
            LevelScene.Add<TowerNode>(tower, t =>
            {
                t.content = content;
                // Each tower holds at most two discs, and only tower 2 is the winning one.
                t.maxSize = 2;
                t.isWinTower = i == 2;
            });
            towers.Add(tower);
        }
        new GameObject("HanoiGame").AddComponent<HanoiGame>();
        Run(0.1f);

        // Taps the source tower, then the target, giving each 0.4 s.
        void Move(int from, int to)
        {
            LevelScene.Tap(towers[from]);
            Run(0.4f);
            LevelScene.Tap(towers[to]);
            Run(0.4f);
        }

        Move(0, 1);
        Assert.Equal(towers[1].transform, small.parent.parent);
        // big is heavier than small, so it may not go on tower 1 and stays on tower 0, at local y
        // 0.2, half its 0.4 height as the only disc.
        Move(0, 1);
        Assert.Equal(towers[0].transform, big.parent.parent);
        Assert.Equal(0.2f, big.localPosition.y, 3);
        Move(0, 2);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // small lands on big at y 0.6 = 0.4 + 0.2, and the full winning tower wins.
        Move(1, 2);
        Assert.Equal(towers[2].transform, small.parent.parent);
        Assert.Equal(0.6f, small.localPosition.y, 3);
        Won("Level8");
    }

    [Fact]
    public void GridPiecesSnapIntoFreeCellsOrReturnAndAFullGridWins()
    {
        LevelScene.Services(GameType.FishPuzzle, 1);
        LevelScene.Level("fish");
        GameObject cell = new GameObject("cell", typeof(SpriteRenderer));
        cell.SetActive(false);
        GameObject box = new GameObject("box");
        box.transform.position = new Vector3(-1.5f, 1, 0);
        LevelScene.Add<GridGame>(new GameObject("GridGame"), g =>
        {
            // A 3 by 1 grid of 1-unit cells whose box is at (-1.5, 1); it holds one cell child
            // each, three in all.
            g.x = 3;
            g.y = 1;
            g.boxCell = cell;
            g.gridSize = Vector2.one;
            g.box = box.transform;
            g.victory = GameResult.Victory0;
        });

        // A piece in the tray below the border, anchored at its top-left corner.
        GameObject Piece(string name, float x, float width, params Vector2[] offsets)
        {
            // Pieces wait on layer 8, and layerMask 1 << 8 selects that layer alone.
            GameObject p = LevelScene.Sprite(name, x, -4.5f);
            p.GetComponent<BoxCollider2D>().size = new Vector2(width, 1);
            p.layer = 8;
            Transform point = new GameObject("point").transform;
            point.SetParent(p.transform, false);
            // point at local (-width / 2, 0.5) is the piece's top-left corner; the offset (1, 0)
            // adds a second cell, so the fish takes two cells.
            point.localPosition = new Vector3(-width / 2, 0.5f, 0);
            LevelScene.Add<PutItem>(p, i =>
            {
                i.point = point;
                i.offsetList = offsets;
                i.layerMask = 1 << 8;
            });
            return p;
        }

        GameObject fish = Piece("fish", -1, 2, new Vector2(1, 0));
        GameObject crab = Piece("crab", 1.5f, 1);
        Run(0.1f);
        Assert.Equal(3, box.transform.childCount);

        // Dropped near (-0.4, 0.6), the fish snaps so that its two cells fill the first two cells
        // of the grid.
        LevelScene.Drag(fish, new Vector3(-0.4f, 0.6f, 0));
        Run(0.6f);
        Near(new Vector3(-0.5f, 0.5f, 0), fish.transform.position);
        // The crab's drop at (0, 0.5) lands on a cell the fish holds, so it returns to the tray at
        // (1.5, -4.5).
        LevelScene.Drag(crab, new Vector3(0, 0.5f, 0));
        Run(0.6f);
        Near(new Vector3(1.5f, -4.5f, 0), crab.transform.position);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // The last free cell fills the grid, which wins.
        LevelScene.Drag(crab, new Vector3(1, 0.5f, 0));
        Won("FishPuzzle");
    }

    [Fact]
    public void ItemsGoIntoTheBagByTapAndWorkWhenDraggedOntoTheirTarget()
    {
        void Build()
        {
            LevelScene.Services();
            LevelScene.Level("bag");
            LevelScene.Animations("open_door");
            LevelScene.Sprite("door", 1, 2, 1.5f);
            LevelScene.Sprite("vase", -1, 2);
            // The key is a BaseEquipt used from the bag on the targets tagged door, playing
            // open_door and winning.
            LevelScene.Add<BaseEquipt>(LevelScene.Sprite("key", -1, -2), e =>
            {
                e.equiptType = EquiptType.UIDrag;
                e.targetTags.Add("door");
                e.animationClipName = new List<string> { "open_door" };
                e.gameResult = GameResult.Victory0;
            });
            // The hammer's callback names the object vase as its target and ends in defeat.
            LevelScene.Add<EquiptNode>(LevelScene.Sprite("hammer", 1, -2), n =>
            {
                n.equiptType = EquiptType.UIDrag;
                n.currCallbackData.targetName = "vase";
                n.currCallbackData.gameResult = GameResult.GameDefeat0;
                n.callbackDataList.Add(n.currCallbackData);
            });
            Run(0.2f);
        }

        // Drags the bag slot's Icon from screen (540, 100) to the target's screen position, or to
        // the world origin when onto is null; Drag must report a started drag.
        void DragSlot(string onto)
        {
            Vector3 to = onto == null ? Vector3.zero : LevelScene.Find(onto).transform.position;
            Assert.True(EventSystem.Drag(LevelScene.Find("Icon"), new Vector2(540, 100), LevelScene.ScreenOf(to)));
            Run(0.5f);
        }

        Build();
        // Tapping the key takes it from the scene into the bag and opens the equipment window.
        LevelScene.Tap(LevelScene.Find("key"));
        Assert.Null(LevelScene.Find("key"));
        Assert.True(LevelScene.Shown(WindowType.EquitmentWindow));
        // Drops on empty space or on the wrong target leave the icon in the bag and play going.
        DragSlot(null);
        DragSlot("vase");
        Assert.NotNull(LevelScene.Find("Icon"));
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // On the door the icon is used up, the animator plays open_door and the level is won.
        DragSlot("door");
        Assert.Null(LevelScene.Find("Icon"));
        Assert.Equal("open_door", Object.FindObjectOfType<Animator>().currentStateName);
        Won("Level1");

        Restart();
        Build();
        // The hammer leaves the scene within 1.1 s of its tap.
        LevelScene.Tap(LevelScene.Find("hammer"));
        Run(1.1f);
        Assert.Null(LevelScene.Find("hammer"));
        DragSlot("door");
        Assert.NotNull(LevelScene.Find("Icon"));
        DragSlot("vase");
        Assert.Null(LevelScene.Find("Icon"));
        Lost();
    }

    [Fact]
    public void DraggedItemsReleasedOverUIGoHomeAndADropPlaysTheTargetsClip()
    {
        LevelScene.Services();
        LevelScene.Level("bag");
        LevelScene.Animations("door");
        LevelScene.Sprite("door", 1, 2, 1.5f);
        BaseEquipt key = LevelScene.Add<BaseEquipt>(LevelScene.Sprite("key", -1, -2), e =>
        {
            e.equiptType = EquiptType.Drag;
            e.isContinuePlayAnimation = false;
            e.targetTags.Add("door");
            e.animationClipName = new List<string> { "door" };
        });
        string ended = null;
        key.playAnimationEndEvent.AddListener((clip, hit, e) => ended = clip);
        GameObject hammer = LevelScene.Sprite("hammer", 1, -2);
        LevelScene.Add<EquiptNode>(hammer, n => n.equiptType = EquiptType.Drag);
        GameObject panel = new GameObject("Panel", typeof(RectTransform));
        Run(0.2f);

        // Each kind of item is pressed at home, moved to the origin and released while a UI panel
        // is tapped; each must go home with its collider on again.
        foreach (GameObject item in new[] { key.gameObject, hammer })
        {
            Vector3 home = item.transform.position;
            Input.SetMousePosition(LevelScene.ScreenOf(home));
            Input.PressMouse();
            Engine.Step(Frame);
            Input.SetMousePosition(LevelScene.ScreenOf(Vector3.zero));
            Engine.Step(Frame);
            EventSystem.Tap(panel);
            Input.ReleaseMouse();
            Engine.Step(Frame);
            Run(0.5f);
            Near(home, item.transform.position);
            Assert.True(item.GetComponent<Collider2D>().enabled);
        }

        // A real drop on the door plays the door clip, and the end event reports that clip's name.
        LevelScene.Drag(key.gameObject, new Vector3(1, 2, 0));
        Run(0.2f);
        Assert.Equal("door", Object.FindObjectOfType<Animator>().currentStateName);
        Assert.Equal("door", ended);
    }

    [Fact]
    public void DraggedGunFiresABulletThatDownsThePatrollingPlane()
    {
        LevelScene.Services();
        LevelScene.Level("range");
        GameObject plane = LevelScene.Sprite("monster", 2, 2, 2);
        plane.GetComponent<BoxCollider2D>().isTrigger = true;
        LevelScene.Add<EnemyPlane>(plane, p =>
        {
            p.speed = 2;
            p.leftX = 3;
            p.dieNode = new GameObject("wreck");
            p.defaultNode = new GameObject("plane");
        });
        GameObject bullet = LevelScene.Sprite("bullet", 0, 0, 0.3f);
        bullet.SetActive(false);
        // The bullet template is inactive with no gravity; fired copies move along dir at speed
        // 10.
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        LevelScene.Add<BulletCtrl>(bullet, b =>
        {
            b.dir = Vector3.up;
            b.speed = 10;
        });
        GameObject gun = LevelScene.Sprite("gun", -2, -4);
        gun.AddComponent<DragCtrl>();
        Transform muzzle = new GameObject("muzzle").transform;
        muzzle.SetParent(gun.transform, false);
        muzzle.localPosition = new Vector3(0, 0.6f, 0);
        GunCtrl gunCtrl = LevelScene.Add<GunCtrl>(gun, g =>
        {
            g.bulletPre = bullet;
            g.initPos = muzzle;
        });
        LevelScene.Sprite("fire", 2, -4).AddComponent<TwoDButton>().onClickEvent.AddListener(gunCtrl.Fire);
        Run(0.1f);

        // The gun follows the drag to (0, -4), and its muzzle sits 0.6 above it.
        LevelScene.Drag(gun, new Vector3(0, -4, 0));
        Near(new Vector3(0, -4, 0), gun.transform.position);
        // The plane flies left along its lane, turns at the edge one lane lower, and comes back.
        Run(3);
        // After 3 s the plane has turned at the edge onto the lane at y -0.5, flipped by a
        // negative x scale to fly back.
        Assert.Equal(-0.5f, plane.transform.position.y, 3);
        Assert.Equal(-0.5f, plane.transform.localScale.x, 3);
        // A press elsewhere released over the fire button does not fire.
        LevelScene.Drag(new Vector3(2, -2.5f, 0), new Vector3(2, -4, 0), 3);
        Assert.Null(Object.FindObjectOfType<BulletCtrl>());
        // Steps frame by frame until the plane, now flying right, reaches x = -0.9, close enough
        // to the gun at x = 0 for the bullet to meet it.
        while (plane.transform.position.x < -0.9f)
        {
            Run(Frame);
        }
        LevelScene.Tap(LevelScene.Find("fire"));
        Run(0.6f);
        // The bullet is gone after the hit, and downing the plane wins level 1.
        Assert.Null(Object.FindObjectOfType<BulletCtrl>());
        Won("Level1");
    }
}
