/*
 * Holds one word to be collected letter by letter, plus the letters found so far, and writes it to
 * a TextMeshPro as rich text: found letters bold, the rest wrapped in black color tags.
 */
using System;
using UnityEngine;
using TMPro;


[Serializable]
public class AchievementWord {
    public String color; //red,green,yellow,purple,pink,orange  etc.
    public String word; //word to extract
    public string uncovered;
  public float showingTime=2f;
  public TextMeshPro infolevelTextMesh;

    public void RefreshGuiText() {
        infolevelTextMesh.text = GetFormatted();
    }

    public string GetFormatted() {
        string s = string.Empty;
        for (int i = 0; i < word.Length; i++) {
            String c = word[i].ToString();
            if (isUncovered(i)) {

                s += "<b>" + c + "</b>";
                 }
            else { 
            s += "<color=" + "black";
            s += ">";
            s += c;
            s += "</color>";
                
            }
        }
        return s;
    }
  /// <summary>
  /// Matches by letter, not by position: once 'a' is uncovered, every 'a' in the word shows bold.
  /// </summary>
  public bool isUncovered(int index) {
    return uncovered.Contains(word[index].ToString());
  }
}
