/*
 * Chooses an enemy's sprite from its movement direction, using one side sprite plus rotation for
 * left and right, and separate up and down sprites.
 */
using System;
using UnityEngine;

[Serializable]
public class Maze2EnemySprites
{
    public Sprite spriteRight;
    public Sprite spriteUp;
    public Sprite spriteDown;

    public void SetSprite(GameObject go, Maze2Enemy1.Kind kind, Vector3 currentDir)
    {
        // Directions are matched by Vector3 equality, so a vector that is not one of the four axis
        // directions leaves the sprite unchanged.
        if (Vector3.left == currentDir)
        {
            (go.renderer as SpriteRenderer).sprite = spriteRight;
            Go.SetHeroRotation(go, currentDir, false);
        }
        if (Vector3.right == currentDir)
        {
            (go.renderer as SpriteRenderer).sprite = spriteRight;
            Go.SetHeroRotation(go, currentDir, false);
        }

        if (Vector3.up == currentDir)
            (go.renderer as SpriteRenderer).sprite = spriteUp;
        if (Vector3.down == currentDir)
            (go.renderer as SpriteRenderer).sprite = spriteDown;
    }
}
