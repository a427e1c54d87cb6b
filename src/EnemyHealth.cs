using UnityEngine;

public class EnemyHealth : MonoBehaviour, IDamageable
{
    [SerializeField] private float maxHealth;
    private float currentHealth;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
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

        // Any hit that takes health to zero or below destroys the enemy at once.
        if (currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }
}
