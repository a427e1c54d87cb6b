/*
 * Checks PlayerController movement, jumping, stamina, dash, wall, ladder and animation in a level
 * with ground and a player standing at (0, 1.5). The constructor fetches the Rigidbody2D and takes
 * one step so the player starts grounded. Each step is a 0.02 second physics step with gravity
 * 9.81, which the expected values use. Stamina drains 1 per second at rest, and some tests set
 * staminaRecoverSpeed to 0 to isolate that drain.
 */
using UnityEngine;
using Xunit;

public class PlayerControllerTests : LevelTest
{
    readonly PlayerController player;
    readonly Rigidbody2D body;

    public PlayerControllerTests()
    {
        Ground();
        player = Level.Player(0f, 1.5f);
        body = player.GetComponent<Rigidbody2D>();
        Steps(1);
    }

    [Fact]
    public void Move_RunsAtSpeedAndFacesTheDirection()
    {
        player.move.action.Set(new Vector2(1f, 0f));
        Steps(2);
        // Walking runs at 5 and sets the scale's x to the direction, +1 or -1.
        Assert.Equal(5f, body.linearVelocity.x);
        Assert.Equal(1f, player.transform.localScale.x);

        player.move.action.Set(new Vector2(-1f, 0f));
        Steps(2);
        Assert.Equal(-5f, body.linearVelocity.x);
        Assert.Equal(-1f, player.transform.localScale.x);
    }

    [Fact]
    public void Jump_FromTheGround_SetsJumpPowerAndCostsStamina()
    {
        player.staminaRecoverSpeed = 0f;
        float stamina = player.stamina;
        player.jump.action.Press();
        Steps(1);
        Assert.Equal(7f, body.linearVelocity.y);
        // A jump sets the vertical velocity to 7 and costs 1 stamina, plus the 1 * 0.02 resting
        // drain of that step.
        Assert.Equal(stamina - 1f - 0.02f, player.stamina, 3);
    }

    [Fact]
    public void Jump_OneAirJumpRemainsAndReleaseHalvesTheRise()
    {
        // Still within the ground check the frame after the jump, which refills no jump.
        player.jump.action.Press();
        // Four steps put the player clear of the ground check, so the next press is the single air
        // jump, which resets the velocity to 7.
        Steps(4);
        player.jump.action.Press();
        Steps(1);
        Assert.Equal(7f, body.linearVelocity.y);

        player.jump.action.Press();
        Steps(1);
        // A third press does nothing: only one step of gravity is lost, 7 - 9.81 * 0.02.
        Assert.Equal(7f - 9.81f * 0.02f, body.linearVelocity.y, 3);

        float rising = body.linearVelocity.y;
        player.jump.action.Release();
        Steps(1);
        // Releasing jump while rising halves the velocity after that step's gravity.
        Assert.Equal((rising - 9.81f * 0.02f) * 0.5f, body.linearVelocity.y, 3);
    }

    [Fact]
    public void Jump_WithoutStamina_DoesNothing()
    {
        player.staminaRecoverSpeed = 0f;
        player.stamina = 0f;
        player.jump.action.Press();
        Steps(1);
        // With no stamina the jump press has no effect, and the velocity stays 0.
        Assert.Equal(0f, body.linearVelocity.y);
    }

    [Fact]
    public void SprintAndCrouch_ChangeSpeedAndHeight()
    {
        player.move.action.Set(new Vector2(1f, 0f));
        player.sprint.action.Press();
        Steps(2);
        // Sprinting multiplies the walk speed by 1.5: 5 * 1.5 = 7.5.
        Assert.Equal(7.5f, body.linearVelocity.x, 3);

        player.stamina = 0f;
        Steps(2);
        // With no stamina the sprint falls back to a walk at 5, even though the button is held.
        Assert.Equal(5f, body.linearVelocity.x, 3);

        player.crouch.action.Press();
        Steps(2);
        // Crouching moves at 5 * 0.7 = 3.5 and shrinks the collider from 1x3 to 1x2.
        Assert.Equal(3.5f, body.linearVelocity.x, 3);
        Assert.Equal(new Vector2(1f, 2f), player.collider.size);

        player.crouch.action.Release();
        Steps(2);
        Assert.Equal(5f, body.linearVelocity.x, 3);
        Assert.Equal(new Vector2(1f, 3f), player.collider.size);
    }

