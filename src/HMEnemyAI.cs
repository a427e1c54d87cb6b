using UnityEngine;

public class HMEnemyAI : MonoBehaviour
{
    public float moveSpeed;
    int facingDirection = 1;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform stopCheck;
    [SerializeField] private LayerMask stop;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        rb.linearVelocity = new Vector2(moveSpeed * facingDirection, rb.linearVelocity.y);

        // On touching the stop layer, direction and sprite flip together; if stopCheck still
        // overlaps next frame, it flips again.
        if (StopCheck())
        {
            facingDirection *= -1;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    private bool StopCheck()
    {
        return Physics2D.OverlapCircle(stopCheck.position, 0.25f , stop);
    }
}
