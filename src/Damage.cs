/*
 * Damages the assigned Health on collision with a Player-tagged object; damage is truncated to
 * int, so 2.5 deals 2.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public float damage = 2;
    public Health playerHealth;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Player Tag Check
        if (collision.gameObject.tag == "Player")
        {
            playerHealth.Damage((int)damage);
        }
    }
}
