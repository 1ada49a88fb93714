/*
 * Holds one player's hand of W8Card objects and lays them out as a fan on an arc of radius r, with
 * cards spaced angle degrees apart. addInitCard parents a card at the box centre without
 * animation. addCard appends a card and tweens it into the next fan slot before running its
 * callback, while Shuffle randomizes the order and re-tweens every card. Enemy hands are shown
 * face down at 0.3 scale, and the lookup helpers match cards by val.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class W8Player : MonoBehaviour
{
    /// <summary>
    /// List order is the fan order, and each card's sorting order is initOrder plus its index.
    /// </summary>
    public List<W8Card> cards = new List<W8Card>();
    public GameObject cardBox;

    
    /// <summary>
    /// The arc's centre lies r below the box, so a card at 90 degrees lands exactly at the local
    /// origin.
    /// </summary>
    public float r = 2;

    public float angle = 30;

    public int idx;

    public int initOrder = 20;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    private bool showCard;

    /// <summary>
    /// Gathers every card to the box centre over 0.8 s, then asks the TimeManager to run Shuffle
    /// with 800 as the delay argument.
    /// </summary>
    public void Shuffle2() {
        for (int index = 0; index < cards.Count; index++)
        {
            W8Card card = cards[index];
                card.transform.DOLocalMove(Vector3.zero, 0.8f);
                card.transform.DOLocalRotate(Vector3.zero, 0.8f);
        }
        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            Shuffle();
        }), 800);
    }

    public void Shuffle()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            // Fisher-Yates: each pass picks from the still-unsettled prefix and swaps that card
            // into the last unsettled slot, working back from the end.
            int rdIndex = UnityEngine.Random.Range(0, cards.Count - i);
            W8Card card = cards[rdIndex];
            cards[rdIndex] = cards[cards.Count - 1-i];
            cards[cards.Count - 1-i] = card;
        }


        // startAngle centres the fan on 90 degrees; for example, 3 cards at 30 degrees give 120,
        // 90 and 60, and 4 cards give 135, 105, 75 and 45.
        var mid = Mathf.Floor(cards.Count / 2);
        float startAngle = cards.Count % 2 == 0 ? 90 + angle / 2 + (mid - 1) * angle : 90 + mid * angle;

        for (int index = 0; index < cards.Count; index++)
        {
            W8Card card = cards[index];
            card.transform.SetSiblingIndex(index);
            card.SetSortingOrder(initOrder + index);

            float cardAngle = startAngle - index * angle;

            card.transform.DOLocalMove(
                new Vector3(r * Mathf.Cos(cardAngle / 180 * Mathf.PI),
                    r * Mathf.Sin(cardAngle / 180 * Mathf.PI) - r, 0), 0.8f);
            // Each card is rotated by cardAngle - 90, so the middle card stands upright and the
            // others tilt along the arc.
            card.transform.DOLocalRotate(Vector3.forward * (cardAngle - 90), 0.8f);
        }

        showCard = true;
    }

    

    public void addCard(W8Card card,UnityAction callback)
    {
        cards.Add(card);
        card.SetParent(cardBox);
        card.setPlayer(this);
        card.SetSortingOrder(initOrder + cards.Count-1);
        if (isEnemy)
        {
            card.Back();
            card.transform.DOScale(new Vector3(0.3f, 0.3f, 1), 0.5f);
        }
        else
        {
            card.Flop();
            card.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
        }
        
        // The fan is recomputed for the new count, but only the new card moves into the last slot;
        // earlier cards keep their positions.
        var mid = Mathf.Floor((float)cards.Count / 2);
        float startAngle = cards.Count % 2 == 0 ? 90 + angle / 2 + (mid - 1) * angle : 90 + mid * angle;
        var cardAngle = startAngle - (cards.Count - 1) * angle;
        card.transform.DOLocalRotate(Vector3.forward * (cardAngle-90), 0.8f);
        // The callback runs only when the move tween completes.
        card.transform.DOLocalMove(
            new Vector3(r * Mathf.Cos(cardAngle / 180 * Mathf.PI),
                r * Mathf.Sin(cardAngle / 180 * Mathf.PI) - r, 0), 0.8f).onComplete = () =>
        {
            callback();
        };
    }

    public void addInitCard(W8Card card)
    {
        cards.Add(card);
        if (isEnemy)
        {
            card.SetScale(0.3f);
        }
        else
        {
            card.SetScale(1);
        }
        card.setPlayer(this);
        if (isEnemy)
        {
            card.Back();
        }
        else
        {
            card.Flop();
        }
        card.transform.SetParent(cardBox.transform);
        card.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The index refers to the current list order; removal does not re-lay out the fan or reparent
    /// the card.
    /// </summary>
    public W8Card removeCard(int idx)
    {
        var card = cards[idx];
        cards.RemoveAt(idx);
        Debug.Log("remove:" + cards.Count);
        return card;
    }

    /// <summary>
    /// Any card with an equal val counts, not only the same object.
    /// </summary>
    public bool checkHaveCard(W8Card card)
    {
        for (int index = 0; index < cards.Count; index++)
        {
            if (cards[index].val == card.val)
            {
                return true; 
            }
        }

        return false;
    }

    public W8Card getMathCard(W8Card card)
    {
        for (int index = 0; index < cards.Count; index++)
        {
            if (cards[index].val == card.val)
            {
                return cards[index]; 
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first index with an equal val, or -1 when there is none.
    /// </summary>
    public int getCardIdx(W8Card card)
    {
        for (int index = 0; index < cards.Count; index++)
            {
                if (cards[index].val == card.val)
                {
                    return index; 
                }
            }
        
        return -1;
    }

    public bool isEnemy = false;
}
