/*
 * Plays each BrainMaster level without a screen. Each test opens the level through Open, then
 * builds by hand the objects its scene would hold with Piece, Mark and LevelScene.Add, whose
 * callback sets the new component's fields. It runs 0.2 before the first input, then drives the
 * level with taps, drags, and mouse and touch input stepped one Frame at a time. Positions are
 * world units given through At and compared by Near. Won is the shared ending, and tests that need
 * a second try call Restart and rebuild through a local builder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The BrainMaster mode's levels (Level10014 to Level10026), each built as its scene would hold it and played
/// through the engine's input to its result. Level10013 has no driver in the code and is not played.
/// </summary>
public class BrainMasterLevelTests : GameTest
{
    /// <summary>The level picked in the BrainMaster mode, with its scene's camera and LevelMgr.</summary>
    static void Open(int index, string level)
    {
        // The index is the level's place in the mode; every test here passes its level number
        // minus 10012, so Level10014 is 2 and Level10026 is 13.
        LevelScene.Services(GameType.BrainMaster, index);
        // Saved progress: the player has reached this level.
        StaticConstVariable.gameData.brainMasterUnlockLevel = index;
        LevelScene.Level(level);
    }

    /// <summary>A scene sprite with a box collider, a tag and a layer.</summary>
    static GameObject Piece(string name, float x, float y, string tag = "Untagged", int layer = 0, Transform parent = null)
    {
        // The sprite has size 1 and is placed at (x, y); the tag and layer are set after it is
        // made.
        GameObject go = LevelScene.Sprite(name, x, y, 1f, parent);
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    static GameObject Mark(string name)
    {
        // Unlike Piece, this adds no collider and leaves the object at the origin, so it is not
        // meant as a tap target; the level shows or moves it.
        return new GameObject(name, typeof(SpriteRenderer));
    }

    static Vector3 At(float x, float y)
    {
        return new Vector3(x, y, 0);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The tolerance is 0.001 world units, and a failure message prints both vectors.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    static void Playing()
    {
        // Playing means the level has given neither a victory nor a defeat yet.
        Assert.Equal(GameResult.Playing, LevelScene.Result);
    }

    /// <summary>The victory window shows the level's message; the next level is unlocked and this one saved as finished.</summary>
    void Won(int index, string level)
    {
        // The level runs on for 2.5 before the result is read, so a result that comes after a
        // delay is already set.
        Run(2.5f);
        Assert.Equal(GameResult.Victory0, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.VictoryWindow));
        Assert.Equal("victory 0", LevelScene.TextOf("InfoText"));
        // Any exception the engine caught during play fails the level, even if the victory window
        // showed.
        Assert.Empty(Engine.exceptions);
        // Progress is read back after Restart and a fresh BootScene.Services, so these checks pass
        // only if it outlasts the restart. For Open(2, ...), brainMasterUnlockLevel must come back
        // as 3.
        Restart();
        BootScene.Services();
        Assert.Equal(index + 1, StaticConstVariable.gameData.brainMasterUnlockLevel);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(level));
    }

    [Fact]
    public void Level10014SortsEightPiecesIntoTwoBoxesByType()
    {
        Open(2, "Level10014");
        GameObject[] boxes = new GameObject[2];
        for (int b = 0; b < 2; b++)
        {
            // The baskets sit at (-2, -3) and (-2, 3). At scale 0.3, the collider size of 3 gives
            // a 0.9 by 0.9 world box.
            GameObject basket = Piece("basket" + b, -2, b == 0 ? -3 : 3, layer: 9);
            basket.transform.localScale = Vector3.one * 0.3f;
            basket.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
            boxes[b] = new GameObject("box" + b);
            boxes[b].transform.SetParent(basket.transform, false);
            // The local (2, 0) is scaled by the basket's 0.3, so each box lands 0.6 to the right
            // of its basket, for example at (-1.4, -3).
            boxes[b].transform.localPosition = At(2, 0);
        }
        GameObject point = new GameObject("point");
        var pieces = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            // All eight pieces start at (0, 0) under point, and only piece 0 is active. Types
            // alternate with i % 2, so the even pieces are type 0 and the odd ones type 1.
            GameObject p = Piece("piece" + i, 0, 0, "box", parent: point.transform);
            p.SetActive(i == 0);
            LevelScene.Add<Level10014.Item>(p, it =>
            {
                it.type = i % 2;
                it.sp = p.GetComponent<SpriteRenderer>();
            });
            pieces.Add(p);
        }
        LevelScene.Add<Level10014.Mgr>(new GameObject("Mgr"), m =>
        {
            m.box0 = boxes[0];
            m.box1 = boxes[1];
            m.point = point;
        });
        Run(0.2f);

        // The queue shows one piece at a time; the last two go into the wrong boxes.
        for (int i = 0; i < 8; i++)
        {
            // For i below 6, the drop basket matches the piece's type. Piece 6 (type 0) gets 1 - 0
            // = 1 and piece 7 (type 1) gets 1 - 1 = 0, so both go to the other basket. Each drag
            // starts at (0, 0), where the next piece is shown.
            int type = i < 6 ? i % 2 : 1 - i % 2;
            LevelScene.Drag(At(0, 0), At(-2, type == 0 ? -3 : 3));
            Run(0.3f);
            // A dropped piece is parented to the box of the basket it was dropped on, whether or
            // not its type fits.
            Assert.Equal(boxes[type].transform, pieces[i].transform.parent);
        }
        // No piece is left in the queue once all eight have been placed.
        Assert.Equal(0, point.transform.childCount);
        Run(0.5f);
        Playing();

        // Four and four but mixed: no win until the two are swapped.
        LevelScene.Drag(pieces[6], At(-2, -3));
        Run(0.3f);
        Playing();
        // Piece 6 (type 0) is now in box 0, and piece 7 (type 1) goes to box 1, so each box holds
        // four pieces of one type.
        LevelScene.Drag(pieces[7], At(-2, 3));
        Won(2, "Level10014");
    }

    [Fact]
    public void Level10015KeypadAcceptsOnlyZero()
    {
        Open(3, "Level10015");
        var keys = new Dictionary<int, GameObject>();
        // The keys are placed at x -1.8, -0.6, 0.6 and 1.8. They are named after their values,
        // which the level reads: 10 clears the input and 11 submits it.
        int[] names = { 0, 5, 10, 11 };
        for (int i = 0; i < names.Length; i++)
        {
            keys[names[i]] = Piece(names[i].ToString(), i * 1.2f - 1.8f, 0, "btn");
        }
        Text input = new GameObject("input", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        LevelScene.Add<Level10015.Mgr>(new GameObject("Mgr"), m => m.input = input);
        Run(0.2f);

        LevelScene.Tap(keys[5]);
        Assert.Equal("5", input.text);
        LevelScene.Tap(keys[10]);
        Assert.Equal("", input.text);
        LevelScene.Tap(keys[5]);
        LevelScene.Tap(keys[11]);
        // Submitting "5" shows ERROR, not a defeat.
        Assert.Equal("ERROR", input.text);
        LevelScene.Tap(keys[0]);
        // The next digit replaces ERROR instead of being appended to it.
        Assert.Equal("0", input.text);
        Playing();
        LevelScene.Tap(keys[11]);
        Won(3, "Level10015");
    }

    [Fact]
    public void Level10016SubmitWinsOnlyWithEverySwitchOn()
    {
        // Opens the level and builds the scene. It is used again after Restart, since the first
        // round ends in defeat.
        GameObject[] Build()
        {
            Open(4, "Level10016");
            var switches = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Every switch starts named "1" at x -1, 0 and 1, with an inactive light child.
                // The submit button is named "0" at (0, -2).
                switches[i] = Piece("1", i - 1, 1, "btn");
                GameObject light = new GameObject("light");
                light.transform.SetParent(switches[i].transform, false);
                light.SetActive(false);
            }
            Piece("0", 0, -2, "btn");
            LevelScene.Add<Level10016.Mgr>(new GameObject("Mgr"));
            Run(0.2f);
            return switches;
        }

        GameObject[] s = Build();
        LevelScene.Tap(s[0]);
        // A tap flips the switch's name between "1" and "-1" and shows or hides its light to
        // match.
        Assert.Equal("-1", s[0].name);
        Assert.True(s[0].transform.GetChild(0).gameObject.activeSelf);
        LevelScene.Tap(s[0]);
        Assert.False(s[0].transform.GetChild(0).gameObject.activeSelf);
        // A tap on an overlay UI object over the switch, pressed and released there, leaves the switch.
        GameObject overlay = new GameObject("overlay", typeof(RectTransform));
        Input.SetMousePosition(LevelScene.ScreenOf(s[0].transform.position));
        UnityEngine.EventSystems.EventSystem.Tap(overlay);
        Input.PressMouse();
        Engine.Step(Frame);
        UnityEngine.EventSystems.EventSystem.Tap(overlay);
        Input.ReleaseMouse();
        Engine.Step(Frame);
        Assert.Equal("1", s[0].name);
        // All three switches are off, so submitting loses.
        LevelScene.Tap(At(0, -2));
        Run(0.5f);
        Assert.Equal(GameResult.GameDefeat0, LevelScene.Result);
        Assert.True(LevelScene.Shown(WindowType.DefeatWindow));
        Assert.Equal("defeat 0", LevelScene.TextOf("InfoText"));
        // A defeat does not mark the level as finished.
        Assert.False(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level10016"));
        Assert.Empty(Engine.exceptions);

        Restart();
        s = Build();
        foreach (GameObject sw in s)
        {
            LevelScene.Tap(sw);
        }
        LevelScene.Tap(At(0, -2));
        Won(4, "Level10016");
    }

    [Fact]
    public void Level10017PoliceCatchesTheThiefOnTheGraph()
    {
        Open(5, "Level10017");
        var nodes = new Level10017.CircleItem[4];
        for (int i = 0; i < 4; i++)
        {
            // The nodes lie on the line y = 0 at x -2.25, -0.75, 0.75 and 2.25.
            nodes[i] = Piece("circle" + i, i * 1.5f - 2.25f, 0).AddComponent<Level10017.CircleItem>();
        }
        for (int i = 0; i < 4; i++)
        {
            // The nodes are joined as a chain: 0-1, 1-2 and 2-3.
            nodes[i].circleItems = i == 0 ? new[] { nodes[1] } : i == 3 ? new[] { nodes[2] } : new[] { nodes[i - 1], nodes[i + 1] };
        }
        Transform police = new GameObject("police").transform;
        Transform thief = new GameObject("thief").transform;
        police.position = nodes[0].transform.position;
        thief.position = nodes[3].transform.position;
        LevelScene.Add<Level10017.Mgr>(new GameObject("Mgr"), m =>
        {
            m.police = police;
            m.thief = thief;
            m.policeCircle = nodes[0];
            m.thiefCircle = nodes[3];
        });
        Run(0.2f);

        // Only a neighbour of the police's node can be stepped to.
        LevelScene.Tap(nodes[2].gameObject);
        Run(0.6f);
        // Node 2 is two steps from node 0, so the tap is refused and the police stays put.
        Near(nodes[0].transform.position, police.position);

        // The police steps; the thief's only way is next to the police.
        LevelScene.Tap(nodes[1].gameObject);
        Run(1.2f);
        Near(nodes[1].transform.position, police.position);
        // The thief's node 3 has node 2 as its only neighbour, so the thief moves next to the
        // police on node 1.
        Near(nodes[2].transform.position, thief.position);
        Playing();

        // Tapping the thief's node with the police next to it makes the catch.
        LevelScene.Tap(nodes[2].gameObject);
        Won(5, "Level10017");
    }

    [Fact]
    public void Level10017ThiefWithoutAScoredOrFreeNodeStillGivesTheTurnBack()
    {
        // Line assigns these, and they are read after each build.
        Transform police = null, thief = null;
        // A line of n nodes, the police at one end and the thief at the other.
        Level10017.CircleItem[] Line(int n)
        {
            Open(5, "Level10017");
            var nodes = new Level10017.CircleItem[n];
            for (int i = 0; i < n; i++)
            {
                // The nodes are stacked vertically at y = i - 4, so a line of 9 runs from y -4 to
                // 4.
                nodes[i] = Piece("circle" + i, 0, i - 4).AddComponent<Level10017.CircleItem>();
            }
            for (int i = 0; i < n; i++)
            {
                nodes[i].circleItems = i == 0 ? new[] { nodes[1] } : i == n - 1 ? new[] { nodes[i - 1] } : new[] { nodes[i - 1], nodes[i + 1] };
            }
            police = new GameObject("police").transform;
            thief = new GameObject("thief").transform;
            police.position = nodes[0].transform.position;
            thief.position = nodes[n - 1].transform.position;
            LevelScene.Add<Level10017.Mgr>(new GameObject("Mgr"), m =>
            {
                m.police = police;
                m.thief = thief;
                m.policeCircle = nodes[0];
                m.thiefCircle = nodes[n - 1];
            });
            Run(0.2f);
            return nodes;
        }

        // Too far for any path to score, the thief still steps, and the player moves again.
        var line = Line(9);
        // The police goes to node 1, and the thief, starting on node 8, steps to node 7.
        LevelScene.Tap(line[1].gameObject);
        Run(1.2f);
        Near(line[7].transform.position, thief.position);
        // The police can move to node 2, which shows the turn came back to the player after the
        // thief's step.
        LevelScene.Tap(line[2].gameObject);
        Run(0.6f);
        Near(line[2].transform.position, police.position);
        Assert.Empty(Engine.exceptions);

        // Cornered, the thief stays and the police catches it.
        Restart();
        line = Line(3);
        // Node 1 is the thief's only neighbour, and the police now holds it, so the thief cannot
        // move.
        LevelScene.Tap(line[1].gameObject);
        Run(0.6f);
        LevelScene.Tap(line[2].gameObject);
        Won(5, "Level10017");
    }

    [Fact]
    public void Level10018PiecesWinInTheSlotsOfTheirRoles()
    {
        Open(6, "Level10018");
        var roles = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject role = Piece("role" + i, i * 3 - 1.5f, 2, layer: 9);
            // A z of 2 places the roles after colliders with a smaller z in the order Physics2D
            // queries list them.
            role.transform.position = new Vector3(i * 3 - 1.5f, 2, 2);
            new GameObject("anchor").transform.SetParent(role.transform, false);
            roles.Add(role);
        }
        Transform outParent = new GameObject("pieces").transform;
        var holder = new GameObject("holder").AddComponent<Level10018.Item>();
        var pieces = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Piece "0" starts at (-1, -2) and piece "1" at (1, -2), both under outParent.
            pieces[i] = Piece(i.ToString(), i * 2 - 1, -2, "box", parent: outParent);
            LevelScene.Add<Level10018.Item>(pieces[i], it =>
            {
                it.outParent = outParent;
                it.parentItem = holder;
                it.size = Vector2.one;
            });
        }
        LevelScene.Add<Level10018.Mgr>(new GameObject("Mgr"), m => m.roles = roles);
        Run(0.2f);

        // Piece 1 in role 0's slot is wrong; taken out onto no slot it goes back.
        LevelScene.Drag(pieces[1], roles[0].transform.position);
        Run(0.3f);
        // A piece dropped in the wrong slot still stays there, and the level goes on.
        Assert.Equal(roles[0].transform, pieces[1].transform.parent);
        Playing();
        LevelScene.Drag(pieces[1], At(0, 0));
        Run(0.3f);
        // With no role under (0, 0), piece 1 returns to outParent at its starting point (1, -2).
        Assert.Equal(outParent, pieces[1].transform.parent);
        Near(At(1, -2), pieces[1].transform.position);

        // Piece i in role i's slot is the winning arrangement.
        LevelScene.Drag(pieces[0], roles[0].transform.position);
        LevelScene.Drag(pieces[1], roles[1].transform.position);
        Won(6, "Level10018");
    }

    [Fact]
    public void Level10019OnlyTheYesAnswerWins()
    {
        Open(7, "Level10019");
        GameObject right = Mark("right");
        GameObject wrong = Mark("wrong");
        foreach (GameObject m in new[] { right, wrong })
        {
            m.SetActive(false);
            // Only the right mark's effect is flagged as a victory.
            m.AddComponent<ShowBigToSmallEffect>().isVictory = m == right;
        }
        GameObject yes = Piece("yes", -1, 0, "btn");
        GameObject no = Piece("no", 1, 0, "btn");
        LevelScene.Add<Level10019.Mgr>(new GameObject("Mgr"), m =>
        {
            m.right = right;
            m.wrong = wrong;
        });
        Run(0.2f);

        LevelScene.Tap(no);
        // The wrong mark is copied rather than shown in place, so it is found by its "(Clone)"
        // name and sits on the tapped button.
        Near(no.transform.position, LevelScene.Find("wrong(Clone)").transform.position);
        Run(1.5f);
        // The wrong answer leaves the level playing.
        Playing();
        LevelScene.Tap(yes);
        Won(7, "Level10019");
    }

    [Fact]
    public void Level10020WinsOnceMostOfTheCoverIsScratched()
    {
        Open(8, "Level10020");
        // A cover of size 2 at the origin spans -1 to 1 on each axis, so each of the raster's 10
        // cells per row is 0.2 wide, and the rub points c * 0.2 - 0.9 hit the cell centres.
        ScratchTest cover = LevelScene.Sprite("cover", 0, 0, 2).AddComponent<ScratchTest>();
        LevelScene.Add<Level10020.Mgr>(new GameObject("Mgr"), m => m.scratch = cover);
        Run(0.2f);

        // Rubs the cover row by row, one cell of its 10 x 10 raster a frame.
        void Rub(int fromRow, int toRow)
        {
            Input.PressMouse();
            for (int r = fromRow; r < toRow; r++)
            {
                for (int c = 0; c < 10; c++)
                {
                    Input.SetMousePosition(LevelScene.ScreenOf(At(c * 0.2f - 0.9f, r * 0.2f - 0.9f)));
                    Engine.Step(Frame);
                }
            }
            Input.ReleaseMouse();
            Engine.Step(Frame);
        }

        // Rows 0 to 4 give 50 of the 100 cells.
        Rub(0, 5);
        // Rows 0 and 1 are already rubbed, so this adds no cells and the count stays at 50.
        Rub(0, 2);
        Run(0.5f);
        Playing();
        // Rows 5 to 8 add 40 cells, for 90 of 100 with row 9 untouched. That wins, so the
        // threshold lies above 50 and at most 90 cells.
        Rub(5, 9);
        Won(8, "Level10020");
    }

    [Fact]
    public void Level10021ThrowingTheSunOffTheEdgeBringsTheNight()
    {
        Open(9, "Level10021");
        GameObject wrong = Mark("wrong");
        GameObject moon = Mark("moon");
        moon.transform.position = At(1.5f, 3);
        moon.SetActive(false);
        SpriteRenderer star = Mark("star").GetComponent<SpriteRenderer>();
        GameObject bat = new GameObject("bat");
        new GameObject("sleep").transform.SetParent(bat.transform, false);
        new GameObject("fly").transform.SetParent(bat.transform, false);
        // The bat starts with its sleep child shown and its fly child hidden.
        bat.transform.GetChild(1).gameObject.SetActive(false);
        GameObject sun = Piece("sun", 0, 2, "box");
        LevelScene.Add<Level10021.Item>(sun, it => it.sp = sun.GetComponent<SpriteRenderer>());
        LevelScene.Add<Level10021.Mgr>(new GameObject("Mgr"), m =>
        {
            m.wrong = wrong;
            m.moon = moon;
            m.star = star;
            m.bat = bat;
        });
        Run(0.2f);

        // Dropped inside the screen: the sun goes back and the wrong mark shows where it was dropped.
        LevelScene.Drag(sun, At(0, 0));
        Run(0.3f);
        Near(At(0, 2), sun.transform.position);
        // The wrong mark appears at the drop point (0, 0), not where the sun went back to.
        Near(At(0, 0), wrong.transform.position);
        Run(1f);
        Playing();

        // In this scene, a drop at y 4.5 counts as past the edge; a drop at 0 does not.
        LevelScene.Drag(sun, At(0, 4.5f));
        Run(0.3f);
        // The thrown sun carries on 3 further, to (0, 7.5).
        Near(At(0, 7.5f), sun.transform.position);
        Assert.True(moon.activeSelf);
        Run(1.3f);
        // The moon, shown when the sun left, ends at the position set for it in the scene.
        Near(At(1.5f, 3), moon.transform.position);
        Assert.True(bat.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(bat.transform.GetChild(0).gameObject.activeSelf);
        Won(9, "Level10021");
    }

    [Fact]
    public void Level10022SwattedFliesRespawnUntilTheSloughLeadsThemOff()
    {
        Open(10, "Level10022");
        // The manager is made first so each Fly can be handed it.
        var mgr = LevelScene.Add<Level10022.Mgr>(new GameObject("Mgr"));
        GameObject Fly(Transform slot)
        {
            GameObject fly = LevelScene.Sprite("fly", 0, 0, 1f, slot);
            fly.transform.localPosition = Vector3.zero;
            // The fly's collider is a trigger, so the swatter touches it through trigger messages
            // rather than a solid contact.
            fly.GetComponent<BoxCollider2D>().isTrigger = true;
            var anim = fly.AddComponent<Animation>();
            Level10022.Fly f = fly.AddComponent<Level10022.Fly>();
            f.mgr = mgr;
            f.anim = anim;
            return fly;
        }
        GameObject flys = new GameObject("flys");
        Transform slot0 = new GameObject("slot0").transform;
        slot0.SetParent(flys.transform, false);
        slot0.localPosition = At(-1, 1);
        GameObject fly0 = Fly(slot0);
        mgr.flys = flys;
        // The template is built like a live fly but has no parent and is hidden, so new flies are
        // copied from it.
        mgr.flyPre = Fly(null);
        mgr.flyPre.SetActive(false);
        var items = new Dictionary<string, GameObject>();
        foreach (string name in new[] { "swatter", "slough" })
        {
            GameObject item = Piece(name, name == "swatter" ? -2.5f : 2, -3, "box");
            LevelScene.Add<Level10022.Item>(item, it => it.sp = item.GetComponent<SpriteRenderer>());
            items[name] = item;
        }
        // A trigger pair needs at least one Rigidbody2D, and a gravity scale of 0 keeps the
        // swatter from falling.
        items["swatter"].AddComponent<Rigidbody2D>().gravityScale = 0;
        Run(0.2f);

        // The swatter kills the fly; once it is back home a new fly comes into the empty slot.
        LevelScene.Drag(items["swatter"], slot0.position);
        // The die animation is playing right after the drop, before any further Run.
        Assert.Equal("die0", fly0.GetComponent<Animation>().lastPlayed);
        Run(1.6f);
        // Unity's overloaded == makes a destroyed object equal null.
        Assert.True(fly0 == null);
        Near(At(-2.5f, -3), items["swatter"].transform.position);
        Assert.Equal(1, slot0.childCount);
        // The new fly takes the slot's position and is active.
        Near(slot0.position, slot0.GetChild(0).position);
        Assert.True(slot0.GetChild(0).gameObject.activeSelf);

        // The slough dropped inside the screen goes back; thrown past the bottom edge, the flies follow it.
        LevelScene.Drag(items["slough"], At(0, -1));
        Run(0.3f);
        Near(At(2, -3), items["slough"].transform.position);
        Playing();
        // At y -4.5 the slough is past the bottom edge.
        LevelScene.Drag(items["slough"], At(0, -4.5f));
        // A second press and drag to the top edge while the slough flies takes nothing.
        LevelScene.Drag(At(0, 0), At(0, 4.5f));
        Run(0.8f);
        // The slough carries on 3 further, to (0, -7.5), and the flys root ends at the same point.
        Near(At(0, -7.5f), items["slough"].transform.position);
        Near(items["slough"].transform.position, flys.transform.position);
        Won(10, "Level10022");
    }

    [Fact]
    public void Level10023SpreadingTwoFingersOnTheHeldAppleSplitsIt()
    {
        Open(11, "Level10023");
        GameObject apple = LevelScene.Sprite("apple", 0, 0, 2);
        GameObject[] halves = { Mark("apple1"), Mark("apple2") };
        halves[0].SetActive(false);
        halves[1].SetActive(false);
        LevelScene.Add<Level10023.Mgr>(new GameObject("Mgr"), m =>
        {
            m.apple = apple;
            m.apple1 = halves[0];
            m.apple2 = halves[1];
        });
        Run(0.2f);

        // The first finger presses at `at`; both fingers move apart for some frames, then lift.
        void Spread(Vector3 at, int frames)
        {
            Vector2 screen = LevelScene.ScreenOf(at);
            Input.SetMousePosition(screen);
            Input.PressMouse();
            for (int i = 1; i <= frames; i++)
            {
                // Finger 0 moves left and finger 1, starting 50 pixels to the right, moves right,
                // 10 pixels each per frame. The gap after frame i is 50 + 20i, so 170 pixels after
                // 6 frames and 290 after 12.
                Input.SetTouches(
                    new Touch { fingerId = 0, position = screen + new Vector2(-10 * i, 0), deltaPosition = new Vector2(-10, 0), phase = TouchPhase.Moved },
                    new Touch { fingerId = 1, position = screen + new Vector2(50 + 10 * i, 0), deltaPosition = new Vector2(10, 0), phase = TouchPhase.Moved });
                Engine.Step(Frame);
            }
            Input.SetTouches();
            Input.ReleaseMouse();
            Engine.Step(Frame);
        }

        // The spread starts at (2, 3), off the apple, which spans -1 to 1, so nothing splits.
        Spread(At(2, 3), 6);
        Run(1f);
        Playing();
        Assert.False(halves[0].activeSelf);

        // The fingers go on moving well past the win; the apple is gone once the halves show.
        Spread(apple.transform.position, 12);
        Run(0.3f);
        // Both halves show together, and the apple is hidden by a zero alpha rather than
        // deactivated.
        Assert.True(halves[0].activeSelf && halves[1].activeSelf);
        Assert.Equal(0f, apple.GetComponent<SpriteRenderer>().color.a);
        Won(11, "Level10023");
    }

    [Fact]
    public void Level10025TheLoadedGunOpensTheLock()
    {
        Open(12, "Level10025");
        Level10025.Item Item(string name, float x, float y, int layer, string tips)
        {
            GameObject go = Piece(name, x, y, "box", layer);
            return LevelScene.Add<Level10025.Item>(go, it =>
            {
                it.sp = go.GetComponent<SpriteRenderer>();
                it.size = Vector2.one;
                it.tips = tips;
            });
        }
        // The gun and the lock are on layer 9; the bullet and the open button are on layer 0. The
        // bullet has an empty tip.
        GameObject bullet = Item("bullet", -2, -3, 0, "").gameObject;
        GameObject gun = Item("gun", 0, -3, 9, "load the gun").gameObject;
        GameObject openBtn = Item("openBtn", 2, -3, 0, "look around").gameObject;
        Piece("lock", 0, 2, layer: 9);
        Text tipsText = new GameObject("tips", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Animation tipsAnim = new GameObject("tipsAnim").AddComponent<Animation>();
        Animation gunAnim = gun.AddComponent<Animation>();
        LevelScene.Add<Level10025.Mgr>(new GameObject("Mgr"), m =>
        {
            m.tipsText = tipsText;
            m.tipsAnim = tipsAnim;
            m.gunAnim = gunAnim;
        });
        Run(0.2f);

        // A tap on the open button shows its own tip.
        LevelScene.Tap(openBtn);
        Assert.Equal("look around", tipsText.text);
        Assert.Equal("showTips", tipsAnim.lastPlayed);

        // The empty gun on the lock only shows its tip and goes back.
        LevelScene.Drag(gun, At(0, 2));
        Run(0.3f);
        Assert.Equal("load the gun", tipsText.text);
        Near(At(0, -3), gun.transform.position);

        // Dropping the bullet on the gun loads it: the bullet is destroyed and the gun plays and
        // takes the name gunLoad.
        LevelScene.Drag(bullet, gun.transform.position);
        Run(0.1f);
        Assert.True(bullet == null);
        Assert.Equal("gunLoad", gunAnim.lastPlayed);
        Assert.Equal("gunLoad", gun.name);
        Playing();

        // The same drag that only showed a tip before wins now that the gun is loaded.
        LevelScene.Drag(gun, At(0, 2));
        Won(12, "Level10025");
    }

    [Fact]
    public void Level10026WrongAnswersShowTheirTipAndYesWins()
    {
        Open(13, "Level10026");
        var boxes = new Dictionary<string, GameObject>();
        // Only "no" carries a tip text. Yes sits at (1.5, 0), no at (-1.5, 0) and maybe at (0,
        // -2).
        foreach (var (name, tips, x) in new[] { ("yes", "", 1.5f), ("no", "think again", -1.5f), ("maybe", "", 0f) })
        {
            boxes[name] = Piece(name, x, name == "maybe" ? -2 : 0, "box");
            LevelScene.Add<Level10026.Item>(boxes[name], it => it.tips = tips);
        }
        GameObject wrong = Mark("wrong");
        Text tipsText = new GameObject("tips", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Animation tipsAnim = new GameObject("tipsAnim").AddComponent<Animation>();
        LevelScene.Add<Level10026.Mgr>(new GameObject("Mgr"), m =>
        {
            m.right = Mark("right");
            m.wrong = wrong;
            m.tipsText = tipsText;
            m.tipsAnim = tipsAnim;
        });
        Run(0.2f);

        LevelScene.Tap(boxes["no"]);
        Assert.Equal("think again", tipsText.text);
        Assert.Equal("showTips", tipsAnim.lastPlayed);
        Near(boxes["no"].transform.position, wrong.transform.position);
        Run(1.2f);
        LevelScene.Tap(boxes["maybe"]);
        // An answer with an empty tip does not play the tips animation again, but the wrong mark
        // still moves to it.
        Assert.Equal(1, tipsAnim.playCount);
        Near(boxes["maybe"].transform.position, wrong.transform.position);
        Run(1.2f);
        Playing();

        LevelScene.Tap(boxes["yes"]);
        // Once the right answer is given, no further tap is judged.
        LevelScene.Tap(boxes["no"]);
        // After yes, the tap on no neither plays the tips animation nor moves the wrong mark away
        // from maybe.
        Assert.Equal(1, tipsAnim.playCount);
        Near(boxes["maybe"].transform.position, wrong.transform.position);
        Won(13, "Level10026");
    }
}
