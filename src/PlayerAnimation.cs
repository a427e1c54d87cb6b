/*
 * Drives a player from the legacy Horizontal axis, setting horizontal velocity each frame and
 * playing the walk or idle clip while mirroring the sprite toward the input.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private Animator animator;
    private Rigidbody2D rb;

    public float moveSpeed = 5f;

    private void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        // For keys GetAxisRaw gives -1, 0 or 1 with no smoothing, so walk starts and stops on the
        // same frame as the key.
        float moveX = Input.GetAxisRaw("Horizontal");

        // Move
        rb.linearVelocity = new Vector2(moveX * moveSpeed, rb.linearVelocity.y);

        // Animation & Flip
        if (moveX != 0)
        {
            animator.Play("walk");

            if (moveX > 0)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);   // Facing right
            }
            else if (moveX < 0)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);  // Facing left
            }
        }
        else
        {
            animator.Play("idle"); // no movement
        }
    }
}
