/*
 * Runs a three-seat card game in which each seat, in turn, draws one card from another seat's hand
 * and lays it on the desk as a pair if it matches; a card with val 8 never pairs. Start shuffles
 * the cards, deals up to four to each hand, then schedules the first turn. turn rotates on
 * currPlayer: seat 0 picks from seat 1 with arrow buttons, seat 1 draws at random from seat 2, and
 * seat 2 from seat 0. Every draw ends in nextTurn, which reorders the hands and checks for an
 * empty hand before the next turn. The game ends on the first empty hand and counts as a victory
 * only if that hand is seat 0's.
 */
using DG.Tweening;
using MelonFarm;
using System.Collections.Generic;
using UnityEngine;

public class W8Game : MonoBehaviour
{
    /// <summary>
    /// Parent whose children are all the cards dealt in Start.
    /// </summary>
    public GameObject cards;
    public GameObject btns;
    public GameObject cardPool;
    public GameObject grandfather;
    public List<W8Player> players;
    public Transform arrow;
    /// <summary>
    /// Dealing buffer: each slot is set to null once its card has been dealt.
    /// </summary>
    public W8Card[] cardList = new W8Card[6];
    public W8Card[] cardList2 = new W8Card[6];
    public W8Card selectCard;
    /// <summary>
    /// For seat 0 a running counter read modulo the hand size; for seats 1 and 2 a direct index.
    /// </summary>
    int selectIdx;
    /// <summary>
    /// Turn counter; its value mod 3 chooses which seat draws next.
    /// </summary>
    int currPlayer = 0;
    /// <summary>
    /// Rises by two for each pair on the desk, so later pairs draw on top of earlier ones.
    /// </summary>
    int sortingOrder = 26;


