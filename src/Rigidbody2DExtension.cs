using UnityEngine;

/// <summary>
/// Rigidbody2D has no explosion force of its own: this pushes the body away from the point with a
/// force that falls off linearly to nothing at the radius, the upwards modifier added to its
/// direction.
/// </summary>
public static class Rigidbody2DExtension
{
    public static void AddExplosionForce(this Rigidbody2D rig, float force, Vector2 point, float radius, float upwardsModifier, ForceMode2D mode)
    {
        Vector2 dir = (Vector2)rig.transform.position - point;
        float distance = dir.magnitude;
        if (distance >= radius)
        {
            return;
        }
        dir = distance > 0 ? dir / distance : Vector2.zero;
        dir.y += upwardsModifier;
        rig.AddForce(dir * (force * (1 - distance / radius)), mode);
    }
}
