/*
 * Turns a clock hand to match a Counter it listens to, with one hand type for hours and one for
 * minutes.
 */
using UnityEngine;

public class ClockHand : MonoBehaviour, ICounterListener
{
		public enum Type
		{
				Minute,
				Hour
		}

		public Type type;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		#region ICounterListener implementation

		public void OnDataChange (Counter counter)
		{
				// Hours turn 30 degrees each, and value/10 turns 360 degrees at 3600; for example,
				// 3 hours gives 90, and 90 - 90 = 0.
				float angle = this.type == Type.Hour ?
						counter.Hours () * 30 : counter.value / 10;
				angle = 90 - angle;

				gameObject.transform.rotation = Quaternion.Euler (0.0f, 0.0f, angle);
		}

		#endregion
}
