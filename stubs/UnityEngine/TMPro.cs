// Stand-in for TextMesh Pro: text components and per-character layout.
using UnityEngine;

namespace TMPro
{
	public struct TMP_CharacterInfo
	{
		public Vector3 bottomLeft, topRight;
	}

	public class TMP_Text : MonoBehaviour
	{
		public string text = "";
		public Material fontSharedMaterial;
		public Material fontMaterial { get { return fontSharedMaterial; } }
	}

	public class TextMeshPro : TMP_Text
	{
		// Local coordinates: characters half a unit wide, one unit high, left to right from the origin.
		public TMP_CharacterInfo[] characterInfo
		{
			get
			{
				string s = text ?? "";
				var info = new TMP_CharacterInfo[s.Length];
				for (int i = 0; i < s.Length; i++)
					info[i] = new TMP_CharacterInfo { bottomLeft = new Vector3(i * 0.5f, 0, 0), topRight = new Vector3((i + 1) * 0.5f, 1, 0) };
				return info;
			}
		}
	}
}
