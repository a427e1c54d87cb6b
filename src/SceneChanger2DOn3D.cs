/*
 * Loads the named scene when another object enters this 2D trigger, if it carries the given tag or
 * the tag is empty, and shows a translucent box gizmo over the trigger area when selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Collider2D))]
public class SceneChanger2DOn3D : MonoBehaviour
{
    [Header("Scene to load")]
    public string sceneName = "Level2";

    [Header("Only react to this tag (optional)")]
    public string playerTag = "Player"; // Leave empty to allow any object

    private void OnTriggerEnter2D(Collider2D col)
    {
        // An empty tag skips CompareTag, so any collider entering the trigger starts the load.
        if (string.IsNullOrEmpty(playerTag) || col.CompareTag(playerTag))
        {
            Debug.Log("Player entered 3D block trigger → Loading: " + sceneName);
            SceneManager.LoadScene(sceneName);
        }
    }

    // Draws a translucent green box in the Scene view to show trigger area
    private void OnDrawGizmosSelected()
    {
        var col = GetComponent<Collider2D>();
        if (col != null)
        {
            Gizmos.color = new Color(0f, 1f, 0f, 0.3f);
            // Only a BoxCollider2D gets a gizmo; other collider shapes draw nothing.
            if (col is BoxCollider2D box)
            {
                Gizmos.DrawCube((Vector2)transform.position + box.offset,
                                box.size);
            }
        }
    }
}
