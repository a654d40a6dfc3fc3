using UnityEngine;

/// <summary>
/// Marks the custom colliders; nothing calls through it.
/// </summary>
public interface MyCollider {
}
