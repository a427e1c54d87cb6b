using UnityEngine;

public class Damage1 : MonoBehaviour
{
    public float damage;
    private Health1 health;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Player Tag Check
        if (collision.gameObject.tag == "Player")
        {
            // The first Player touched is cached, and later collisions damage that same Health1
            // without looking it up again.
            if (health == null)
            {
                health = collision.gameObject.GetComponent<Health1>();
            }
            health.TakeDamage(damage);
        }
    }
}
