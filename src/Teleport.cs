/*
 * A Unit linked to another Teleport through nextTeleport.
 */
using UnityEngine;


public class Teleport : Unit
{
    public Teleport nextTeleport;

    void Start()
    {
    }

    void Update()
    {
    }
}
