// The editor's part: makes the level's objects from the game's scripts, set up as a designer would
// in the Inspector.
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Layer numbers for the objects built here. Each mask below is 1 shifted by one of them, so
    /// Ground 3 gives mask 8, Ladder 7 gives 128 and Attackable 8 gives 256, and a query with that
    /// mask sees only that layer.
    /// </summary>
    public const int Ground = 3, Ladder = 7, Attackable = 8, Stop = 9;

    /// <summary>
    /// Makes a named object on the given layer with one box collider centred on (x, y) at z 0. The
    /// edges lie width/2 and height/2 away, so a 60 by 2 box at (15, -1) spans x -15 to 45 with its
    /// top at y 0.
    /// </summary>
    public static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false, int layer = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.layer = layer;
        gameObject.transform.position = new Vector3(x, y, 0f);
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return gameObject;
    }

    /// <summary>
    /// Sets the child's position from the parent's current one before parenting. SetParent keeps
    /// that world position, so the offset only holds if the parent is already placed; afterwards
    /// the child follows the parent.
    /// </summary>
    public static Transform Child(GameObject parent, string name, float x, float y)
    {
        Transform child = new GameObject(name).transform;
        child.position = parent.transform.position + new Vector3(x, y, 0f);
        child.SetParent(parent.transform);
        return child;
    }

    // A player 1 wide and 3 tall, standing with its feet at y - 1.5.
    public static PlayerController Player(float x, float y)
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(x, y, 0f);
        // The body and collider are added before the scripts, so a RequireComponent on those
        // scripts finds them already present rather than adding others.
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        CapsuleCollider2D capsule = player.AddComponent<CapsuleCollider2D>();
        capsule.size = new Vector2(1f, 3f);
        player.AddComponent<Animator>();
        PlayerAttack playerAttack = player.AddComponent<PlayerAttack>();
        // Engine.Set writes a field by name, including private ones. A name that matches no field
        // on the component's type makes GetField return null and the call throw.
        Engine.Set(playerAttack, "attackTransform", Child(player, "AttackPoint", 1f, 0f));
        Engine.Set(playerAttack, "attackRange", 1f);
        Engine.Set(playerAttack, "attackableLayer", (LayerMask)(1 << Attackable));
        // Each new reference carries its own action, which the host later presses or sets to drive
        // this component.
        playerAttack.attack = new InputActionReference();
        playerAttack.damage = 1f;
        playerAttack.maxAttackCooldown = 0.3f;
        playerAttack.maxAttackTime = 0.4f;

        PlayerController controller = player.AddComponent<PlayerController>();
        Engine.Set(controller, "rb", body);
        Engine.Set(controller, "tr", player.AddComponent<TrailRenderer>());
        controller.collider = capsule;
        Engine.Set(controller, "groundCheck", Child(player, "GroundCheck", 0f, -1.5f));
        Engine.Set(controller, "groundLayer", (LayerMask)(1 << Ground));
        // WallCheck at 0.6 lies 0.1 past the capsule's right edge at 0.5, and it shares the Ground
        // mask with the ground check.
        Engine.Set(controller, "wallCheck", Child(player, "WallCheck", 0.6f, 0f));
        Engine.Set(controller, "wallLayer", (LayerMask)(1 << Ground));
        Engine.Set(controller, "ladderCheck", Child(player, "LadderCheck", 0f, 0f));
        Engine.Set(controller, "ladderLayer", (LayerMask)(1 << Ladder));
        controller.move = new InputActionReference();
        controller.jump = new InputActionReference();
        controller.dash = new InputActionReference();
        controller.sprint = new InputActionReference();
        controller.crouch = new InputActionReference();
        controller.speed = 5f;
        controller.jumpPower = 7f;
        controller.maxJumps = 2;
        controller.staminaMax = 10f;
        controller.staminaRecoverSpeed = 0.1f;
        controller.staminaJump = 1f;
        controller.staminaDash = 2f;
        controller.staminaSprint = 2f;
        controller.staminaCrouch = 0.5f;
        controller.sprintMultiplier = 0.5f;
        controller.crouchingMultiplier = 0.3f;
        controller.dashingPower = 15f;
        controller.dashingTime = 0.2f;
        controller.dashingCooldown = 1f;
        controller.wallSlidingSpeed = 2f;
        controller.wallJumpingTime = 0.2f;
        controller.wallJumpingDuration = 0.4f;
        controller.wallJumpingPower = new Vector2(6f, 10f);
        controller.climbingSpeed = 3f;

        Health1 health = player.AddComponent<Health1>();
        health.maxHealth = 10f;
        health.healthRecoverSpeed = 1f;
        health.maxDamageTakenTimer = 2f;
        // The bar sits on a separate object, with a Slider added there and stored in its slider
        // field, which is what HealthBar's methods write.
        health.healthbar = new GameObject("HealthBar").AddComponent<HealthBar>();
        health.healthbar.slider = health.healthbar.gameObject.AddComponent<Slider>();
        return controller;
    }

    // A walker that turns at the Stop layer, hurts the player it touches and dies after two hits.
    public static HMEnemyAI Walker(float x, float y)
    {
        GameObject walker = Box("Walker", x, y, 1f, 1f, layer: Attackable);
        HMEnemyAI walkerAI = walker.AddComponent<HMEnemyAI>();
        walkerAI.moveSpeed = 1.5f;
        Engine.Set(walkerAI, "rb", walker.AddComponent<Rigidbody2D>());
        // StopCheck at 0.6 lies 0.1 past the right edge of the walker's 1-wide box.
        Engine.Set(walkerAI, "stopCheck", Child(walker, "StopCheck", 0.6f, 0f));
        Engine.Set(walkerAI, "stop", (LayerMask)(1 << Stop));
        Engine.Set(walker.AddComponent<EnemyHealth>(), "maxHealth", 2f);
        walker.AddComponent<Damage1>().damage = 1f;
        return walkerAI;
    }
}
