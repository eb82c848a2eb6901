using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites for an Emitter; a paidVersion set is used only in the full version.
/// </summary>
[Serializable]
public class SpriteSet
{
	public bool paidVersion;
	public List<Sprite> sprites;
}
