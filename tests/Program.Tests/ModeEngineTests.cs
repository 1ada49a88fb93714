/*
 * Plays four puzzle modes end to end: each test picks the mode's level, builds the objects that
 * level's scene would hold in code, hands them to the engine component through LevelScene.Add, and
 * then feeds simulated mouse input frame by frame through Engine.Step and Run. Local Build
 * functions inside the tests rebuild the whole scene, so it can be built again after a reload or
 * for another level of the same mode. The helpers at the top turn world paths into mouse strokes
 * and check a win the same way for every mode: the result value, the victory window, its info text
 * and the level recorded as finished.
 */
using System.Linq;
using GridColor;
using PourWater;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game-mode engines, each played from what its level scene would hold: the level is picked in its mode, the
/// scene is built in code, and the player's strokes, drags and taps go through the engine's input.
/// </summary>
public class ModeEngineTests : GameTest
{
    /// <summary>The mode's level picked from its level map, with its LevelMgr and camera.</summary>
    static LevelMgr Level(GameType type, int index = 1)
    {
        // Services runs first so that the level item read on the next line belongs to the mode and
        // index chosen here.
        LevelScene.Services(type, index);
        return LevelScene.Level(ModuleManager.Instance.selectLevelMgr.GetLevelItem().levelName);
    }

    /// <summary>Presses at the first point, moves through the others, holds a frame at the last and releases.</summary>
    static void Stroke(params Vector3[] path)
    {
        // The mouse goes down at the first point and one frame is stepped before any move, so the
        // engine sees the press at the start position before the path begins.
        Input.SetMousePosition(LevelScene.ScreenOf(path[0]));
        Input.PressMouse();
        Engine.Step(Frame);
        for (int i = 1; i < path.Length; i++)
        {
            // Each segment is cut into 8 equal steps of one frame each; from (-2,1) to (2,1) the
            // pointer passes x = -1.5, -1, ... 2, so the engine gets the positions in between and
            // not only the ends.
            for (int s = 1; s <= 8; s++)
            {
                Input.SetMousePosition(LevelScene.ScreenOf(Vector3.Lerp(path[i - 1], path[i], s / 8f)));
                Engine.Step(Frame);
            }
        }
        // One more frame at the last point before release lets the engine see the final position
        // while the button is still held.
        Engine.Step(Frame);
        Input.ReleaseMouse();
        Engine.Step(Frame);
    }

