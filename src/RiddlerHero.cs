/*
 * Moves the player's hero one tile per swipe on RiddlerSage's tile grid: a box ahead gets pushed,
 * water ahead ends the game, and a blocked way plays the wrong-answer sound.
 */
using UnityEngine;
using System;

public class RiddlerHero : Unit, ITouchReceiver
{
    #region ITouchReceiver implementation

    public void TouchUpdate (Touchable touchable)
	{
	}

	public void OnTouchUp(Touchable touchable)
	{
		Debug.Log("try tap hero");
	}

    public Unit unit;
    public RiddlerSage sage;

    /// <summary>
    /// nextClip defaults to the click sound, and MoveBox may replace it with the box-into-water
    /// sound before it plays. Water in the target cell ends the game without moving the hero.
    /// </summary>
    public void SwipBy(Touchable touchable) 
    {
        Vector3 by = touchable.swip.SwipDirNormalizedFromBegin();
        if (!sage.tileLevel.HeroCanMoveBy(unit.cell, by))
        {
            App.app.audio.PlayOneShot(App.app.lms.sounds.incorrectAnswer);
            return;
        }

        nextClip = App.app.lms.sounds.click;
        TileCell newCell = unit.cell.GetNearBy(sage, by);
        if (newCell.HasMain(Unit.Type.Box))
        {
            MoveBox(newCell, by);
        }

        if (newCell.HasMain(Unit.Type.Water))
        {
            sage.GameOver();
            return;
        }

        TileLevel.MoveUnitTo(unit, newCell);
        App.app.audio.PlayOneShot(nextClip);
    }
    public AudioClip nextClip;
	/// <summary>
	/// A box pushed into water removes both the water and the box, leaving the destination cell
	/// empty for the hero. Otherwise the box moves on, and the hero's later move then takes over
	/// destinationCell's mainUnit.
	/// </summary>
	void MoveBox (TileCell destinationCell, Vector3 by)
    {
        TileCell newCell = destinationCell.GetNearBy(sage, by);
        if (newCell.HasMain(Unit.Type.Water))
        {
            nextClip = sage.skin.sounds.boxToWater;
            newCell.Kill();
            destinationCell.Kill();
            return;
        }
		
        TileLevel.MoveUnitTo(destinationCell.mainUnit, newCell);
	}

    #endregion

    void Start()
    {
        // With the camera parented to the hero and centred on it in x and y, with its own z kept,
        // the camera follows every move the hero makes.
        Camera.main.transform.parent = this.transform;
        Camera.main.transform.localPosition = new Vector3(0,0,Camera.main.transform.localPosition.z);
    }

    void Awake ()
    {
        sage = GameObject.Find("appSage").GetComponent(typeof(RiddlerSage)) as RiddlerSage;
    }

    void Update()
	{
	}

    /// <summary>
    /// Sets up the references without play mode: the hero is its own unit, and the sage comes from
    /// "appSage".
    /// </summary>
    public override void Validate()
    {
        base.Validate();
        unit = this;
        sage = GameObject.Find("appSage").GetComponent(typeof(RiddlerSage)) as RiddlerSage;
    }
}
