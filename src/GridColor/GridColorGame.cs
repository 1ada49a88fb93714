/*
 * Runs a grid-painting puzzle: a level read from JSON gives a start grid, a target grid and rows
 * of side buttons, and clicking a side button sweeps a brush across one row or column, repainting
 * each cell it passes with that button's sprite. Start loads the level, builds the playable grid,
 * the smaller target grid and the buttons, then wires the OK and reset buttons. Update turns
 * clicks into sweeps, and moveBrush maps the tweened brush position to cell indices. The isMove
 * and isShowResult flags block new clicks while a sweep or a result animation runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.U2D;
namespace GridColor
{
    /// <summary>
    /// Sprite and scale for one colour; the level lists refer to entries by their index in
    /// gridDatas, and -1 stands for a cell or button with no sprite.
    /// </summary>
    [System.Serializable]
    public class GridData
    {
        public Sprite sp;
        public Vector2 scale = Vector2.one;
    }

    [System.Serializable]
    public class LevelDataList
    {
        public List<LevelData> levels;
    }

    /// <summary>
    /// One level as stored in JSON: x columns by y rows, where no and wno each hold x*y sprite
    /// indices in row-major order (entry x*row+column) for the start and target grids.
    /// </summary>
    [System.Serializable]
    public class LevelData
    {
        public int x;
        public int y;
        public int winMoveStep;
        /// <summary>
        /// A value of 1 turns on the buttons for that side; tno and bno then need x entries, one
        /// per column, and lno and rno need y entries, one per row.
        /// </summary>
        public int top;
        public int bottom;
        public int left;
        public int right;
        public List<int> no;
        public List<int> wno;
        public List<int> tno;
        public List<int> bno;
        public List<int> lno;
        public List<int> rno;
    }
    public class GridColorGame : MonoBehaviour
    {
        public GameObject rightObj;

        public GameObject wrongObj;

        public int moveStep;

        public int winMoveStep;

        public Vector2 gridSize = Vector2.one;

        /// <summary>
        /// Indexed by the sprite numbers in the level lists; a -1 is handed to cells and buttons as
        /// a null GridData instead.
        /// </summary>
        public List<GridData> gridDatas;
        public GameObject box;
        public GameObject targetBox;
        public GameObject brush;
        public SpriteRenderer brushSp;
        public GameObject gridPrefab;
        public GameObject btnPrefab;
        /// <summary>
        /// Holds only the playable grid's cells, added in the same row-major order as no, so
        /// gridItems[i] pairs with no[i] and wno[i].
        /// </summary>
        public List<GridColorItem> gridItems = new List<GridColorItem>();
        int x;
        int y;
        int left;
        int right;
        int top;
        int bottom;
        List<int> no;
        List<int> wno;
        List<int> tno;
        List<int> bno;
        List<int> lno;
        List<int> rno;
        /// <summary>
        /// Set while a result sprite animates, and left set after a win.
        /// </summary>
        bool isShowResult = false;
        /// <summary>
        /// Set for the length of one brush sweep.
        /// </summary>
        bool isMove = false;
        public float offset = 0.5f;
        /// <summary>
        /// Both arrays are indexed by y - 1 in initRender, so levels must have between one and five
        /// rows.
        /// </summary>
        float[] boxScale = new float[] { 1, 1, 1, 0.8f, 0.8f };//底盘缩放
        float[] targetScale = new float[] { 1, 1, 1, 0.8f, 0.8f };//目标底盘缩放

        public SpriteAtlas spriteAltas;

        public TwoDButton ok;
        public TwoDButton reset;
        void Start()
        {
            // The level has to load first because every build step reads x, y and the index lists.
            loadLevelConfig();
            initRender();
            ok.onClickEvent.AddListener(() =>
            {
                // OK presses are ignored while a result is showing.
                if (isShowResult)
                {
                    return;
                }
                if (checkWin())//检查胜利
                {
                    showResult(true, box.transform.position);
                }
                else//检查失败
                {
                    showResult(false, box.transform.position);
                }
            });
            reset.onClickEvent.AddListener(() =>
            {
                // Restores each cell to its starting sprite by position; moveStep keeps its count.
                for (int i = 0; i < no.Count; i++)
                {
                    gridItems[i].init(no[i], no[i] == -1 ? null : gridDatas[no[i]]);
                }
            });
        }

        void initRender()
        {
            // Only the playable grid fills gridItems; the target grid is for display and is built
            // at 0.8 scale.
            createBox(box, no, 1, true);
            createBox(targetBox, wno, 0.8f, false);
            createBtn();

            // createBox already set the target to 0.8, so this multiplies it: with three rows it
            // stays 0.8, with four it becomes 0.64.
            targetBox.transform.localScale *= targetScale[y - 1];
            box.transform.localScale = Vector3.one * boxScale[y - 1];
        }
        void Update()
        {
            // Clicks are dropped while the pointer is over GUI, during level animation, while a
            // result shows and during a sweep, so one sweep finishes before the next can start.
            if (UIRoot.CheckGuiRaycastObjects())
            {
                return;
            }
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
            {
                return;
            }
            if (isShowResult)
            {
                return;
            }
            if (isMove)
            {
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider == null)
                {
                    return;
                }
                // Only colliders tagged btn start a sweep, and of those, the ones named resetBtn
                // or okBtn are excluded.
                if (!hit.collider.tag.Equals("btn"))
                {
                    return;
                }
                if (hit.collider.name.Equals("resetBtn"))
                {
                    return;
                }
                if (hit.collider.name.Equals("okBtn"))
                {
                    return;
                }
                MonoSingleton<ModuleManager>.Instance.audioManger.PlayButtonClickAudio();
                GridColorBtn btn = hit.collider.GetComponent<GridColorBtn>();
                // Every sweep counts as a move, whether or not it changes any cell.
                moveStep++;
                initBrush(btn.idx, btn.transform.position);
                moveBrush(btn);
            }
        }

        void createBox(GameObject tBox, List<int> targetNo, float scale, bool addItems)
        {
            Vector3 pos = Vector3.zero;
            // Centres the grid on its parent: with x = 3 and cell width 1, startX is -1.5 + 0.5 =
            // -1, giving columns at -1, 0 and 1; rows run downward from startY.
            float startX = -gridSize.x * x / 2f + gridSize.x / 2f;
            float startY = gridSize.y * y / 2f - gridSize.y / 2f;
            for (int j = 0; j < y; j++)
            {
                for (int i = 0; i < x; i++)
                {
                    GameObject obj = GameObject.Instantiate(gridPrefab);
                    pos.x = startX + i * gridSize.x;
                    pos.y = startY - j * gridSize.y;
                    obj.transform.SetParent(tBox.transform);
                    obj.transform.localPosition = pos;
                    GridColorItem item = obj.GetComponent<GridColorItem>();
                    // Cells are read row-major, so the cell in row j, column i takes entry x*j +
                    // i.
                    int idx = targetNo[x * j + i];
                    item.init(idx, idx == -1 ? null : gridDatas[idx]);
                    if (addItems)
                    {
                        gridItems.Add(item);
                    }
                }
            }
            // Scale is applied after placing the cells, so their local positions stay in grid
            // units.
            tBox.transform.localScale = Vector3.one * scale;
        }

        void createBtn()
        {
            // Buttons sit one cell plus offset outside the grid edge: with y = 3, cell height 1
            // and offset 0.5, top buttons sit at y = 2.5 and bottom ones at -2.5. Each button gets
            // its sprite index and its column or row number j.
            Vector3 pos = Vector3.zero;
            float startX = -gridSize.x * x / 2f + gridSize.x / 2f;
            float startY = gridSize.y * y / 2f - gridSize.y / 2f;
            int idx;
            for (int j = 0; j < x; j++)
            {
                if (top == 1)//上侧
                {
                    idx = tno[j];
                    GameObject btn = GameObject.Instantiate(btnPrefab);
                    btn.GetComponent<GridColorBtn>().init(GridBtnType.top, idx, j, idx == -1 ? null : gridDatas[idx]);
                    pos.x = startX + j * gridSize.x;
                    pos.y = gridSize.y * y / 2f + gridSize.y / 2f + offset;
                    // Every button is a child of the playable box, so it shares the scale
                    // initRender gives that box.
                    btn.transform.SetParent(box.transform);
                    btn.transform.localPosition = pos;
                }
                if (bottom == 1)//下侧
                {
                    idx = bno[j];
                    GameObject btn = GameObject.Instantiate(btnPrefab);
                    btn.GetComponent<GridColorBtn>().init(GridBtnType.bottom, idx,j, idx == -1 ? null : gridDatas[idx]);
                    pos.x = startX + j * gridSize.x;
                    pos.y = -gridSize.y * y / 2f - gridSize.y / 2f - offset;
                    btn.transform.SetParent(box.transform);
                    btn.transform.localPosition = pos;
                }
            }
            for (int j = 0; j < y; j++)
            {
                if (left == 1)//左侧
                {
                    idx = lno[j];
                    GameObject btn = GameObject.Instantiate(btnPrefab);
                    btn.GetComponent<GridColorBtn>().init(GridBtnType.left, idx, j, idx == -1 ? null : gridDatas[idx]);
                    pos.x = -gridSize.x * x / 2f - gridSize.x / 2f - offset;
                    pos.y = startY - j * gridSize.y;
                    btn.transform.SetParent(box.transform);
                    btn.transform.localPosition = pos;
                }
                if (right == 1)//右侧
                {
                    idx = rno[j];
                    GameObject btn = GameObject.Instantiate(btnPrefab);
                    btn.GetComponent<GridColorBtn>().init(GridBtnType.right, idx, j, idx == -1 ? null : gridDatas[idx]);
                    pos.x = gridSize.x * x / 2f + gridSize.x / 2f + offset;
                    pos.y = startY - j * gridSize.y;
                    btn.transform.SetParent(box.transform);
                    btn.transform.localPosition = pos;
                }
            }
        }


        /// <summary>
        /// 初始化刷
        /// </summary>
        /// <param name="idx">贴图位置</param>
        /// <param name="pos">初始位置</param>
        void initBrush(int idx, Vector3 pos)
        {
            // Copies the clicked button's sprite and scale to the brush and puts the brush on the
            // button, so the sweep starts from the button's position.
            brushSp.sprite = gridDatas[idx].sp;
            brushSp.transform.localScale = gridDatas[idx].scale;
            brush.transform.position = pos;
            brush.SetActive(true);
        }

        /// <summary>
        /// 移动刷(需要移动的贴上颜色，刷子隐藏)
        /// </summary>
        /// <param name="btn">按钮</param>
        void moveBrush(GridColorBtn btn)
        {
            // Each branch tweens the brush for 0.5 s to the centre of the far row or column. On
            // every tween update it counts how many whole cells the brush has travelled since the
            // button; the offset terms cancel, so step is floor(distance / cell size). The cell
            // for that step is repainted on each frame the brush is in it, and isMove is cleared
            // only when the tween completes.
            GridBtnType type = btn.type;
            isMove = true;
            float time = 0.5f;
            if (type == GridBtnType.top)
            {
                float startY = brush.transform.localPosition.y - offset;
                float endY = -gridSize.y * y / 2f + gridSize.y / 2f;
                brush.transform.DOLocalMoveY(endY, time).OnUpdate(() =>
                {
                    // Example with y = 3, cell height 1 and offset 0.5: the brush starts at 2.5;
                    // at 1.4 it has travelled 1.1, so step is 1 and row 0 is painted; at the end,
                    // -1, it has travelled 3.5, so step is 3 and row 2 is painted.
                    int step = (int)Mathf.Floor((startY - endY - (brush.transform.localPosition.y - offset - endY)) / gridSize.y);
                    if (step > 0)
                    {
                        // btn.offset serves as the button's column here; step 0 means the brush is
                        // still above the grid.
                        int idx = (x * (step - 1)) + btn.offset;
                        gridItems[idx].init(btn.idx, gridDatas[btn.idx]);
                    }
                }).onComplete = () =>
                {
                    brush.SetActive(false);
                    isMove = false;
                };
            }
            else if (type == GridBtnType.bottom)
            {
                float startY = brush.transform.localPosition.y + offset;
                float endY = gridSize.y * y / 2f - gridSize.y / 2f;
                brush.transform.DOLocalMoveY(endY, time).OnUpdate(() =>
                {
                    // Rows are counted up from the bottom: step 1 gives row y - 1, and step 0
                    // gives row y, which the check below skips.
                    int step = (int)Mathf.Floor((endY - startY - (endY - brush.transform.localPosition.y - offset)) / gridSize.y);
                    int row = y - step;
                    if (row < y)
                    {
                        int idx = (x * row) + btn.offset;
                        gridItems[idx].init(btn.idx, gridDatas[btn.idx]);
                    }
                }).onComplete = () =>
                {
                    brush.SetActive(false);
                    isMove = false;
                };
            }
            else if (type == GridBtnType.left)
            {
                float startX = brush.transform.localPosition.x - offset;
                float endX = gridSize.x * x / 2f - gridSize.x / 2f;
                brush.transform.DOLocalMoveX(endX, time).OnUpdate(() =>
                {
                    // Moves rightward; step counts the whole columns travelled from the button, so
                    // step 1 paints column 0 of row btn.offset.
                    int step = (int)Mathf.Floor((endX - startX - (endX - brush.transform.localPosition.x + offset)) / gridSize.x);
                    if (step > 0)
                    {
                        int idx = (x * btn.offset) + (step - 1);
                        gridItems[idx].init(btn.idx, gridDatas[btn.idx]);
                    }
                }).onComplete = () =>
                {
                    brush.SetActive(false);
                    isMove = false;
                };
            }
            else if (type == GridBtnType.right)
            {
                float startX = brush.transform.localPosition.x + offset;
                float endX = -gridSize.x * x / 2f + gridSize.x / 2f;
                brush.transform.DOLocalMoveX(endX, time).OnUpdate(() =>
                {
                    // Moves leftward; column = x - step, so the first whole cell travelled paints
                    // the rightmost column, x - 1.
                    int step = (int)Mathf.Floor((startX - endX - (brush.transform.localPosition.x + offset - endX)) / gridSize.x);
                    int column = x - step;
                    if (column < x)
                    {
                        int idx = (x * btn.offset) + column;
                        gridItems[idx].init(btn.idx, gridDatas[btn.idx]);
                    }
                }).onComplete = () =>
                {
                    brush.SetActive(false);
                    isMove = false;
                };
            }
        }

        bool checkOver()
        {
            return moveStep >= winMoveStep;
        }

        bool checkWin()
        {
            // Compares every playable cell with the target list, and the first mismatch makes it a
            // loss.
            bool win = true;
            for (int i = 0; i < wno.Count; i++)
            {
                if (gridItems[i].idx != wno[i])
                {
                    win = false;
                    break;
                }
            }
            return win;
        }

        void loadLevelConfig()
        {
            // The JSON list is read with level - 1, so level 1 maps to the first entry.
            int level = StaticConstVariable.gameData.gridColorLevel;
            string json = MonoSingleton<ModuleManager>.Instance.resManager.LoadLevel("GridColorLevel");
            LevelDataList levelList = JsonUtility.FromJson<LevelDataList>(json);
            LevelData levelData = levelList.levels[level - 1];
            x = levelData.x;
            y = levelData.y;
            moveStep = 0;
            winMoveStep = levelData.winMoveStep;
            top = levelData.top;
            bottom = levelData.bottom;
            left = levelData.left;
            right = levelData.right;
            no = levelData.no;
            wno = levelData.wno;
            tno = levelData.tno;
            bno = levelData.bno;
            lno = levelData.lno;
            rno = levelData.rno;
            // Picks the hint sprite whose atlas name ends in the level number.
            StaticConstVariable.baseLevelMgr.TipsData.tipsImage = spriteAltas.GetSprite("game_tip_grid_" + StaticConstVariable.gameData.gridColorLevel);
        }

        void showResult(bool isRight, Vector3 pos){
            GameObject obj;
            float time = 0.5f;
            // Set before the animation starts, so Update and the OK button ignore input while it
            // plays.
            isShowResult = true;
            if (isRight)
            {
                obj = rightObj;
            }
            else
            {
                obj = wrongObj;
            }
            obj.transform.position = pos;
            SpriteRenderer sp = obj.GetComponent<SpriteRenderer>();
            sp.color = new Color(1, 1, 1, 0);
            obj.transform.localScale = Vector3.zero;
            obj.transform.DOScale(Vector3.one, time);
            // A win reports victory and leaves isShowResult set, so input stays blocked. A loss
            // fades the sprite back out and only then clears the flag, which lets the player keep
            // trying.
            sp.DOColor(Color.white, time).onComplete = () =>
            {
                if (isRight)
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }
                else 
                {
                    obj.transform.DOScale(Vector3.zero, time);
                    sp.DOColor(new Color(1, 1, 1, 0), time).onComplete = () =>
                    {
                        isShowResult = false;
                    };
                }   
            };
        }
    }
}