    void Start()
    {
        for (int i = 0; i < cards.transform.childCount; i++)
        {
            cardList[i] = cards.transform.GetChild(i).GetComponent<W8Card>();
        }
        KnuthDurstenfeldShuffle(cardList);
        for (int j = 0; j < players.Count; j++)
        {
            W8Player player = players[j];
            //玩家0最先拿，先给玩家0
            int normalCard = 0;
            for (int i = 0; i < cardList.Length; i++)
            {
                if (normalCard >= 4)
                {
                    break;
                }
                W8Card card = cardList[i];
                if (card == null)
                {
                    continue;
                }
                if (player.checkHaveCard(card))
                {
                    continue;
                }
                if (j == 1 && players[0].checkHaveCard(card))
                {
                    continue;
                }
                normalCard++;
                cardList[i] = null;
                player.addInitCard(card);
            }
            //有可能玩家1的牌数量不够，在此补上
            if (j == 1)
            {
                // Second pass that tops seat 1 up to four without the seat 0 check; for example,
                // if the first pass dealt 3, one more card is taken.
                int normalCard2 = 0;
                for (int i = 0; i < cardList.Length; i++)
                {
                    if (normalCard2 >= 4 - normalCard)
                    {
                        break;
                    }
                    W8Card card = cardList[i];
                    if (card == null)
                    {
                        continue;
                    }
                    if (player.checkHaveCard(card))
                    {
                        continue;
                    }
                    normalCard2++;
                    cardList[i] = null;
                    player.addInitCard(card);
                }
            }
            player.Shuffle();
        }

        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
        {
            turn();
        }, 1500);
    }
    private void showUi()
    {
        btns.SetActive(true);
    }
    private void hideUi()
    {
        btns.SetActive(false);
        arrow.gameObject.SetActive(false);
    }

    private void turn()
    {
        hideUi();
        // Seat 0 draws from seat 1 by button input, seat 1 from seat 2, and seat 2 from seat 0.
        if (currPlayer % 3 == 0)
        {
            showUi();
            initSelectData();
        }
        else if (currPlayer % 3 == 1)
        {
            getCard1();
        }
        else if (currPlayer % 3 == 2)
        {
            getCard2();
        }
        // Incremented right after dispatch while the draw is still animating, so the next turn
        // call from nextTurn already sees the following seat.
        currPlayer++;
    }

    public List<W8Card> selectList = new List<W8Card>();
    private void initSelectData()
    {
        // selectList is the same List object as seat 1's cards, not a copy.
        selectList = players[1].cards;
        // C#'s % keeps the sign, so a negative selectIdx would give a negative index. Starting at
        // a large multiple of the count points at index 0 and still allows many left clicks; for
        // example, with 4 cards the start is 400000, and one left click gives 399999 % 4 = 3, the
        // last card.
        selectIdx = selectList.Count * 100000;
        // Placed instantly the first time, then tweened over 0.2 s on later moves.
        updateArrow(selectIdx, false);
        checkCard();
    }
    private void updateArrow(int idx, bool isAnim = true)
    {
        selectCard = selectList[idx % selectList.Count];
        arrow.gameObject.SetActive(true);
        if (isAnim)
        {
            arrow.DOMove(selectCard.getArrowPos(), 0.2f);
        }
        else
        {
            arrow.position = selectCard.getArrowPos();
        }
    }

    public void onClickLeftBtn()
    {
        selectIdx--;
        updateArrow(selectIdx);
        checkCard();
    }

    public void onClickRightBtn()
    {
        selectIdx++;
        updateArrow(selectIdx);
        checkCard();
    }

    public void checkCard()
    {
        // Shows grandfather child 3 when the card under the arrow is not an 8 and seat 0's
        // checkHaveCard accepts it, otherwise child 2; child 1 belongs to GrandfatherDisappointed,
        // and child 0 is always hidden.
        W8Card card = selectList[selectIdx % selectList.Count];
        if (card.val != 8 && players[0].checkHaveCard(card))
        {
            grandfather.transform.GetChild(0).gameObject.SetActive(false);
            grandfather.transform.GetChild(1).gameObject.SetActive(false);
            grandfather.transform.GetChild(2).gameObject.SetActive(false);
            grandfather.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            grandfather.transform.GetChild(0).gameObject.SetActive(false);
            grandfather.transform.GetChild(1).gameObject.SetActive(false);
            grandfather.transform.GetChild(2).gameObject.SetActive(true);
            grandfather.transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    public void GrandfatherDisappointed()
    {
        grandfather.transform.GetChild(0).gameObject.SetActive(false);
        grandfather.transform.GetChild(1).gameObject.SetActive(true);
        grandfather.transform.GetChild(2).gameObject.SetActive(false);
        grandfather.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void onClickGetCardBtn()
    {
        // Hiding the buttons first stops further arrow or draw clicks while the draw animates.
        hideUi();
        getCard0();
    }
    public void getCard0()
    {
        selectCard.SetParent(cardPool);
        // The index is recomputed from selectIdx, which still points at selectCard because the
        // arrow buttons are hidden.
        selectCard.player.removeCard(selectIdx % selectList.Count);
        selectCard.showGetCardAnim(delegate ()
        {
            // A card with val 8 never pairs, even when checkHaveCard accepts it.
            if (players[0].checkHaveCard(selectCard) && selectCard.val != 8)
            {
                //有可以配对的
                W8Card mathCard = players[0].getMathCard(selectCard);
                mathCard.SetParent(cardPool);
                mathCard.showMatchAnim(delegate ()
                {
                    // The matching card leaves seat 0's hand only after its move finishes.
                    players[0].removeCard(players[0].getCardIdx(mathCard));
                    // The pair lands at a random desk spot, x in [-1.5, 1.5] and y in [-4, -2],
                    // with the second card 0.2 to the right.
                    Vector3 pos = new Vector3(Random.Range(-1.5f, 1.5f), -3 + Random.Range(-1f, 1f), 0);
                    selectCard.showToDeskAnim(pos, sortingOrder++);
                    mathCard.showToDeskAnim(pos + new Vector3(0.2f, 0, 0), sortingOrder++);
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
                    {
                        nextTurn();
                    }, 300);
                });
            }
            else
            {
                //没有可以配对的
                GrandfatherDisappointed();
                selectCard.showNotMathAnim(delegate ()
                {
                    // nextTurn runs from addCard's callback, after the card has joined the hand.
                    players[0].addCard(selectCard, delegate ()
                    {
                        nextTurn();
                    });
                });
            }
        });
    }
    public void getCard1()
    {
        selectList = players[2].cards;
        // Random.Range with int bounds excludes the upper bound, so the index is valid whenever
        // seat 2 has cards; nextTurn's game-over check stops turns once any hand is empty.
        selectIdx = Random.Range(0, selectList.Count);
        selectCard = selectList[selectIdx];
        players[2].removeCard(selectIdx);
        selectCard.showGetCardAnim(delegate ()
        {
            if (players[1].checkHaveCard(selectCard) && selectCard.val != 8)
            {
                W8Card mathCard = players[1].getMathCard(selectCard);
                mathCard.SetParent(cardPool);
                mathCard.showMatchAnim(delegate ()
                {
                    players[1].removeCard(players[1].getCardIdx(mathCard));
                    Vector3 pos = new Vector3(Random.Range(-1.5f, 1.5f), -3 + Random.Range(-1f, 1f), 0);
                    selectCard.showToDeskAnim(pos, sortingOrder++);
                    mathCard.showToDeskAnim(pos + new Vector3(0.2f, 0, 0), sortingOrder++);
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
                    {
                        nextTurn();
                    }, 300);
                });
            }
            else
            {
                selectCard.showNotMathAnim(delegate ()
                {
                    players[1].addCard(selectCard, delegate ()
                    {
                        nextTurn();
                    });
                });
            }
        });
    }
    /// <summary>
    /// Same flow as getCard1, with seat 2 drawing from seat 0's hand.
    /// </summary>
    public void getCard2()
    {
        selectList = players[0].cards;
        selectIdx = Random.Range(0, selectList.Count);
        selectCard = selectList[selectIdx];
        players[0].removeCard(selectIdx);
        selectCard.showGetCardAnim(delegate ()
        {
            if (players[2].checkHaveCard(selectCard) && selectCard.val != 8)
            {
                W8Card mathCard = players[2].getMathCard(selectCard);
                mathCard.SetParent(cardPool);
                mathCard.showMatchAnim(delegate ()
                {
                    players[2].removeCard(players[2].getCardIdx(mathCard));
                    Vector3 pos = new Vector3(Random.Range(-1.5f, 1.5f), -3 + Random.Range(-1f, 1f), 0);
                    selectCard.showToDeskAnim(pos, sortingOrder++);
                    mathCard.showToDeskAnim(pos + new Vector3(0.2f, 0, 0), sortingOrder++);
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
                    {
                        nextTurn();
                    }, 300);
                });
            }
            else
            {
                selectCard.showNotMathAnim(delegate ()
                {
                    players[2].addCard(selectCard, delegate ()
                    {
                        nextTurn();
                    });
                });
            }
        });
    }

    void nextTurn()
    {
        // Every draw path ends here; all three hands are reordered before the delayed game-over
        // check.
        players[0].Shuffle2();
        players[1].Shuffle2();
        players[2].Shuffle2();
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
        {
            if (!checkGameOver())
            {
                turn();
            }
        }, 1000);
    }

    bool checkGameOver()
    {
        // The check runs before every turn after the first. When seat 0's hand is empty, it is a
        // victory even if another hand is empty too; any other empty hand gives GameDefeat0.
        if (players[0].cards.Count == 0 || players[1].cards.Count == 0 || players[2].cards.Count == 0)
        {
            if (players[0].cards.Count == 0)
            {
                hideUi();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
            else
            {
                hideUi();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
            }

            //有人首先抽完牌
            return true;
        }

        return false;
    }

    public void KnuthDurstenfeldShuffle<T>(T[] _array)
    {
        T temp;
        int randomIdx;
        // Each step i picks a random index among the first Length - i slots and swaps it into slot
        // Length - 1 - i, filling the array from the back. For example, with length 6: at i = 0 a
        // slot from 0 to 5 goes to slot 5, and at i = 5 slot 0 swaps with itself.
        for (int i = 0; i < _array.Length; i++)
        {
            randomIdx = Random.Range(0, _array.Length - i);/*产生随机数*/
            temp = _array[randomIdx];
            _array[randomIdx] = _array[_array.Length - 1 - i];
            _array[_array.Length - 1 - i] = temp;
        }
    }
}
