using UnityEngine;

public class Damage
{
    public float damage = 2;
    public Health playerHealth;
    /// <summary>
    /// Compares against the lowercase tag "player"; tag comparison is case-sensitive.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Player Tag Check
        if (collision.gameObject.tag == "player")
        {
        }
    }
}
