using UnityEngine;

/// <summary>
/// Base of the store panels; it adds nothing of its own.
/// </summary>
public class AnimatedPanel : MonoBehaviour
{
}
