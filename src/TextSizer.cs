/*
 * Measures how wide a string renders by adding up per-character widths. Each new character is
 * measured once by briefly setting the TextMesh text to it, then cached. The mesh's previous text
 * is put back afterwards.
 */
using UnityEngine;
using System.Collections;

public class TextSizer
{
	private Hashtable dict;
	private TextMesh textMesh;
	private Renderer renderer;
	
	public TextSizer(TextMesh tm)
	{
		textMesh = tm;
		renderer = tm.renderer;
		dict = new Hashtable();
		getSpace();
	}
	
		
	private void getSpace()
	{
		string oldString = textMesh.text;

		textMesh.text = "a";
		float letter = renderer.bounds.size.x;

		textMesh.text = "a a";
		// The space width comes from the gap in "a a": if "a" measures 10 and "a a" measures 26,
		// the space is 6.
		float space = renderer.bounds.size.x - 2 * letter;
		
		dict.Add(' ', space);
		dict.Add('a', letter);
		textMesh.text = oldString;
	}
	
	public float GetTextWidth(string s)
	{
		char[] cSet = s.ToCharArray();
		float w = 0;
		char c;
		string oldString = textMesh.text;
		
		for (int i=0; i<cSet.Length; i++)
		{
			c = cSet[i];
			
			if (dict.ContainsKey(c))
			{
				w += (float)dict[c];
			}
			else 
			{
				// An uncached character is measured alone and stored, so later calls reuse it.
				textMesh.text = string.Empty + c;
				float d = renderer.bounds.size.x;
				dict.Add(c, d);
				w += d;
			}
		}
		
		textMesh.text = oldString;
		
		return(w);
	}
	
	public float width { get { return GetTextWidth(textMesh.text); } }
	public float height { get { return renderer.bounds.size.y; } }
}