    /// <summary>
    /// Converting to Vector2 drops z, so only x and y are compared, within 0.01 world units.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector2.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// Waits 1.5 s for the win sequence to reach its window before checking it.
    /// </summary>
    static void AssertWon(string levelName)
    {
        Run(1.5f);
        Assert.Equal(GameResult.Victory0, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.VictoryWindow));
        Assert.Equal("victory 0", LevelScene.Find("InfoText").GetComponent<Text>().text);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(levelName));
    }

    [Fact]
    public void DrawLineJoinsPairsAndRefusesCrossingsAndWrongEnds()
    {
        Level(GameType.DrawLine);
        // The collider-line template is inactive, so FindObjectsOfType skips it and the collider
        // counts below see only lines the engine creates.
        GameObject colliderLine = new GameObject("colliderLine", typeof(LineRenderer), typeof(PolygonCollider2D));
        colliderLine.tag = "line";
        colliderLine.SetActive(false);
        // The engine moves this mark to the spot where a stroke is refused; the asserts read its
        // position to learn where that was.
        Transform wrong = new GameObject("wrong").transform;
        // WinNum 2 matches the two node pairs built below; the pen and the template are handed
        // over by name through Set.
        LineRenderer pen = LevelScene.Add<LineGame>(new GameObject("LineGame", typeof(LineRenderer)), g =>
        {
            g.GetComponent<LineRenderer>().startWidth = 0.3f;
            g.Set("drawingLine", g.GetComponent<LineRenderer>()).Set("colliderLinePrefab", colliderLine);
            g.WinNum = 2;
            g.wrong = wrong;
        }).GetComponent<LineRenderer>();
        // Nodes that share an idx are the two ends of one pair.
        LineNode Node(int idx, float x, float y)
        {
            return LevelScene.Add<LineNode>(LevelScene.Sprite("node" + idx, x, y), n =>
            {
                n.idx = idx;
                n.completeEff = new GameObject("eff", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            });
        }
        // Pair 0 lies along y = 1 from x = -2 to 2; pair 1 runs along x = 0 from y = 3 to -3, so a
        // straight line for pair 1 crosses pair 0 at (0, 1).
        LineNode a0 = Node(0, -2, 1), b0 = Node(0, 2, 1), a1 = Node(1, 0, 3), b1 = Node(1, 0, -3);
        Run(0.1f);

        // Ending on a node of another pair, or on empty space, is refused: the pen clears and the mark flashes there.
        Stroke(a0.transform.position, a1.transform.position);
        // The 0.8 tolerance lets the mark land near the refused end rather than exactly on it.
        Assert.True(Vector3.Distance(a1.transform.position, wrong.position) < 0.8f);
        Stroke(a0.transform.position, new Vector3(0, -1, 0));
        Assert.True(Vector3.Distance(new Vector3(0, -1, 0), wrong.position) < 0.8f);
        // After a refusal the pen renderer is off and no collider line is left behind.
        Assert.False(pen.enabled);
        Assert.Empty(Object.FindObjectsOfType<PolygonCollider2D>());

        // A correct join stops both ends from drawing and leaves one collider; with WinNum 2 one
        // line is not yet a win.
        Stroke(a0.transform.position, b0.transform.position);
        Assert.False(a0.canDraw || b0.canDraw);
        Assert.Single(Object.FindObjectsOfType<PolygonCollider2D>());
        Assert.Equal(GameResult.Playing, LevelScene.Result);

        // The straight way crosses the first line: refused at the crossing.
        Stroke(a1.transform.position, b1.transform.position);
        // a1 can still draw because the stroke was refused, and the mark sits at the crossing: x
        // of 0 and y within 0.2 of 1.
        Assert.True(a1.canDraw);
        Assert.Equal(0, wrong.position.x, 2);
        Assert.InRange(wrong.position.y, 0.8f, 1.2f);
        Assert.Equal(GameResult.Playing, LevelScene.Result);

        // The detour runs along x = 2.6, past the first line's end at x = 2, so it reaches b1
        // without crossing, and this second line meets WinNum.
        Stroke(a1.transform.position, new Vector3(2.6f, 3, 0), new Vector3(2.6f, -3, 0), b1.transform.position);
        AssertWon("DrawLine");
        // Winning level 1 unlocks level 2 of this mode.
        Assert.Equal(2, StaticConstVariable.gameData.drawLineUnlockLevel);
    }

    [Fact]
    public void HuaRoadBlocksSlideAlongTheirAxisAndHintsWalkTheTips()
    {
        // Only the mode and index are chosen here; Build loads the level itself each time it runs.
        LevelScene.Services(GameType.HuaRoad, 1);
        // The player came from the home menu, whose energy counter a level reload reads.
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.HomeWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.HomeWindow);
        HuaRoadNode car = null, truck = null;
        HuaRoadTips tips = null;
        // car, truck and tips are reassigned on every build, so the asserts after a reload read
        // the new objects.
        void Build()
        {
            LevelScene.Level(ModuleManager.Instance.selectLevelMgr.GetLevelItem().levelName);
            Transform box = new GameObject("box").transform;
            box.position = new Vector3(-1.5f, 2, 0);
            // Blocks are w by h cells; point sits at the centre of the block's top-left cell,
            // which for the 2 by 1 car is (1 - 2) / 2 = -0.5 on x and 0 on y. The 2-wide block is
            // the player's car.
            HuaRoadNode Block(int x, int y, int w, int h, Dir dir)
            {
                GameObject go = new GameObject("block", typeof(BoxCollider2D)) { tag = "huaRoadNode" };
                go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
                go.transform.SetParent(box, false);
                Transform point = new GameObject("point").transform;
                point.SetParent(go.transform, false);
                point.localPosition = new Vector3((1 - w) / 2f, (h - 1) / 2f, 0);
                return LevelScene.Add<HuaRoadNode>(go, n =>
                {
                    n.point = point;
                    n.x = x;
                    n.y = y;
                    n.size = new Vector2(w, h);
                    n.dir = dir;
                    n.isPlayer = w == 2;
                });
            }
            // The car covers cells 0 and 1 of row 1; the truck covers two cells of column 2,
            // starting at row 0.
            car = Block(0, 1, 2, 1, Dir.horizontal);
            truck = Block(2, 0, 1, 2, Dir.vertical);
            tips = new GameObject("tips").AddComponent<HuaRoadTips>();
            tips.cell = new GameObject("cell").transform;
            tips.hand = new GameObject("hand").transform;
            tips.cell.SetParent(tips.transform);
            tips.hand.SetParent(tips.transform);
            // A cell and grid size of 1 match the 1-unit grid, so hint positions and scales come
            // out in whole units.
            tips.cellSize = tips.gridSize = 1;
            LevelScene.Add<HuaRoadGame>(new GameObject("HuaRoadGame"), g =>
            {
                g.x = g.y = 4;
                g.gridSize = Vector2.one;
                g.box = box;
                g.tipsNode = tips;
                // Two hint steps in order: the 1 by 2 truck to (2, 2), then the 2 by 1 car to (2,
                // 1); tipsDataTarget lists the blocks in the same order.
                g.tipsData.Add(new HuaRoadTipsData { pos = new Vector2(2, 2), size = new Vector2(1, 2) });
                g.tipsData.Add(new HuaRoadTipsData { pos = new Vector2(2, 1), size = new Vector2(2, 1) });
                g.tipsDataTarget.AddRange(new[] { truck.transform, car.transform });
            });
            Run(0.1f);
        }

        Build();
        // Hints start locked, so the tips node stays hidden.
        Assert.False(tips.gameObject.activeSelf);
        // The truck stands in the car's row: the car cannot pass it.
        Vector3 start = car.transform.position;
        LevelScene.Drag(car.gameObject, start + Vector3.right * 2);
        Run(0.3f);
        Near(start, car.transform.position);

        // A rewarded video unlocks the hints and reloads the level, whose scene is built again.
        LevelScene.TapUI("TipsBtn");
        Run(0.2f);
        // The reload replaced the scene, so it is built again.
        Build();
        Assert.True(tips.gameObject.activeSelf);
        // The first hint is on the truck: the tips node sits at (0.5, 0) and the cell is scaled to
        // the truck's 1 by 2 size.
        Near(new Vector3(0.5f, 0, 0), tips.transform.position);
        Near(new Vector3(1, 2, 1), tips.cell.localScale);
        // The hand moves along the hint, so its position has changed half a second later.
        Vector3 hand = tips.hand.position;
        Run(0.5f);
        Assert.NotEqual(hand, tips.hand.position);

        // A block let go over UI still snaps back to its cell.
        start = truck.transform.position;
        Input.SetMousePosition(LevelScene.ScreenOf(start));
        Input.PressMouse();
        Engine.Step(Frame);
        Input.SetMousePosition(LevelScene.ScreenOf(start + Vector3.down * 0.3f));
        Engine.Step(Frame);
        // Tapping a UI panel while the button is held makes the release fall on UI.
        UnityEngine.EventSystems.EventSystem.Tap(new GameObject("Panel", typeof(RectTransform)));
        Input.ReleaseMouse();
        Engine.Step(Frame);
        Run(0.3f);
        Near(start, truck.transform.position);

        // Only the drag along the block's axis counts, and the block snaps to the nearest cell.
        LevelScene.Drag(truck.gameObject, start + new Vector3(0.4f, -1.4f, 0));
        Run(0.3f);
        Near(start + Vector3.down, truck.transform.position);
        // One cell down does not reach the hinted spot, so the hint stays on the truck; a second
        // cell down reaches it and the tips node moves on to the car's step at (0.5, 1).
        Near(new Vector3(0.5f, 0, 0), tips.transform.position);
        LevelScene.Drag(truck.gameObject, truck.transform.position + Vector3.down);
        Run(0.3f);
        Near(new Vector3(0.5f, 1, 0), tips.transform.position);

        // With the truck out of its row, the car slides two cells right, the hint hides and the
        // level is won.
        LevelScene.Drag(car.gameObject, car.transform.position + Vector3.right * 2);
        Assert.False(tips.gameObject.activeSelf);
        AssertWon("HuaRoad");
    }

    [Fact]
    public void HuaRoadBlockResetGoesBackToWhereItStarted()
    {
        Level(GameType.HuaRoad);
        GameObject go = new GameObject("block");
        go.transform.position = new Vector3(1, 2, 0);
        Transform point = new GameObject("point").transform;
        point.SetParent(go.transform, false);
        HuaRoadNode block = LevelScene.Add<HuaRoadNode>(go, n => n.point = point);
        Run(0.1f);
        // Each 0.3 s run lets the move finish before the next call.
        block.moveTo(new Vector3(3, 2, 0));
        Run(0.3f);
        // resetPos must go back to the block's starting place, (1, 2, 0), not to the last moveTo
        // target.
        block.resetPos();
        Run(0.3f);
        Near(new Vector3(1, 2, 0), go.transform.position);
    }

    [Fact]
    public void GridColorSweepsPaintRowsAndColumnsAndOkChecksThePattern()
    {
        // Build fills these, so Cells and the asserts read the objects of the latest build.
        GameObject box = null;
        GridColorGame game = null;
        void Build(int level)
        {
            Level(GameType.GridColor, level);
            // The templates sit under an inactive parent, so they stay out of play while the
            // engine makes copies of them in box.
            GameObject prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
            GameObject grid = new GameObject("grid", typeof(SpriteRenderer));
            grid.transform.SetParent(prefabs.transform);
            GridColorItem item = grid.AddComponent<GridColorItem>();
            item.sp = grid.GetComponent<SpriteRenderer>();
            item.spt = grid.transform;
            GameObject btn = LevelScene.Sprite("btn", 0, 0, 0.8f, prefabs.transform);
            btn.tag = "btn";
            GridColorBtn sideBtn = btn.AddComponent<GridColorBtn>();
            sideBtn.sp = btn.GetComponent<SpriteRenderer>();
            sideBtn.spt = btn.transform;
            box = new GameObject("box");
            GameObject target = new GameObject("targetBox");
            target.transform.position = new Vector3(0, 3.5f, 0);
            GameObject brush = new GameObject("brush", typeof(SpriteRenderer));
            brush.transform.SetParent(box.transform);
            brush.SetActive(false);
            TwoDButton Button(string name, float x)
            {
                GameObject go = LevelScene.Sprite(name, x, -3.8f, 0.8f);
                go.tag = "btn";
                return go.AddComponent<TwoDButton>();
            }
            game = LevelScene.Add<GridColorGame>(new GameObject("GridColorGame"), g =>
            {
                g.rightObj = new GameObject("right", typeof(SpriteRenderer));
                g.wrongObj = new GameObject("wrong", typeof(SpriteRenderer));
                // Three colours named c0, c1 and c2 through their sprites; Cells reports each cell
                // by these names.
                g.gridDatas = Enumerable.Range(0, 3)
                    .Select(i => new GridColor.GridData { sp = new Sprite { name = "c" + i } }).ToList();
                g.box = box;
                g.targetBox = target;
                g.brush = brush;
                g.brushSp = brush.GetComponent<SpriteRenderer>();
                g.gridPrefab = grid;
                g.btnPrefab = btn;
                g.spriteAltas = new SpriteAtlas();
                g.ok = Button("okBtn", 1);
                g.reset = Button("resetBtn", -1);
            });
            Run(0.1f);
        }
        // Lists the cells in child order, inactive ones included; an inactive cell, like the hole
        // in level 3, shows as "-".
        string Cells()
        {
            return string.Join(" ", box.GetComponentsInChildren<GridColorItem>(true)
                .Select(i => i.gameObject.activeSelf ? i.sp.sprite.name : "-"));
        }
        // Taps a side button at world (x, y) and waits 0.6 s for the brush sweep to finish.
        void Sweep(float x, float y)
        {
            LevelScene.Tap(new Vector3(x, y, 0));
            Run(0.6f);
        }

        // Level 1 (2 x 2): the target is the first column painted with colour 1.
        Build(1);
        Assert.Equal("game_tip_grid_1", StaticConstVariable.baseLevelMgr.TipsData.tipsImage.name);
        Assert.Equal("c0 c0 c0 c0", Cells());
        // The sweep from the left paints the first two cells with c1, which is not the target, so
        // OK shows the wrong mark.
        Sweep(-2, 0.5f);
        Assert.Equal("c1 c1 c0 c0", Cells());
        LevelScene.Tap(game.ok.gameObject);
        SpriteRenderer wrong = game.wrongObj.GetComponent<SpriteRenderer>();
        Run(0.4f);
        // The wrong mark fades in and out: alpha at least 0.5 after 0.4 s and back to 0 by 1.1 s.
        Assert.InRange(wrong.color.a, 0.5f, 1);
        Run(0.7f);
        Assert.Equal(0, wrong.color.a, 2);
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // Reset puts every cell back to c0 at once, with no wait.
        LevelScene.Tap(game.reset.gameObject);
        Assert.Equal("c0 c0 c0 c0", Cells());
        // The sweep from above at x = -0.5 paints the first and third cells, which matches the
        // target.
        Sweep(-0.5f, 2);
        Assert.Equal("c1 c0 c1 c0", Cells());
        LevelScene.Tap(game.ok.gameObject);
        AssertWon("GridColor");
        Assert.Equal(2, StaticConstVariable.gameData.gridColorUnlockLevel);

        // Level 3 (3 x 3, a hole in the middle): buttons on all four sides, and the order of the sweeps matters.
        Restart();
        Build(3);
        Assert.Equal("c0 c0 c0 c0 - c0 c0 c0 c0", Cells());
        // Left, right, top and bottom in this order give the expected pattern, and the hole stays
        // "-" throughout.
        Sweep(-2.5f, 1);
        Sweep(2.5f, -1);
        Sweep(-1, 2.5f);
        Sweep(1, -2.5f);
        Assert.Equal("c2 c1 c1 c2 - c1 c2 c2 c1", Cells());
        LevelScene.Tap(game.ok.gameObject);
        AssertWon("GridColor");
    }

    [Fact]
    public void PourWaterFillsPoursTheLesserAndEmpties()
    {
        Level(GameType.PourWater);
        GameObject faucet = LevelScene.Sprite("faucet", 0, 3);
        faucet.layer = 9;
        LevelScene.Add<PourWaterGame>(new GameObject("PourWaterGame"), g =>
        {
            g.winV = new Vector2(2, 1);
            g.right = new GameObject("right", typeof(SpriteRenderer));
            g.faucetAnim = faucet.AddComponent<Animation>();
        });
        Cup Cup(float x, float capacity)
        {
            GameObject go = LevelScene.Sprite("cup", x, -2);
            go.tag = "box";
            go.layer = 9;
            Transform Child(string name, float y)
            {
                Transform t = new GameObject(name).transform;
                t.SetParent(go.transform, false);
                t.localPosition = new Vector3(0, y, 0);
                return t;
            }
            return LevelScene.Add<Cup>(go, c =>
            {
                // volumel holds the current amount and then the capacity, so each cup starts
                // empty; the text shows them as current L/capacity L.
                c.volumel = new Vector2(0, capacity);
                c.water = Child("water", 0);
                c.bottom = Child("bottom", -0.5f);
                c.top = c.topCenter = Child("top", 0.5f);
                c.center = c.cup = Child("cup", 0);
                c.waterPour = Child("waterPour", 0);
                c.volumelText = new GameObject("text", typeof(Text)).GetComponent<Text>();
                c.sortingGroup = go.AddComponent<SortingGroup>();
                c.size = Vector2.one;
            });
        }
        Cup a = Cup(-1.5f, 3), b = Cup(1.5f, 2);
        Button empty = new GameObject("EmptyBtn", typeof(Button)).GetComponent<Button>();
        // The empty button is wired to cup b only.
        empty.onClick.AddListener(b.powerWaterBtn);
        Run(0.1f);
        string Texts()
        {
            return a.volumelText.text + " " + b.volumelText.text;
        }
        // Drags the cup onto a target and gives the pour animation 2 s.
        void Pour(Cup cup, Vector3 to)
        {
            LevelScene.Drag(cup.gameObject, to);
            Run(2);
        }

        // Nothing to pour from an empty cup: it goes back.
        Vector3 home = b.transform.position;
        Pour(b, a.transform.position);
        Near(home, b.transform.position);
        Assert.Equal("0L/3L 0L/2L", Texts());

        // Dropping a on the faucet fills it to its 3 L capacity and the faucet plays its closing
        // clip.
        Pour(a, faucet.transform.position);
        Assert.Equal("faucetClose", faucet.GetComponent<Animation>().lastPlayed);
        Assert.Equal("3L/3L 0L/2L", Texts());
        // A pour moves the smaller of the water held and the room left: min(3, 2 - 0) = 2, which
        // leaves 1 L and 2 L.
        Pour(a, b.transform.position);
        Assert.Equal("1L/3L 2L/2L", Texts());
        LevelScene.TapUI("EmptyBtn");
        Run(2);
        Assert.Equal("1L/3L 0L/2L", Texts());
        Assert.Equal(GameResult.Playing, LevelScene.Result);
        // min(1, 2 - 0) = 1, so a empties into b.
        Pour(a, b.transform.position);
        Assert.Equal("0L/3L 1L/2L", Texts());
        AssertWon("PourWater");
    }
}
