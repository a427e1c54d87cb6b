/*
 * Drives the combat code through real frames in a small level: a ground strip and a player at (0,
 * 1.5) whose PlayerAttack and Health1 the constructor fetches and settles with one step. The melee
 * tests place EnemyHealth boxes at chosen distances and layers, press the shared attack action,
 * and treat a destroyed target as a hit that killed it. The other tests cover EnemyHealth and
 * BossHealth dying at zero, Damage1 spikes checking the player tag, Health1 regenerating after a
 * wait with its bar following, and Health1 loading Level2 at zero health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CombatTests : LevelTest
{
    readonly PlayerController player;
    readonly PlayerAttack attack;
    readonly Health1 health;

    public CombatTests()
    {
        Ground();
        player = Level.Player(0f, 1.5f);
        attack = player.GetComponent<PlayerAttack>();
        health = player.GetComponent<Health1>();
        Steps(1);
    }

    /// <summary>
    /// Builds a 1x1 box at height 1.5 on the given layer and adds EnemyHealth to it. The maxHealth
    /// field is written through Engine.Set rather than assigned directly.
    /// </summary>
    static EnemyHealth Target(float x, int layer, float maxHealth)
    {
        EnemyHealth target = Level.Box("Target", x, 1.5f, 1f, 1f, true, layer).AddComponent<EnemyHealth>();
        Engine.Set(target, "maxHealth", maxHealth);
        return target;
    }

    [Fact]
    public void Attack_DamagesEveryDamageableInRangeOnly()
    {
        EnemyHealth near = Target(1.5f, Level.Attackable, 1f), alsoNear = Target(2f, Level.Attackable, 1f);
        // otherLayer sits closer than near, at x 1, but on layer 0, so only the layer keeps it
        // alive.
        EnemyHealth far = Target(4f, Level.Attackable, 1f), otherLayer = Target(1f, 0, 1f);
        Steps(1);
        attack.attack.action.Press();
        Steps(1);
        // A destroyed Unity object converts to false, so Assert.False means the single attack
        // killed that 1-health target.
        Assert.False(near);
        Assert.False(alsoNear);
        Assert.True(far);
        Assert.True(otherLayer);
    }

    [Fact]
    public void Attack_WaitsForTheCooldownAndEndsAfterTheAttackTime()
    {
        EnemyHealth target = Target(1.5f, Level.Attackable, 2f);
        Steps(1);
        attack.attack.action.Press();
        Steps(5);
        Assert.True(attack.isAttacking);
        // This press comes while the first attack is still running, so it must be ignored: the
        // 2-health target survives with only the first hit.
        attack.attack.action.Press();
        Steps(1);
        Assert.True(target);

        // After 26 steps in all, the attack has ended; the next press lands the second hit and
        // destroys the target.
        Steps(20);
        Assert.False(attack.isAttacking);
        attack.attack.action.Press();
        Steps(1);
        Assert.False(target);
    }

    [Fact]
    public void EnemyHealth_DestroyedAtZeroNotBefore()
    {
        EnemyHealth enemy = Target(5f, Level.Attackable, 2f);
        Steps(1);
        enemy.Damage(1f);
        Steps(1);
        // After one Damage(1) the 2-health enemy is still alive; the second call destroys it, and
        // a step passes so the destruction takes effect.
        Assert.True(enemy);
        enemy.Damage(1f);
        Steps(1);
        Assert.False(enemy);
    }

    [Fact]
    public void BossHealth_DeathMovesTheKeyToTheDropPoint()
    {
        GameObject key = new GameObject("Key");
        key.transform.position = new Vector3(-30f, 10f, -1f);
        BossHealth boss = new GameObject("Boss").AddComponent<BossHealth>();
        Engine.Set(boss, "maxHealth", 2f);
        boss.keyPickup = key.AddComponent<KeyPickup>();
        boss.position = new GameObject("KeyDropPoint").transform;
        boss.position.position = new Vector3(3f, 1f, 0f);
        Steps(1);
        boss.Damage(1f);
        // The first hit is checked without a step, and the key stays where it was.
        Assert.Equal(-30f, key.transform.position.x);
        boss.Damage(1f);
        Steps(1);
        // The key takes the drop point's x and y but keeps its own z of -1.
        Assert.Equal(new Vector3(3f, 1f, -1f), key.transform.position);
        Assert.False(boss);
    }

    [Fact]
    public void Damage1_HurtsOnlyAPlayerTaggedPlayer()
    {
        player.gameObject.tag = "Untagged";
        Level.Box("Spikes", -1f, 1f, 1f, 1f).AddComponent<Damage1>().damage = 1f;
        Steps(1);
        // The untagged player overlaps the first spikes and keeps all 10 health.
        Assert.Equal(10f, health.health);

        player.gameObject.tag = "Player";
        Level.Box("Spikes", 1f, 1f, 1f, 1f).AddComponent<Damage1>().damage = 1f;
        Steps(1);
        // Health ends at 9, not 8, so the first spikes do not hurt the player again once the tag
        // changes; only the new spikes land their 1 damage.
        Assert.Equal(9f, health.health);
    }

    [Fact]
    public void Health1_RegeneratesAfterTheWaitAndTheBarFollows()
    {
        Assert.Equal(10f, health.healthbar.slider.maxValue);
        health.TakeDamage(1f);
        // After 90 steps nothing has regenerated yet, and the bar's value matches the health of 9.
        Steps(90);
        Assert.Equal(9f, health.health);
        Assert.Equal(9f, health.healthbar.slider.value);

        // Within 20 more steps regeneration has started, so the wait ends somewhere between step
        // 90 and step 110.
        Steps(20);
        Assert.True(health.health > 9f);
    }

    [Fact]
    public void Health1_AtZero_LoadsTheScene()
    {
        health.TakeDamage(10f);
        // The scene loads inside TakeDamage, with no step needed.
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }
}
