using UnityEngine;
using UnityEngine.SceneManagement;

public class Health1 : MonoBehaviour
{
    public float maxHealth;
    public float health;
    public float healthRecoverSpeed;
    public string sceneName = "Level2";
    private float damageTakenTimer;
    public float maxDamageTakenTimer;
    public HealthBar healthbar;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        health = maxHealth;
        healthbar.SetMaxHealth(maxHealth);
    }

    // Update is called once per frame
    void Update()
    {
        healthbar.SetHealth(health);
        damageTakenTimer -= Time.deltaTime;

        // Regeneration waits until maxDamageTakenTimer seconds pass with no hit; each hit restarts
        // the wait.
        if(damageTakenTimer <= 0)
        {
            Heal();
        }
    }

    public void TakeDamage(float amount)
    {
        health = health - amount;
        damageTakenTimer = maxDamageTakenTimer;
        if(health <= 0)
        {
            // Reaching zero loads sceneName, default "Level2", which has to be in the build's
            // scene list.
            SceneManager.LoadScene(sceneName);
        }
    }

    void Heal()
    {
        if(health < maxHealth)
        {
            health += healthRecoverSpeed * Time.deltaTime;
        }
    }
}
