// Plays Unity's part: builds one small level from the game's scripts, then plays a fixed input
// script and prints a line per step.
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public static class Program
{
    public static void Main()
    {
        // The ground's top is at y 0 and it runs from x -15 to 45. The ladder trigger fills x -1.5
        // to -0.5, so the player's capsule, with its left edge at -0.5, touches it within the
        // physics skin of 0.001.
        Level.Box("Ground", 15f, -1f, 60f, 2f, layer: Level.Ground);
        Level.Box("Ladder", -1f, 3f, 1f, 6f, true, Level.Ladder);

        // The capsule's bottom starts exactly on the ground's top. Each frame gravity moves it
        // down about 0.0039 (9.81 × 0.02 × 0.02), and the physics pushes it back to 0.
        PlayerController controller = Level.Player(0f, 1.5f);
        GameObject player = controller.gameObject;
        // These are the same action objects the scripts hold through their references, so pressing
        // or setting them here is what the scripts read.
        InputAction move = controller.move.action, attack = player.GetComponent<PlayerAttack>().attack.action;
        // One interact reference is given to both the key and the door, so each press reaches
        // every script that reads it.
        InputActionReference interact = new InputActionReference(), pause = new InputActionReference();
        Health1 health = player.GetComponent<Health1>();

        new GameObject("Main Camera").AddComponent<CamPos>().cameraPos = player.transform;

        // The walker's 1-tall box rests with its bottom at y 0; the stop post spans x 6.9 to 7.1.
        GameObject walker = Level.Walker(5f, 0.5f).gameObject;
        Level.Box("StopPost", 7f, 0.5f, 0.2f, 1f, true, Level.Stop);

        Enemy patrol = new GameObject("Patrol").AddComponent<Enemy>();
        patrol.transform.position = new Vector3(8f, 5f, 0f);
        patrol.moveSpeed = 2f;
        patrol.minDistanceToWaypoint = 0.1f;
        patrol.waypoints = new[] { new GameObject("Waypoint A"), new GameObject("Waypoint B") };
        patrol.waypoints[0].transform.position = new Vector3(8f, 5f, 0f);
        // The stub's Transform.right at a z angle of 180 is (cos 180°, sin 180°), about (-1, 0).
        patrol.waypoints[0].transform.eulerAngles = new Vector3(0f, 0f, 180f);
        patrol.waypoints[1].transform.position = new Vector3(11f, 5f, 0f);
        patrol.waypoints[1].transform.eulerAngles = new Vector3(0f, 0f, 180f);

        GameObject key = Level.Box("Key", -30f, 10f, 1f, 1f, true);
        // Only z changes here. Colliders use x and y alone, so the key's trigger stays where Box
        // put it.
        key.transform.position = new Vector3(-30f, 10f, -1f);
        KeyPickup keyPickup = key.AddComponent<KeyPickup>();
        keyPickup.interact = interact;
        keyPickup.keyNumber = 1;
        Engine.Set(keyPickup, "playerController", controller);

        GameObject boss = Level.Box("Boss", 14f, 1f, 2f, 2f, layer: Level.Attackable);
        BossHealth bossHealth = boss.AddComponent<BossHealth>();
        Engine.Set(bossHealth, "maxHealth", 3f);
        bossHealth.keyPickup = keyPickup;
        bossHealth.position = new GameObject("KeyDropPoint").transform;
        bossHealth.position.position = new Vector3(16f, 0.5f, 0f);

        GameObject door = Level.Box("Door", 20f, 2f, 1f, 4f);
        BoxCollider2D doorway = door.GetComponent<BoxCollider2D>();
        // The door's first collider stays solid and 1 wide (x 19.5 to 20.5). This 4 by 4 trigger
        // reaches x 18 to 22, so it is entered before the solid one is reached; the printed door
        // state follows the solid collider's isTrigger.
        BoxCollider2D doorRange = door.AddComponent<BoxCollider2D>();
        doorRange.size = new Vector2(4f, 4f);
        doorRange.isTrigger = true;
        DoorUnlock doorUnlock = door.AddComponent<DoorUnlock>();
        doorUnlock.keyRequired = 1;
        doorUnlock.interact = interact;
        Engine.Set(doorUnlock, "playerController", controller);

        Pausemenu pausemenu = new GameObject("Pause").AddComponent<Pausemenu>();
        pausemenu.pauseKey = pause;
        pausemenu.menu = new GameObject("Menu").AddComponent<Canvas>();
        pausemenu.UI = new GameObject("HUD").AddComponent<Canvas>();

        GameObject exit = Level.Box("Exit", 24f, 2f, 1f, 4f, true);
        exit.AddComponent<SceneChanger2DOn3D>();
        // Calls OnDrawGizmosSelected on each of the exit's scripts before any frame has run, so
        // any gizmo lines print ahead of the first step.
        exit.SendMessage("OnDrawGizmosSelected");

        VideoPlayer video = new GameObject("Screen").AddComponent<VideoPlayerURL>().GetComponent<VideoPlayer>();

        // Applies the input once, then runs the frames at 0.02 s each, so 50 frames are one
        // second. A press counts only during the first of those frames, while a value set on move
        // stays until it is set again.
        void Play(string what, int frames, Action input)
        {
            input?.Invoke();
            for (int i = 0; i < frames; i++)
                Engine.Step();
            Console.WriteLine($"{what,-22} at {player.transform.position} stamina {controller.stamina:F1} health {health.health:F1}"
                + $" keys [{string.Join(",", controller.keys)}] anim {player.GetComponent<Animator>().state} door {(doorway.isTrigger ? "open" : "shut")}"
                + $" menu {(pausemenu.menu.enabled ? "on" : "off")} video {(video.isPlaying ? "playing" : "paused")} scene {SceneManager.GetActiveScene().name}");
        }

        Play("start", 10, null);
        Play("climb the ladder", 20, () => move.Set(new Vector2(0f, 1f)));
        Play("let go", 60, () => move.Set(new Vector2(0f, 0f)));
        Play("jump", 30, () => controller.jump.action.Press());
        Play("land", 50, null);
        Play("wait for the walker", 40, null);
        Play("attack", 16, attack.Press);
        Play("attack", 16, attack.Press);
        // A destroyed object converts to false, so this reads dead once the walker has been
        // destroyed at the end of a frame.
        Console.WriteLine($"walker {(walker ? "alive" : "dead")}");
        Play("walk right to the boss", 130, () => move.Set(new Vector2(1f, 0f)));
        Play("attack", 16, attack.Press);
        Play("attack", 16, attack.Press);
        Play("attack", 16, attack.Press);
        Console.WriteLine($"boss {(boss ? "alive" : "dead")}, key at {key.transform.position}");
        // No input: move still holds (1, 0) from the walk to the boss.
        Play("walk right to the door", 80, null);
        Play("interact", 1, interact.action.Press);
        Play("walk back to the key", 30, () => move.Set(new Vector2(-1f, 0f)));
        Play("interact", 1, interact.action.Press);
        Play("walk right to the door", 40, () => move.Set(new Vector2(1f, 0f)));
        Play("interact", 1, interact.action.Press);
        Play("pause", 1, pause.action.Press);
        Play("unpause", 1, pause.action.Press);
        Play("space", 1, () => Input.Press(KeyCode.Space));
        Play("walk into the exit", 100, null);
        Console.WriteLine($"player {(player ? "in the scene" : "unloaded")}");
    }
}