    [Fact]
    public void Dash_FlatBurstThenCooldown()
    {
        TrailRenderer trail = player.GetComponent<TrailRenderer>();
        player.dash.action.Press();
        Steps(1);
        // The dash goes along the facing, right at 15, with no vertical speed and gravity off
        // while it lasts.
        Assert.Equal(new Vector2(15f, 0f), body.linearVelocity);
        Assert.Equal(0f, body.gravityScale);
        Assert.True(trail.emitting);

        player.crouch.action.Press();
        Steps(11);
        Assert.Equal(1f, body.gravityScale);
        Assert.False(trail.emitting);
        // A crouch pressed during the dash still takes effect, and within 11 steps the dash has
        // ended.
        Assert.Equal(new Vector2(1f, 2f), player.collider.size);

        player.dash.action.Press();
        Steps(1);
        // An immediate second dash is blocked by the cooldown, so the trail stays off.
        Assert.False(trail.emitting);

        Steps(50);
        player.dash.action.Press();
        Steps(1);
        // After 50 more steps the cooldown has passed and the dash works again.
        Assert.True(trail.emitting);
    }

    [Fact]
    public void WallSlideAndWallJump_SlideDownThenPushAway()
    {
        Level.Box("Wall", 2f, 5f, 1f, 10f, layer: Level.Ground);
        player.transform.position = new Vector3(1f, 5f, 0f);
        player.move.action.Set(new Vector2(1f, 0f));
        Steps(2);
        // Pressing into the wall while airborne holds the fall at the slide speed of -2.
        Assert.Equal(-2f, body.linearVelocity.y);

        player.jump.action.Press();
        Steps(1);
        Assert.Equal(new Vector2(-6f, 10f), body.linearVelocity);
        // A wall jump pushes away from the wall at (-6, 10) and turns the player to face left.
        Assert.Equal(-1f, player.transform.localScale.x);
    }

    [Fact]
    public void Ladder_UpHeld_ClimbsWithGravityOff()
    {
        Level.Box("Ladder", 0f, 3f, 1f, 6f, true, Level.Ladder);
        player.move.action.Set(new Vector2(0f, 1f));
        Steps(10);
        Assert.Equal(0f, body.gravityScale);
        // Climbing turns gravity off and rises 3 per second, in nine of the ten steps: 1.5 + 9 * 3
        // * 0.02.
        Assert.Equal(1.5f + 9 * 3f * 0.02f, player.transform.position.y, 3);

        player.move.action.Set(new Vector2(0f, 0f));
        Steps(1);
        // Letting go of up restores a gravity scale of 1 after one step.
        Assert.Equal(1f, body.gravityScale);
    }

    [Fact]
    public void Stamina_DrainsFasterSprintingAndSlowerCrouching()
    {
        player.staminaRecoverSpeed = 0f;
        float stamina = player.stamina;
        Steps(50);
        Assert.Equal(stamina - 1f, player.stamina, 2);

        player.sprint.action.Press();
        Steps(50);
        // Sprinting drains 3 more per second: 50 steps remove another 3.
        Assert.Equal(stamina - 4f, player.stamina, 2);

        player.sprint.action.Release();
        player.crouch.action.Press();
        Steps(50);
        // Crouching drains 0.5 more per second: 50 steps remove another 0.5.
        Assert.Equal(stamina - 4.5f, player.stamina, 2);
    }

    [Fact]
    public void Stamina_RecoversEachPhysicsStepBelowMax()
    {
        player.stamina = 5f;
        Steps(10);
        // Below max, stamina regains 0.1 per physics step, less the 0.02 resting drain: 10 steps
        // give 5 + 10 * 0.08.
        Assert.Equal(5f + 10 * (0.1f - 0.02f), player.stamina, 3);
    }

    [Fact]
    public void Anim_PlaysTheStateWithAttackOverAll()
    {
        Animator animator = player.GetComponent<Animator>();
        Steps(1);
        Assert.Equal("idle", animator.state);

        player.jump.action.Press();
        Steps(2);
        // The jump state holds for the whole rise, checked at two and five steps after the press.
        Assert.Equal("jump", animator.state);
        Steps(3);
        Assert.Equal("jump", animator.state);

        // The 80 steps let the player land before walking.
        Steps(80);
        player.move.action.Set(new Vector2(1f, 0f));
        Steps(2);
        Assert.Equal("walk", animator.state);

        player.crouch.action.Press();
        Steps(2);
        // Crouching while moving plays "crouch walk", and crouching still plays "crouch".
        Assert.Equal("crouch walk", animator.state);

        player.move.action.Set(new Vector2(0f, 0f));
        Steps(2);
        Assert.Equal("crouch", animator.state);

        player.GetComponent<PlayerAttack>().attack.action.Press();
        Steps(3);
        // An attack plays "attack" even while the player is crouching, so it outranks every other
        // state.
        Assert.Equal("attack", animator.state);
    }
}
