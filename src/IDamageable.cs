/// <summary>
/// A contract for anything that takes an amount of damage through one call.
/// </summary>
public interface IDamageable
{
    void Damage(float damage);
}
