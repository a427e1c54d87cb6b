/*
 * Runs level scripts one at a time in a fresh scene and checks what each does frame by frame. Keys
 * and doors read one interact reference and a PlayerController that is written into them, so a
 * single press reaches every listener, and only range or key ownership decides which of them acts.
 * The other tests build Enemy waypoint patrols, an HMEnemyAI walker with a stop post, camera
 * follow, the pause menu's canvases and frozen physics, scene exits filtered by tag, and URL video
 * playback with an AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

public class LevelObjectTests : LevelTest
{
    /// <summary>
    /// One shared action for every key and door in a test, so a single Press reaches all of them.
    /// </summary>
    readonly InputActionReference interact = new InputActionReference();

    KeyPickup Key(PlayerController player, float x, int keyNumber)
    {
        // Each key is a 1x1 trigger box at height 1.5. Engine.Set stores the player in a field
        // that is not public.
        KeyPickup key = Level.Box("Key", x, 1.5f, 1f, 1f, true).AddComponent<KeyPickup>();
        key.interact = interact;
        key.keyNumber = keyNumber;
        Engine.Set(key, "playerController", player);
        return key;
    }

    [Fact]
    public void KeyPickup_InteractInRangeTakesTheKey()
    {
        Ground();
        PlayerController player = Level.Player(0f, 1.5f);
        KeyPickup near = Key(player, 0.5f, 1), far = Key(player, 5f, 2);
        Steps(1);
        interact.action.Press();
        Steps(1);
        // Both keys hear the same press, but only the key at x 0.5 is in range: its number goes
        // into the player's list and the key object is destroyed.
        Assert.Equal(new List<int> { 1 }, player.keys);
        Assert.False(near);
        Assert.True(far);
    }

    [Fact]
    public void DoorUnlock_OnlyWithTheKeyInteractTogglesTheDoor()
    {
        Ground();
        PlayerController player = Level.Player(0f, 1.5f);
        GameObject door = Level.Box("Door", 1f, 1.5f, 1f, 3f);
        door.AddComponent<BoxCollider2D>().isTrigger = true;
        // The test reads this collider's isTrigger: true means the door can be passed, false means
        // it blocks.
        BoxCollider2D doorway = door.GetComponent<BoxCollider2D>();
        DoorUnlock unlock = door.AddComponent<DoorUnlock>();
        unlock.keyRequired = 1;
        unlock.interact = interact;
        Engine.Set(unlock, "playerController", player);
        Steps(1);
        interact.action.Press();
        Steps(1);
        // The player has no key 1 yet, so the press leaves the door blocking.
        Assert.False(doorway.isTrigger);

        player.AddKey(1);
        interact.action.Press();
        Steps(1);
        // With key 1 added, each press toggles the door, open and then shut again.
        Assert.True(doorway.isTrigger);
        interact.action.Press();
        Steps(1);
        Assert.False(doorway.isTrigger);
    }

    [Fact]
    public void Enemy_PatrolsTurnsAtTheWaypointAndLoops()
    {
        Enemy enemy = new GameObject("Patrol").AddComponent<Enemy>();
        enemy.moveSpeed = 2f;
        enemy.minDistanceToWaypoint = 0.1f;
        enemy.waypoints = new[] { new GameObject("Waypoint A"), new GameObject("Waypoint B") };
        enemy.waypoints[1].transform.position = new Vector3(2f, 0f, 0f);
        enemy.waypoints[1].transform.eulerAngles = new Vector3(0f, 0f, 180f);
        Steps(1);
        // One step moves the enemy moveSpeed * 0.02 = 0.04 toward waypoint B at x 2.
        Assert.Equal(0.04f, enemy.transform.position.x, 3);

        Steps(50);
        // After reaching B the enemy takes B's rotation of 180 degrees, and nextWaypoint wraps
        // from 1 back to 0.
        Assert.Equal(180f, enemy.transform.eulerAngles.z);
        Assert.Equal(0, enemy.nextWaypoint);
        float x = enemy.transform.position.x;
        Steps(1);
        // With index 0, the next step moves it 0.04 back toward waypoint A.
        Assert.Equal(x - 0.04f, enemy.transform.position.x, 3);
    }

    [Fact]
    public void HMEnemyAI_WalksAndTurnsAtTheStopLayer()
    {
        Ground();
        HMEnemyAI walker = Level.Walker(0f, 0.5f);
        Level.Box("StopPost", 2f, 0.5f, 0.2f, 1f, true, Level.Stop);
        Rigidbody2D body = walker.GetComponent<Rigidbody2D>();
        Steps(1);
        // The walker starts at 1.5 to the right.
        Assert.Equal(1.5f, body.linearVelocity.x);

        Steps(50);
        Assert.Equal(-1.5f, body.linearVelocity.x);
        // Reaching the post on the stop layer reverses the velocity to -1.5 and flips the scale to
        // -1.
        Assert.Equal(-1f, walker.transform.localScale.x);
    }

    [Fact]
    public void CamPos_TakesTheTargetsPosition()
    {
        Transform target = new GameObject("Target").transform;
        CamPos camera = new GameObject("Main Camera").AddComponent<CamPos>();
        camera.cameraPos = target;
        target.position = new Vector3(3f, 4f, -10f);
        Steps(1);
        // The camera copies the full position, including the target's z of -10.
        Assert.Equal(target.position, camera.transform.position);
    }

    [Fact]
    public void Pausemenu_PauseKeySwapsTheCanvasesAndStopsTheGame()
    {
        Pausemenu pausemenu = new GameObject("Pause").AddComponent<Pausemenu>();
        pausemenu.pauseKey = new InputActionReference();
        pausemenu.menu = new GameObject("Menu").AddComponent<Canvas>();
        pausemenu.UI = new GameObject("HUD").AddComponent<Canvas>();
        Transform falling = new GameObject("Falling").AddComponent<Rigidbody2D>().transform;
        Steps(1);
        // After the first step the menu is hidden and the HUD is shown.
        Assert.False(pausemenu.menu.enabled);
        Assert.True(pausemenu.UI.enabled);

        pausemenu.pauseKey.action.Press();
        Steps(1);
        Assert.True(pausemenu.menu.enabled);
        Assert.False(pausemenu.UI.enabled);
        Assert.True(pausemenu.paused);
        float y = falling.position.y;
        Steps(5);
        // While paused, the Rigidbody2D does not move at all over five steps, so physics is
        // stopped.
        Assert.Equal(y, falling.position.y);

        pausemenu.pauseKey.action.Press();
        Steps(1);
        Assert.False(pausemenu.menu.enabled);
        Assert.True(pausemenu.UI.enabled);
        Assert.False(pausemenu.paused);
        Steps(1);
        // One step after unpausing, gravity moves the body down again.
        Assert.True(falling.position.y < y);
    }

    [Theory]
    [InlineData("Player", "Player", "Level2")]
    [InlineData("Player", "Enemy", "Test")]
    [InlineData("", "Enemy", "Level2")]
    public void SceneChanger2DOn3D_LoadsTheSceneForThePlayerTag(string playerTag, string tag, string scene)
    {
        Level.Box("Exit", 0f, 0f, 1f, 4f, true).AddComponent<SceneChanger2DOn3D>().playerTag = playerTag;
        GameObject body = Level.Box("Body", 0.5f, 0f, 1f, 1f);
        body.tag = tag;
        body.AddComponent<Rigidbody2D>();
        Steps(1);
        // Case 1: a matching tag loads Level2. Case 2: a body tagged Enemy leaves the Test scene
        // in place. Case 3: an empty playerTag loads Level2 even for the Enemy body.
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VideoPlayerURL_PlaysTheUrlOnceReadyAndSpaceToggles()
    {
        VideoPlayerURL screen = new GameObject("Screen").AddComponent<VideoPlayerURL>();
        VideoPlayer video = screen.GetComponent<VideoPlayer>();
        Steps(1);
        Assert.Equal(VideoSource.Url, video.source);
        Assert.Equal(screen.videoUrl, video.url);
        Assert.True(video.isLooping);
        Assert.False(video.playOnAwake);
        // After the first step the player is set to the URL source from videoUrl, loops, does not
        // play on awake, and plays through an AudioSource.
        Assert.True(video.isPlaying);
        Assert.Equal(VideoAudioOutputMode.AudioSource, video.audioOutputMode);
        // The target is the AudioSource on the same object as the script.
        Assert.Same(screen.GetComponent<AudioSource>(), video.GetTargetAudioSource(0));

        Input.Press(KeyCode.Space);
        Steps(1);
        // Space pauses playing video, and a second Space starts it again.
        Assert.False(video.isPlaying);
        Input.Press(KeyCode.Space);
        Steps(1);
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void VideoPlayerURL_AudioSourceAlreadyThere_IsTheTarget()
    {
        GameObject screen = new GameObject("Screen");
        AudioSource audioSource = screen.AddComponent<AudioSource>();
        VideoPlayer video = screen.AddComponent<VideoPlayerURL>().GetComponent<VideoPlayer>();
        Steps(1);
        // An AudioSource already on the object is reused as the target.
        Assert.Same(audioSource, video.GetTargetAudioSource(0));
    }
}
