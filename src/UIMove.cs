/*
 * Slides this object back and forth on local X between its start position and start plus distance.
 * Each leg takes m_time seconds, and each completed tween starts the next one with its ends
 * swapped.
 */
using DG.Tweening;
using UnityEngine;

public class UIMove : MonoBehaviour
{
    public float m_time = 0.5f;

    public float distance = 100;
    private Transform m_trans;

    private void Start()
    {
        m_trans = transform;
        MyPingPong(m_trans.localPosition.x, m_trans.localPosition.x + distance);
    }


    private void MyPingPong(float from, float to)
    {


        m_trans.DOLocalMoveX(to, m_time).OnComplete(()=> { MyPingPong(to, from); });

    }




}
