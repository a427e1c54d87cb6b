/*
 * Keeps a health value lowered by Damage in whole amounts and regenerated each frame at
 * healthRecoverSpeed per second while below maxHealth.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public float maxHealth;
    public float health;
    public float healthRecoverSpeed;
    void Start()
    {
        health = maxHealth;
    }

    void Update()
    {
        Heal();
    }

    public void Damage(int amount)
    {
        health =health - amount;
    }

    void Heal()
    {
        if(health < maxHealth)
        {
            health += healthRecoverSpeed * Time.deltaTime;
        }
    }
}
