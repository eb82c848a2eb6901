/*
 * A touchable cover over a memory tile. Touch-up and swipe both hand the cover to the MemorySage,
 * which decides whether to reveal its tile.
 */
using UnityEngine;

public class MemoryCover : MonoBehaviour , ITouchReceiver
{
    public MemoryToy coveredTile;
    private MemorySage memorySage;
    public EmittedGo emittedGo;

    // Use this for initialization
    void Start()
    {
        // The as-cast yields null if App.app.sage is another Sage type, and touches before Start
        // find memorySage unset.
        memorySage = App.app.sage as MemorySage;
        this.emittedGo = GetComponent(typeof(EmittedGo)) as EmittedGo;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TouchUpdate(Touchable touchable)
    {

    }

    public void OnTouchUp(Touchable touchable)
    {
        memorySage.OnTileTouch(this);
    }

    public void SwipBy(Touchable touchable)
    {
        memorySage.OnTileTouch(this);
    }
}
