/*
 * Serializable set of prefab and sprite references used to build a maze level: walls, entrance,
 * turner, enemies, dot, ambush items and superbonus with its sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Maze3Skin
{
    public GameObject wallV;
    public GameObject wallH;
    public GameObject entrance;
    public GameObject turner;
    public GameObject enemy1;
    public GameObject dot;
    public GameObject ambush;
    public GameObject ambushInfo;
    public GameObject enemyWhite;
    public GameObject enemyGreen;
    public GameObject enemyYellow;
    public GameObject enemyRed;
    public GameObject superbonus;
    public List<Sprite> superbonusSprites;
}
