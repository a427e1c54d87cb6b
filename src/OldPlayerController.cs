/*
 * Moves a 2D player from an Input System move action and mirrors the sprite at half scale toward
 * the input. It jumps when the jump action starts while the ground check overlaps the ground
 * layer. Update reads input each frame, and FixedUpdate applies it as horizontal velocity while
 * keeping vertical velocity.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class OldPlayerController : MonoBehaviour
{
    public Rigidbody2D theRB;
    public float moveSpeed;
    public float jumpForce;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public bool isFacingRight = true;
    public Transform wallCheck;
    public LayerMask whatIsWall;
    public float horizontal;
    private Vector2 _moveDirection;
    private Vector3 localScale;
    public InputActionReference move;
    public InputActionReference jump;
    void Start()
    {
        
    }


    void Update()
    {
        _moveDirection = move.action.ReadValue<Vector2>();

        horizontal = _moveDirection.x;

        // Zero input keeps the last facing.
        if(horizontal < 0f) {
            gameObject.transform.localScale = new Vector3(-0.5f, 0.5f, 1f);
        } else if
            (horizontal > 0f) {
            gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }
    }

    private void FixedUpdate()
    {
        theRB.linearVelocity = new Vector2(horizontal * moveSpeed, theRB.linearVelocity.y);
    }

    private bool IsGrounded()
    {
        return Physics2D.OverlapCircle(groundCheck.position, 0.2f, whatIsGround);
    }

    private bool IsWalled()
    {
        return Physics2D.OverlapCircle(wallCheck.position, 0.2f, whatIsWall);
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps Jump from running on a disabled
    /// component.
    /// </summary>
    void OnEnable()
    {
        jump.action.started += Jump;
    }

    void OnDisable()
    {
        jump.action.started -= Jump;
    }

    private void Jump(InputAction.CallbackContext obj)
    {
        if (IsGrounded())
        {
            theRB.linearVelocity = new Vector2(theRB.linearVelocity.x, jumpForce);
        }
    }

}
