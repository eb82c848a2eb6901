using System;
using UnityEngine;

/// <summary>
/// How many balloons a prize sends up, and the firework bursts of sprites.
/// </summary>
[Serializable]
public class BalloonsParams
{
	public int minBalloons = 5;
	public int maxBalloons = 10;

	public int GetBalloonsCount()
	{
		return UnityEngine.Random.Range(minBalloons, maxBalloons + 1);
	}

	/// <summary>
	/// count copies of sprite burst out from go in random directions and vanish.
	/// </summary>
	public void Fireworks2(GameObject go, Sprite sprite, int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject spark = new GameObject("firework");
			spark.AddComponent<SpriteRenderer>().sprite = sprite;
			spark.transform.position = go.transform.position + new Vector3(0, 0, -1);
			float angle = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
			Vector3 dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
			Vector3 destination = spark.transform.position + dir * UnityEngine.Random.Range(100f, 300f);
			Fxy.MoveGlobal(spark, destination, 1).endFunction = t => Go.DestroyGameObject(t.gameObject);
		}
	}

	/// <summary>
	/// A burst of go's own sprite.
	/// </summary>
	public void FireworkFromSprite(GameObject go, int count)
	{
		Fireworks2(go, go.GetComponent<SpriteRenderer>().sprite, count);
	}
}
