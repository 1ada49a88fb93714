/*
 * Runs a card-matching memory game. CardItemMgr places two copies of each card prefab at random
 * free cells of a 30-cell grid, and each CardItemCtrl flips itself when clicked. The manager's
 * lastSelect holds the first face-up card, and frontNum counts shown cards, blocking input once
 * two are up. A pair with equal object names stays face up, spawns a reward 1 s later and checks
 * for victory 1 s after that; a mismatch turns both cards back. RewardItem flies into its target
 * icon and raises that icon's counter.
 */
using DG.Tweening;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Level28
{
    public class CardItemCtrl : MonoBehaviour
    {
        public Sprite backCard;
        public Sprite initCard;
        SpriteRenderer spriteRenderer;
        public bool isRight;
        public CardType cardType;
        // Start is called before the first frame update
        void Start()
        {
            // The sprite already on the object is the card face. It is saved in initCard and
            // replaced by backCard, so each card starts face down.
            spriteRenderer = GetComponent<SpriteRenderer>();
            initCard = spriteRenderer.sprite;
            spriteRenderer.sprite = backCard;
        }
        /// <summary>
        /// frontNum rises when the flip starts, so further clicks are blocked at once. The x scale
        /// goes from -1 to 0 over 0.5 s, the face sprite is swapped in, and the card grows back to
        /// 1 over 0.5 s before unityAction runs.
        /// </summary>
        public void ShowFront(UnityEngine.Events.UnityAction unityAction = null)
        {
            SingletonMono<CardItemMgr>.Instance.frontNum++;
            transform.localScale = new Vector3(-1, 1, 1);
            transform.DOScaleX(0, 0.5f).onComplete = () =>
            {
                spriteRenderer.sprite = initCard;
                transform.DOScale(1f, 0.5f).onComplete = () =>
                {
                    transform.DOScale(1f, 0.5f);
                    unityAction?.Invoke();
                };
            };

        }
        /// <summary>
        /// Collapses x to 0 over 0.5 s, swaps in the back sprite, lowers frontNum and grows back.
        /// After a mismatch, the two calls take frontNum from 2 down to 0.
        /// </summary>
        public void ShowBack()
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.DOScaleX(0, 0.5f).onComplete = () =>
            {
                spriteRenderer.sprite = backCard;
                SingletonMono<CardItemMgr>.Instance.frontNum--;
                transform.DOScale(1f, 0.5f);
            };

        }
        // Update is called once per frame
        void Update()
        {
            // Matched cards ignore clicks, and so does every card while two are counted face up.
            if (isRight || SingletonMono<CardItemMgr>.Instance.frontNum >= 2) return;
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(worldPosition, Vector3.forward);

                if (hit.collider == GetComponent<Collider2D>())
                {
                    // First pick: the card is remembered and turned. Clicking the same card again
                    // does nothing, since lastSelect equals this.
                    if (SingletonMono<CardItemMgr>.Instance.lastSelect == null)
                    {
                        SingletonMono<CardItemMgr>.Instance.lastSelect = this;
                        ShowFront();
                    }
                    else if(SingletonMono<CardItemMgr>.Instance.lastSelect != this)
                    {
                        // Cards are paired by GameObject name. Unity names each clone after its
                        // prefab plus (Clone), so the two copies of a prefab match.
                        if (isSame(SingletonMono<CardItemMgr>.Instance.lastSelect))
                        {
                            isRight = true;
                            SingletonMono<CardItemMgr>.Instance.lastSelect.isRight = true;
                            // frontNum is set to 0 rather than lowered, because matched cards
                            // never call ShowBack.
                            ShowFront(() => { SingletonMono<CardItemMgr>.Instance.frontNum = 0; });
                            SingletonMono<CardItemMgr>.Instance.lastSelect = null;
                            // The reward appears 1 s after the match and the victory check runs 2
                            // s after it, both counted from the click.
                            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                            {
                                SingletonMono<RewardItemMgr>.Instance.CreateReward(cardType);
                            }), 1000);
                            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                            {
                                SingletonMono<CardItemMgr>.Instance.Victory();
                            }), 2000);
                        }
                        else
                        {
                            // lastSelect is cleared at once but kept in lastCard, so both cards turn
                            // back 0.3 s after the second one finishes showing.
                            var lastCard = SingletonMono<CardItemMgr>.Instance.lastSelect;
                            SingletonMono<CardItemMgr>.Instance.lastSelect = null;
                            ShowFront(() =>
                            {
                                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                                {
                                    ShowBack();
                                    lastCard.ShowBack();
                                }), 300);
                            });
                        }
                    }
                }
            }
        }
        public bool isSame(CardItemCtrl lastSelect)
        {
            return lastSelect.gameObject.name == gameObject.name;
        }
    }
    public class CardItemMgr : SingletonMono<CardItemMgr>
    {
        public List<GameObject> cardItemPres;
        /// <summary>
        /// Supplies cell positions through its vectors list; indexPos holds the cell indexes still
        /// free.
        /// </summary>
        GridLayout gridLayout;
        public List<int> indexPos = new List<int>();
        public List<CardItemCtrl> cards = new List<CardItemCtrl>();
        public int frontNum;
        public CardItemCtrl lastSelect = null;
        // Start is called before the first frame update
        void Start()
        {
            gridLayout = GetComponent<GridLayout>();
            // Cells 0 to 29 start free.
            for (int i = 0; i < 30; i++)
            {
                indexPos.Add(i);
            }
            CreateCardByRandom();
        }
        /// <summary>
        /// Each prefab is cloned twice, and each clone draws random cells until it gets one still
        /// in indexPos, which is then removed. This needs at most 15 prefabs. For example, 3
        /// prefabs give 6 cards in 6 distinct cells.
        /// </summary>
        void CreateCardByRandom()
        {
            for (int i = 0; i < cardItemPres.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    GameObject go = GameObject.Instantiate(cardItemPres[i]);
                    go.gameObject.SetActive(true);
                    cards.Add(go.GetComponent<CardItemCtrl>());
                    int index = Random.Range(0, 30);
                    while (!indexPos.Contains(index))
                    {
                        index = Random.Range(0, 30);
                    }
                    if (indexPos.Contains(index))
                    {
                        go.transform.position = gridLayout.vectors[index];
                        // Assigning parent this way keeps the world position just set.
                        go.transform.parent = this.transform;
                        indexPos.Remove(index);
                    }
                }
            }
        }
        /// <summary>
        /// Reports victory only when every created card is matched. Otherwise it returns, and the
        /// next match's scheduled call checks again.
        /// </summary>
        public void Victory()
        {
            foreach (var item in cards)
            {
                if (!item.isRight)
                {
                    return;
                }
            }
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
    }
    public class RewardItem : MonoBehaviour
    {
        public Transform targetPos;
        // Start is called before the first frame update
        void Start()
        {
            Show();
        }
        /// <summary>
        /// Grows from 0.1 to full size while fading in over 0.5 s. Over another 0.5 s it then
        /// shrinks to half size, fades to half alpha and moves to targetPos.
        /// </summary>
        public void Show()
        {
            transform.localScale = Vector3.one * 0.1f;
            transform.DOScale(Vector3.one, 0.5f);
            transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.1f);
            transform.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f).onComplete = () =>
            {
                transform.DOScale(Vector3.one * 0.5f, 0.5f);
                transform.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0.5f), 0.5f);
                transform.DOMove(targetPos.position, 0.5f).onComplete = () =>
                {
                    gameObject.SetActive(false);
                    targetPos.FindChildByName("TextBG").gameObject.SetActive(true);
                    targetPos.GetComponent<SpriteRenderer>().color = Color.white;
                    // The counter text must parse as an integer; each arriving reward adds 1, so 2
                    // becomes 3.
                    targetPos.GetComponentInChildren<Text>().text = (int.Parse(targetPos.GetComponentInChildren<Text>().text) + 1).ToString();
                };
            };

        }
    }
    public class RewardItemMgr : SingletonMono<RewardItemMgr>
    {
        public List<GameObject> rewardItems;
        /// <summary>
        /// Normal cards draw any reward prefab at random. Hexie, Youshang, Aiguo and Fuqiang each
        /// map to the fixed index 2, 3, 1 or 0. The clone spawns at the world origin.
        /// </summary>
        public void CreateReward(CardType cardType)
        {
            GameObject go = null;
            switch (cardType)
            {
                case CardType.Normal:
                    go = GameObject.Instantiate(rewardItems[Random.Range(0, rewardItems.Count)]);
                    break;
                case CardType.Hexie:
                    go = GameObject.Instantiate(rewardItems[2]);
                    break;
                case CardType.Youshang:
                    go = GameObject.Instantiate(rewardItems[3]);
                    break;
                case CardType.Aiguo:
                    go = GameObject.Instantiate(rewardItems[1]);
                    break;
                case CardType.Fuqiang:
                    go = GameObject.Instantiate(rewardItems[0]);
                    break;
            }
            go.transform.position = Vector3.zero;
            go.transform.gameObject.SetActive(true);
        }
    }
}
