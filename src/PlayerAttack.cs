/*
 * Performs a melee attack when the attack action is pressed and the cooldown has run out. A circle
 * at attackTransform with radius attackRange gathers colliders on attackableLayer, and each one
 * with an IDamageable component takes damage. Timers count down by frame time, and the isAttacking
 * flag set here is read through IsAttacking.
 */
using UnityEngine;

using UnityEngine.InputSystem;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField] private Transform attackTransform;
    [SerializeField] private float attackRange;
    [SerializeField] private LayerMask attackableLayer;

    public InputActionReference attack;

    public float damage;
    public float maxAttackCooldown;
    private float attackCooldown;
    public bool isAttacking;
    public float maxAttackTime;
    private float attackTime;
    RaycastHit2D[] hits;

    void Start()
    {
        
    }

    void Update()
    {
        // The cooldown keeps falling below zero; any value at or below zero allows an attack.
        attackCooldown -= Time.deltaTime;

        if (attack.action.WasPressedThisFrame() && attackCooldown <= 0)
        {
            Attack();
        }

        // isAttacking stays true for maxAttackTime seconds, and PlayerController reads it to play
        // the attack animation.
        if(attackTime > 0)
        {
            attackTime -= Time.deltaTime;
            if (attackTime <= 0)
            {
                isAttacking = false;
            }
        }
    }

    private void Attack()
    {

            // A zero distance makes the cast an overlap test at the start point, so the direction
            // has no effect.
            hits = Physics2D.CircleCastAll(attackTransform.position, attackRange, transform.right, 0f, attackableLayer);

            attackCooldown = maxAttackCooldown;
            isAttacking = true;
            attackTime = maxAttackTime;

        for (int i = 0; i < hits.Length; i++)
        {
            IDamageable interfaceCheck = hits[i].collider.gameObject.GetComponent<IDamageable>();

            if (interfaceCheck != null)
            {
                interfaceCheck.Damage(damage);
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(attackTransform.position, attackRange);
    }

    public bool IsAttacking()
    {
        return isAttacking;
    }
}
