/*
 * Tracks a boss's health through IDamageable hits; at zero or below it moves the linked key pickup
 * to the marker transform's position and destroys the boss.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour, IDamageable
{
    [SerializeField] private float maxHealth;
    private float currentHealth;
    public KeyPickup keyPickup;
    public Transform position;

    void Start()
    {
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Damage(float damage)
    {
        currentHealth -= damage;

        if (currentHealth <= 0)
        {
            keyPickup.TeleportTo(position.position);
            Destroy(gameObject);
        }
    }
}
