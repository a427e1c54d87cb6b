using UnityEngine;
using UnityEngine.InputSystem;

public class Pausemenu : MonoBehaviour
{
    public InputActionReference pauseKey;
    public bool paused = false;
    public bool isShowing;
    public Canvas menu;
    public Canvas UI;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        menu.enabled = isShowing;
        UI.enabled = !isShowing;
    }

    // Update is called once per frame
    void Update()
    {
        if (pauseKey.action.WasPressedThisFrame())
        {
            Pause();
        }
    }

    public void Pause()
    {
        // Menu and gameplay canvases are always shown opposite each other; the inspector value of
        // isShowing picks which one shows first.
        isShowing = !isShowing;
        menu.enabled = isShowing;
        UI.enabled = !isShowing;
        // The game stops while the menu shows and runs again once it hides.
        paused = isShowing;
        Time.timeScale = paused ? 0f : 1f;
    }
}
