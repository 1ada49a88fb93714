/*
 * Caches the animator controller's clips on Start. A left click restarts "changeSprite" on layer 0
 * and a right click restarts "enemy_walk" on layer 1, both from normalized time 0.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public Animation mAni;
    public Animator animator;
    public AnimationClip[] _clips;

    private void Start()
    {
        _clips = animator.runtimeAnimatorController.animationClips;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            animator.Play("changeSprite", 0, 0);
        }
        if (Input.GetMouseButtonDown(1))
        {
            animator.Play("enemy_walk", 1, 0);
        }
    }

}
