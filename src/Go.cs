using UnityEngine;

/// <summary>
/// GameObject helpers; parents are found by name with GameObject.Find. Also hosts the
/// GameObject and Vector3 extension methods.
/// </summary>
public static class Go
{
	public enum HorizontalVertical { Horizontal, Vertical }

	/// <summary>
	/// The Emitter on the object of that name; null where the scene has none.
	/// </summary>
	public static Emitter Find(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<Emitter>();
	}

	public static void Destroy(Object o)
	{
		Object.Destroy(o);
	}

	public static void DestroyGameObject(GameObject go)
	{
		Object.Destroy(go);
	}

	/// <summary>
	/// A copy of prefab under the named parent, at the prefab's own local position and scale.
	/// </summary>
	public static GameObject InstantiateFromPrefab(GameObject prefab, string parentName)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		SetParentGameObject(go, parentName);
		go.transform.localPosition = prefab.transform.localPosition;
		go.transform.localScale = prefab.transform.localScale;
		return go;
	}

	public static void AddToScene(GameObject prefab, Vector3 localPos, string parentName)
	{
		InstantiateFromPrefab(prefab, parentName).transform.localPosition = localPos;
	}

	public static void SetParentGameObject(GameObject go, string parentName)
	{
		go.transform.parent = GameObject.Find(parentName).transform;
	}

	public static void SetParent(Component c, string parentName)
	{
		SetParentGameObject(c.gameObject, parentName);
	}

	public static void SetParentAtZero(GameObject go, string parentName)
	{
		SetParentGameObject(go, parentName);
		go.transform.localPosition = Vector3.zero;
	}

	public static void SetActive(GameObject go, bool active)
	{
		go.SetActive(active);
	}

	public static void SetCollidorEnable(this GameObject go, bool enable)
	{
		Collider2D c2 = go.GetComponent<Collider2D>();
		if (c2 != null) c2.enabled = enable;
		Collider c = go.GetComponent<Collider>();
		if (c != null) c.enabled = enable;
	}

	public static void MarkAsSageGo(this GameObject go, SageGo.LiveLevel liveLevel)
	{
		SageGo.MarkAsSageGo(go, liveLevel);
	}

	public static bool IsVertical(this Vector3 dir)
	{
		return VectorUtil.IsVertical(dir);
	}

	public static bool IsHorizontal(this Vector3 dir)
	{
		return VectorUtil.IsHorizontal(dir);
	}

	/// <summary>
	/// Colours the object's own sprite and text.
	/// </summary>
	public static void SetColor(GameObject go, Color color)
	{
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		if (s != null) s.color = color;
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null) t.color = color;
	}

	public static void SetAlpha(GameObject go, float alpha)
	{
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		Color c = s.color;
		c.a = alpha;
		s.color = c;
	}

	public static void SetFont(GameObject go, Font font, FontStyle style, float characterSize)
	{
		TextMesh t = go.GetComponent<TextMesh>();
		t.font = font;
		t.fontStyle = style;
		t.characterSize = characterSize;
		go.renderer.material = font.material;
	}

	/// <summary>
	/// Left and right mirror the object; with naturalRotation it turns about z to face any of the
	/// four directions instead. Other directions change nothing.
	/// </summary>
	public static void SetHeroRotation(GameObject go, Vector3 dir, bool naturalRotation)
	{
		float turn = dir == Vector3.left ? 180 : 0;
		if (dir.IsHorizontal())
		{
			go.transform.rotation = naturalRotation ? Quaternion.Euler(0, 0, turn) : Quaternion.Euler(0, turn, 0);
		}
		else if (naturalRotation && dir.IsVertical())
		{
			go.transform.rotation = Quaternion.Euler(0, 0, dir == Vector3.up ? 90 : 270);
		}
	}

	/// <summary>
	/// Distance from point to the segment from lineStart to lineEnd.
	/// </summary>
	public static float DistancePointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
	{
		Vector3 line = lineEnd - lineStart;
		Vector3 rel = point - lineStart;
		float lengthSq = line.x * line.x + line.y * line.y + line.z * line.z;
		float t = lengthSq == 0 ? 0 : (rel.x * line.x + rel.y * line.y + rel.z * line.z) / lengthSq;
		t = t < 0 ? 0 : t > 1 ? 1 : t;
		return (lineStart + line * t - point).magnitude;
	}

	public static void SetLocalXY(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
	}

	public static void SetLocalXY(GameObject go, Vector3 localPos)
	{
		SetLocalXY(go, localPos.x, localPos.y);
	}

	public static void SetLocalZ(GameObject go, float z)
	{
		Vector3 p = go.transform.localPosition;
		go.transform.localPosition = new Vector3(p.x, p.y, z);
	}

	public static void SetXY(GameObject go, Vector3 pos)
	{
		go.transform.position = new Vector3(pos.x, pos.y, go.transform.position.z);
	}

	public static void SetZ(GameObject go, float z)
	{
		Vector3 p = go.transform.position;
		go.transform.position = new Vector3(p.x, p.y, z);
	}
}
