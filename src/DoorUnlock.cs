/*
 * Lets the player toggle a door by pressing interact inside its trigger, provided the
 * PlayerController's keys list holds keyRequired. Trigger enter and exit track range, Toggle
 * checks the key, and SetState flips the BoxCollider2D's trigger flag so the door alternates
 * between solid and passable.
 */
using UnityEngine.InputSystem;
using UnityEngine;

public class DoorUnlock : MonoBehaviour
{
    public int keyRequired;
    [SerializeField] private PlayerController playerController;

    private bool isOpen = false;
    private bool playerInRange = false;

    public InputActionReference interact;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRange && interact.action.WasPressedThisFrame())
        {
            Toggle();
        }
    }

    void Toggle()
    {
        if (playerController.keys.Contains(keyRequired))
        {
            SetState(!isOpen);
        }
    }

    void SetState(bool open)
    {
        isOpen = open;

        BoxCollider2D col = GetComponent<BoxCollider2D>();
        // Without a BoxCollider2D only isOpen changes.
        if (col)
        {
            col.isTrigger = !col.isTrigger;
        }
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
}
