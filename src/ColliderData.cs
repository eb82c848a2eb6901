using UnityEngine;

/// <summary>
/// Marks a collider that turns the maze turners it passes (see Turner).
/// </summary>
public class ColliderData : MonoBehaviour
{
}
