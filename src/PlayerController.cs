/*
 * Update reads Input System actions and applies jumps, sprint and crouch speed changes, ladder
 * climbing, dashes, wall slides and wall jumps, then drains stamina. FixedUpdate turns horizontal
 * input into velocity, restores stamina and picks an animation. The isDashing and isWallJumping
 * flags suspend parts of both loops so their own velocities hold. Keys added through AddKey by
 * KeyPickup are checked by DoorUnlock, and the attack state comes from the sibling PlayerAttack.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles running, jumping, dashing, sprinting, crouching, wall sliding and wall jumping, all
/// gated by stamina, climbs ladders, and chooses the animation.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private Transform ladderCheck;
    [SerializeField] private LayerMask ladderLayer;
    [SerializeField] private Transform wallCheck;
    [SerializeField] private LayerMask wallLayer;
    [SerializeField] private LayerMask damageLayer;

    [SerializeField] private TrailRenderer tr;
    [SerializeField] public CapsuleCollider2D collider;



    private float horizontal;
    public float speed;
    public float jumpPower;

    /// <summary>
    /// Collider size saved in Start and restored when crouch is released.
    /// </summary>
    private Vector2 colliderDefault;

    /// <summary>
    /// Gravity scale saved in Start; Ladder restores it whenever the player is not climbing.
    /// </summary>
    private float originalGravity;

    public float staminaMax;
    public float stamina;
    public float staminaRecoverSpeed;
    private float staminaLoseSpeed;
    public float staminaDash;
    public float staminaSprint;
    public float staminaJump;
    public float staminaCrouch;
    public float staminaWallJump;
    public float staminaWallSlide;

    private int remainingJumps;
    public int maxJumps;
    private bool isFacingRight = true;

    private bool isJumping;


    public float climbingSpeed;
    private bool isSprinting;
    public float sprintMultiplier;
    /// <summary>
    /// Starts at 1, and Sprint and Crouch shift it by their amounts: sprintMultiplier 0.5 gives 1.5
    /// times speed, and crouching as well with crouchingMultiplier 0.5 brings it back to 1.
    /// </summary>
    private float speedMultiplier = 1f;
    private bool isCrouching;
    public float crouchingMultiplier;

    private bool canDash = true;
    private bool isDashing;
    public float dashingPower;
    public float dashingTime;
    public float dashingCooldown;

    private bool isWallsliding;
    public float wallSlidingSpeed;

    private bool isWallJumping;
    private float wallJumpingDirection;
    public float wallJumpingTime;
    /// <summary>
    /// Time left to wall jump after leaving a wall slide; reset to wallJumpingTime while sliding.
    /// </summary>
    private float wallJumpingCounter;
    public float wallJumpingDuration;
    public Vector2 wallJumpingPower;

    private Animator animator;

    private bool isAttacking;
    private PlayerAttack playerAttack;

    public List<int> keys = new List<int>();

    public InputActionReference move;
    public InputActionReference jump;
    public InputActionReference dash;
    public InputActionReference sprint;
    public InputActionReference crouch;

    void Start()
    {
        colliderDefault = collider.size;
        animator = GetComponent<Animator>();
        stamina = staminaMax;
        playerAttack = GetComponent<PlayerAttack>();
        originalGravity = rb.gravityScale;
    }

    // Update is called once per frame
    void Update()
    {
        // While dashing, input other than sprint and crouch, stamina drain and facing are frozen so
        // the velocity set in Dash is not overwritten.
        if (isDashing)
        {
            Sprint();
            Crouch();
            return;
        }

        // Still rising from a jump is not landing, though the ground check may touch the ground.
        if (IsGrounded() && rb.linearVelocity.y <= 0f)
        {
            isJumping = false;
        }

        Sprint();

        Crouch();
        horizontal = move.action.ReadValue<Vector2>().x;

        // Jumps refill only on the ground, not while rising off it, and on frames without a jump
        // press, so a grounded jump spends one: with maxJumps 2, one air jump remains.
        if(IsGrounded() && !jump.action.WasPressedThisFrame() && rb.linearVelocity.y <= 0f)
        {
            remainingJumps = maxJumps;
        }

        // A grounded press jumps without checking remainingJumps, while in the air a jump needs
        // one left. Stamina only has to be above zero, so the cost can take it below zero.
        if (jump.action.WasPressedThisFrame() && IsGrounded() || jump.action.WasPressedThisFrame() && !IsGrounded() && remainingJumps > 0)
        {
            if(stamina > 0)
            {
                stamina = stamina - staminaJump;
                remainingJumps --;
                rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpPower);
                isJumping = true;
            }
        }

        // Releasing jump while still rising halves the upward speed, so a short tap gives a lower
        // jump: 10 becomes 5.
        if (jump.action.WasReleasedThisFrame() && rb.linearVelocity.y > 0f)
        {
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, rb.linearVelocity.y * 0.5f);
        }

        // Ladder runs before the dash check, so a dash that starts this frame keeps gravity off.
        Ladder();

        if (dash.action.WasPressedThisFrame() && canDash && stamina > 0)
        {
            // Dash sets canDash false before its first yield, so repeated presses cannot start a
            // second dash.
            StartCoroutine(Dash());
        }

        // WallSlide runs before WallJump, which reads isWallsliding to reload the timer and
        // direction.
        WallSlide();
        WallJump();

        Stamina();

        if (!isWallJumping)
        {
            // During a wall jump, input must not turn the player back toward the wall; flipping
            // resumes after StopWallJumping.
            Flip();
        }
    }

    private void FixedUpdate()
    {
        if (isDashing)
        {
            return;
        }
        // Skipping this during a wall jump lets the push from WallJump carry the player instead of
        // being replaced by input.
        if (!isWallJumping)
        {
            rb.linearVelocity = new Vector2(horizontal * speed * speedMultiplier, rb.linearVelocity.y);
        }

        if (!isDashing && !isSprinting && !isWallsliding && !isWallJumping && stamina < staminaMax)
        {
            // Recovery is a fixed amount per physics step, not scaled by time, so the rate per
            // second depends on the fixed timestep: with 0.02 s steps, 0.1 gives 5 per second.
            stamina += staminaRecoverSpeed;
        }

        Anim();
        AttackCheck();
    }

    public void AttackCheck()
    {
        isAttacking = playerAttack.IsAttacking();
    }

    public void AddKey(int key)
    {
        keys.Add(key);
    }

    private bool IsGrounded()
    {
        return Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
    }

    private bool IsWalled()
    {
        return Physics2D.OverlapCircle(wallCheck.position, 0.2f, wallLayer);
    }

    private bool LadderCheck()
    {
        // Radius 1, larger than the 0.2 ground and wall checks, so climbing can start with the
        // check point only near a ladder.
        return Physics2D.OverlapCircle(ladderCheck.position, 1f, ladderLayer);
    }

    private void Sprint()
    {

        if (sprint.action.WasPressedThisFrame() && stamina > 0)
        {
            speedMultiplier += sprintMultiplier;
            isSprinting = true;
        }

        // Sprint ends on release, or is forced to end once stamina is zero or less; the
        // isSprinting test keeps the multiplier from being removed twice.
        if (sprint.action.WasReleasedThisFrame() && stamina > 0 && isSprinting || ((stamina == 0 || stamina < 0) && isSprinting))
        {
            speedMultiplier -= sprintMultiplier;
            isSprinting = false;
        }
    }

    private void Crouch()
    {
        if (crouch.action.WasPressedThisFrame())
        {
            speedMultiplier -= crouchingMultiplier;
            isCrouching = true;
            collider.size = new Vector2(collider.size.x, 2f);
        }

        if (crouch.action.WasReleasedThisFrame())
        {
            speedMultiplier += crouchingMultiplier;
            isCrouching = false;
            collider.size = colliderDefault;
        }
    }

    private void WallSlide()
    {
        // Sliding needs a wall, no ground, horizontal input and stamina. It fixes the fall at
        // wallSlidingSpeed, cancels a pending StopWallJumping and refills air jumps.
        if (IsWalled() && !IsGrounded() && horizontal != 0 && stamina > 0)
        {
            isWallsliding = true;
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, -wallSlidingSpeed);
            CancelInvoke(nameof(StopWallJumping));
            remainingJumps = maxJumps;
        } 
        else
        {
            isWallsliding = false;
        }
    }

    private void WallJump()
    {
        if (isWallsliding)
        {
            isWallJumping = false;
            // Points away from the wall: a scale x of 1 gives -1, pushing left.
            wallJumpingDirection = -transform.localScale.x;
            wallJumpingCounter = wallJumpingTime;
        }
        else
        {
            wallJumpingCounter -= Time.deltaTime;
        }

        // Because the counter runs down after the slide ends, a jump shortly after leaving the
        // wall still works; zeroing it afterwards stops a second wall jump within the same window.
        if(jump.action.WasPressedThisFrame() && wallJumpingCounter > 0f && stamina > 0)
        {
                        isWallJumping = true;
                        isWallsliding = false;
                        rb.linearVelocity = new Vector2(wallJumpingDirection * wallJumpingPower.x, wallJumpingPower.y);
                        wallJumpingCounter = 0f;

                        // Turns the sprite to face the jump direction when its scale x differs
                        // from that direction.
                        if (transform.localScale.x != wallJumpingDirection)
                        {
                            isFacingRight = !isFacingRight;
                            Vector3 scale = transform.localScale;
                            scale.x *= -1;
                            transform.localScale = scale;
                        }

            Invoke(nameof(StopWallJumping), wallJumpingDuration);
        }
    }

    private void StopWallJumping()
    {
        isWallJumping = false;
    }

    private void Flip()
    {
        if (isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    private IEnumerator Dash()
    {
        canDash = false;
        isDashing = true;
        stamina = stamina - staminaDash;
        float originalGravity = rb.gravityScale;
        rb.gravityScale = 0f;
        // Direction comes from the sign of the sprite's scale, and with gravity off and vertical
        // speed zero the dash stays level.
        rb.linearVelocity = new Vector2(transform.localScale.x * dashingPower, 0f);
        tr.emitting = true;
        // Gravity and control return only after dashingTime, and canDash returns after a further
        // dashingCooldown.
        yield return new WaitForSeconds(dashingTime);
        tr.emitting = false;
        rb.gravityScale = originalGravity;
        isDashing = false;
        yield return new WaitForSeconds(dashingCooldown);
        canDash = true;
    }

    private void Ladder()
    {
            if (LadderCheck() && move.action.ReadValue<Vector2>().y != 0)
            {
            rb.gravityScale = 0f;
                rb.linearVelocity = new Vector2(rb.linearVelocity.x, climbingSpeed * move.action.ReadValue<Vector2>().y);
            } else
            {
            rb.gravityScale = originalGravity;
            }
        
    }

    private void Stamina()
    {
        // Base drain is 1 per second: sprinting with staminaSprint 2 loses 3 per second, and
        // crouching with staminaCrouch 0.5 loses 0.5.
        staminaLoseSpeed = 1f;

        if (isCrouching)
        {
            staminaLoseSpeed = staminaLoseSpeed - staminaCrouch;
        }

        if (isSprinting)
        {
            staminaLoseSpeed = staminaLoseSpeed + staminaSprint;
        }

        if (isWallsliding)
        {
            staminaLoseSpeed = staminaLoseSpeed + staminaWallSlide;
        }

        stamina -= staminaLoseSpeed * Time.deltaTime;
    }

    private void Anim()
    {
        // Priority order is attack, then crouch, then jump, then walk or idle by horizontal speed.
        if (isAttacking)
        {
            animator.Play("attack");
        } else
            if (isCrouching)
        {
            if (rb.linearVelocity.x != 0)
            {
                animator.Play("crouch walk");
            }
            else
            {
                animator.Play("crouch");
            }
        }

        else if (isJumping)
        {
            animator.Play("jump");
        }
        else
        {
            if (rb.linearVelocity.x != 0)
            {
                animator.Play("walk");
            }
            else
            {
                animator.Play("idle");
            }
        }

        
    }

}
