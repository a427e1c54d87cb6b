/*
 * Covers three standalone player scripts, each built by hand on its own object:
 * OldPlayerController reading InputActionReferences, Damage hurting a separate Health component,
 * and PlayerAnimation reading the legacy Horizontal axis. Each test sets the public fields the
 * script needs, steps frames, and checks velocities, scale and animator state.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class DraftTests : LevelTest
{
    [Fact]
    public void OldPlayerController_MovesFacesAndJumpsOnlyGrounded()
    {
        Ground();
        GameObject player = Level.Box("Player", 0f, 0.5f, 1f, 1f);
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        OldPlayerController controller = player.AddComponent<OldPlayerController>();
        controller.theRB = body;
        controller.moveSpeed = 4f;
        controller.jumpForce = 6f;
        controller.groundCheck = Level.Child(player, "GroundCheck", 0f, -0.5f);
        // The ground check uses a mask that holds only the ground layer, and the GroundCheck child
        // sits at the player's feet.
        controller.whatIsGround = 1 << Level.Ground;
        controller.move = new InputActionReference();
        controller.jump = new InputActionReference();
        Steps(1);
        controller.move.action.Set(new Vector2(-1f, 0f));
        Steps(2);
        Assert.Equal(-4f, body.linearVelocity.x);
        // Facing left flips x and sets the scale to (-0.5, 0.5, 1), not to plus or minus one.
        Assert.Equal(new Vector3(-0.5f, 0.5f, 1f), player.transform.localScale);

        controller.jump.action.Press();
        // The jump velocity is already 6 right after the press, before any step.
        Assert.Equal(6f, body.linearVelocity.y);
        Steps(10);
        float rising = body.linearVelocity.y;
        controller.jump.action.Press();
        // Ten steps later the player is in the air, and a second press leaves the falling velocity
        // unchanged because jumps only work when grounded.
        Assert.Equal(rising, body.linearVelocity.y);
    }

    [Fact]
    public void Damage_HurtsThePlayersHealthWhichRegenerates()
    {
        Ground();
        GameObject player = Level.Box("Player", 0f, 0.5f, 1f, 1f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Health health = player.AddComponent<Health>();
        health.maxHealth = 10f;
        health.healthRecoverSpeed = 1f;
        Level.Box("Spikes", 1f, 0.5f, 1f, 1f).AddComponent<Damage>().playerHealth = health;
        Steps(1);
        // One step costs 2 health from the spikes and regains 1 * 0.02 through regeneration: 10 -
        // 2 + 0.02 = 8.02.
        Assert.Equal(8f + 0.02f, health.health, 3);
        Steps(50);
        // Fifty more steps regain 50 * 0.02 * 1 = 1, and the spikes deal no further damage while
        // the player stays on them.
        Assert.Equal(9f + 0.02f, health.health, 3);
    }

    [Fact]
    public void PlayerAnimation_HorizontalAxisMovesPlaysAndFlips()
    {
        GameObject player = new GameObject("Player");
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<PlayerAnimation>();
        Input.SetAxis("Horizontal", -1f);
        Steps(1);
        // An axis of -1 gives a velocity of -5, which is the script's own speed since no field is
        // set.
        Assert.Equal(-5f, body.linearVelocity.x);
        Assert.Equal("walk", animator.state);
        Assert.Equal(-1f, player.transform.localScale.x);

        Input.SetAxis("Horizontal", 0f);
        Steps(1);
        Assert.Equal("idle", animator.state);
        // At axis 0 the player goes idle but keeps the scale of -1, so the facing is not reset.
        Assert.Equal(-1f, player.transform.localScale.x);
    }
}
