/*
 * Serializable groups of prefabs and sounds filled in the Unity inspector for the tile-puzzle
 * game; RiddlerHero plays boxToWater when a pushed box falls into water.
 */
using UnityEngine;
using System;

[Serializable]
public class RiddlerSkin
{
    public RiddlerSkinPrefabs prefabs;
    public RiddlerSkinSounds sounds;
}

[Serializable]
public class RiddlerSkinPrefabs 
{
    public GameObject bomb;
    public GameObject box;
    public GameObject diamond;
    public GameObject exit;
    public GameObject extraTime;
    public GameObject hero;
    public GameObject ice;
    public GameObject key;
    public GameObject padlock;
    public GameObject partitionHorizontal;
    public GameObject partitionVertical;
    public GameObject shuffler;
    public GameObject stone;
    public GameObject stoneHalf;
    public GameObject switchP;
    public GameObject teleport;
    public GameObject water;
    public GameObject worm01;
    public GameObject worm02;
}

[Serializable]
public class RiddlerSkinSounds
{
    public AudioClip boxToWater;
}
