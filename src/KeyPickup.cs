using UnityEngine;
using UnityEngine.InputSystem;

public class KeyPickup : MonoBehaviour
{
    public InputActionReference interact;
    private bool playerInRange = false;
    [SerializeField] private PlayerController playerController;
    public int keyNumber;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRange && interact.action.WasPressedThisFrame())
        {
            Pickup();
        }
    }

    /// <summary>
    /// Adds keyNumber to the player's keys and removes the pickup, so each key can be taken only
    /// once.
    /// </summary>
    void Pickup()
    {
        playerController.AddKey(keyNumber);
        Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            playerInRange = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            playerInRange = false;
    }

    /// <summary>
    /// Keeps the key's own z so it stays on its depth layer when moved to the boss's position.
    /// </summary>
    public void TeleportTo(Vector3 position)
    {
        transform.position = new Vector3(
            position.x,
            position.y,
            transform.position.z);
    }
}
