/*
 * Plays a sign's entrance and exit animations. enter and exit each set one Animator bool true and
 * the other false, so these calls never leave both set.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Animator))]
public class Sign : MonoBehaviour
{
    public Sign()
    {
        this.width = 11;
    }

    /// <summary>
    /// RequireComponent ensures both components exist, but enter or exit called before Start finds
    /// animator unset.
    /// </summary>
    public void Start()
    {
        this.sprite = ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer)));
        this.animator = ((Animator)this.GetComponent(typeof(Animator)));
    }

    public void enter()
    {
        this.animator.SetBool("entrance", true);
        this.animator.SetBool("exit", false);
    }

    public void exit()
    {
        this.animator.SetBool("exit", true);
        this.animator.SetBool("entrance", false);
    }

    public void Main()
    {
    }

    private int width;

    private SpriteRenderer sprite;

    private Animator animator;
}
