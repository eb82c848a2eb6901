/*
 * Holds one integer, time, and nothing else.
 */
using UnityEngine;

public class TimeParts
{
		public int time;
}
