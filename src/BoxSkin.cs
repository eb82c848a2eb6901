/*
 * Serializable look for a Box. ApplySkin reparents the box under parentName, swaps the background
 * material when a background object exists, and restyles every TextMesh below it, inactive ones
 * included.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BoxSkin
{
	public string parentName;
	public Font font;
	public Material backgroundMaterial;
	public float characterSize = 9;

	internal void ApplySkin(Box box)
	{
		Go.SetParentGameObject(box.gameObject, parentName);

		if (box.backgroundGo != null)
		{
			box.backgroundGo.renderer.material = backgroundMaterial;
		}
		Component[] textMeshs = box.gameObject.GetComponentsInChildren(typeof(TextMesh), true);
		foreach(Component c in textMeshs)
		{
			Go.SetFont(c.gameObject, font, App.app.sage.sagePrefabs.answerFontStyle, characterSize);
		}
	}
}
