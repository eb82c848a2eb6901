/*
 * Makes a letter actor that flies off when the hero touches it. If the starter's current word
 * contains the letter, it flies to that letter's place in the word; otherwise it flies toward a
 * far fixed point. On landing it marks the letter uncovered, redraws the word and destroys itself.
 * Once the word counts as complete, it plays a sound, clears the word and passes it to the sage.
 */
using System;
using UnityEngine;
using TMPro;

public class Letter : MonoBehaviour {

    private AchievementWordsStarter starter;
    public string letter;
    public TextMeshPro textMeshPro;

    public void SetLetter(AchievementWordsStarter starter, string l) {
        this.starter = starter;
        this.letter = l;
    }
    public void OnTriggerEnter2D(Collider2D other) {
        if (App.app.state != App.State.GameInProgress)
            return;

        Maze2Hero hero = other.GetComponent<Maze2Hero>();
        if (hero == null)
            return;

        StartFxToGui();
    }

    private void StartFxToGui() {
        AchievementWord word = starter.words[starter.pulseNo];
        // IndexOf finds the first occurrence, so a repeated letter always targets its first slot.
        int index= word.word.IndexOf(letter);
        Tweeny tween = GetComponent<Tweeny>();
        Vector3 destination=Vector3.zero;
        if (index >=0) {
            //local cords
            destination = (word.infolevelTextMesh.characterInfo[index].topRight + word.infolevelTextMesh.characterInfo[index].bottomLeft) / 2;
            //glob cords
            destination += word.infolevelTextMesh.transform.position;


            tween.endFunction = OnLetterLanded;
            tween.SetGlobalPosition(destination);
        }
      else {
        // No end function is set here, so this letter is never added to any word.
        destination = new Vector3(2000, 1000, 0);
        tween.endFunction = null;
        tween.SetGlobalPosition(destination);
      }

     
        tween.enabled = true;
    }

    public void OnLetterLanded(Tweeny t) {
        AchievementWord word =starter.words[starter.pulseNo];
        // Duplicates are skipped, so uncovered holds each letter once.
        if (!word.uncovered.Contains(this.letter))
            word.uncovered += letter;

        word.RefreshGuiText();

        Go.DestroyGameObject(gameObject);
    
        if (word.word.Length==word.uncovered.Length) {//completed
            App.PlayOneShot(starter.OnCompleted);

            Debug.Log("completed word " + word.word);
      word.uncovered = string.Empty;
      word.RefreshGuiText();
      (App.app.sage as Maze2Sage).OnExtra(word);
    }
  }

    // Use this for initialization
    void Start () {
        textMeshPro = GetComponent<TextMeshPro>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
