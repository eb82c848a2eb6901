/*
 * Serializable box prefabs and background music clips, set in the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class Prefabs
{
    public GameObject box;
    public GameObject boxFill;
}


[Serializable]
public class Skin
{
    public Prefabs prefabs;
    public AudioClip[] backgroundMusics;
}
