/*
 * Runs the letter-collecting game on a maze level. It draws a set of distinct letters from all
 * target words and places one letter actor on a random cell for each, then cycles through the
 * words on a timer. Each pulse makes the next word current and gives every active letter that
 * word's font material. Letter reads pulseNo to decide which word a touched letter flies to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public class AchievementWordsStarter : Starter {

    public AudioClip OnCompleted;
    public TextMeshPro prelevelTextMesh;
    public GameObject letterPrefab;
    public string randomLetters;
    public int pulseNo;
    public float pulseTime;
    public float pulsePeriod = 2f;
    public int randomLettersCount=9;
    public List<AchievementWord> words;
    

    public override   void OnLevelStarted(MazeGrid grid) {
        PrepareData(grid);
        pulseNo = 0;
        // words must hold at least one entry; the first pulse lasts as long as word 0's
        // showingTime.
        pulseTime = words[pulseNo].showingTime;
        // Progress carries across levels and is cleared only when the game starts at level 0.
        if (App.app.sage.currentLevel == 0)
        {
            foreach (AchievementWord word in words) {
                word.uncovered = string.Empty;
            }
        }
        for (int i = 0; i < randomLetters.Length; i++) {
            MazeCell c = GridStarter.GetCell(grid, GridStarter.InitCellWay.random);
            // Actors are named letter0, letter1 and so on, one for each drawn letter.
            GameObject letter = App.app.sage.AddRoundActor("letter"+i,letterPrefab, c.cellPos());
            string letterText = randomLetters[i].ToString();

            letter.GetComponent<TextMeshPro>().text = "<b>"+ letterText + "</b>";
            letter.GetComponent<Letter>().SetLetter(this, letterText);
        }
        WordsToInfolevelTextProString();
    }

    public void WordsToInfolevelTextProString() {
        foreach(AchievementWord word in words)
            word.RefreshGuiText();
    }


    public  void PrepareData(MazeGrid grid) {

        SetRandomLetters();
    }

    /// <summary>
    /// Picks up to randomLettersCount distinct letters from all words joined; each pick removes
    /// every copy of that letter from the pool.
    /// </summary>
    public void SetRandomLetters() {
        randomLetters = string.Empty;
        String word2letters = string.Empty;
        foreach (AchievementWord word in words) {
            word2letters += word.word;
        }

        // Stops early once the pool is empty.
        for (int i = 0; i < randomLettersCount && word2letters.Length > 0; i++) {
            // Example: words "ab" and "bc" give the pool "abbc"; drawing 'b' removes both copies
            // and leaves "ac", so no letter is drawn twice.
            int letterIndex=Randomizer.OneInt(0,word2letters.Length - 1);
            randomLetters += word2letters[letterIndex];
            word2letters = word2letters.Replace(word2letters[letterIndex].ToString(), string.Empty);
            
        }
        if(prelevelTextMesh)
            prelevelTextMesh.text = randomLetters; 

    }

    // Use this for initialization
    void Start () {
        pulseTime = pulsePeriod;	
	}
	
	// Update is called once per frame
	void Update () {
        if (App.app.state != App.State.GameInProgress)
            return;

        // The timer counts down only while the game is in progress, and OnPulse resets it.
        pulseTime -= Time.deltaTime;

	    if (pulseTime<=0)
         OnPulse();


	}

    public void OnPulse() {
        GameObject actors = GameObject.Find("actors");

        // Wraps back to word 0 after the last word.
        pulseNo++;
        if (pulseNo >= words.Count)
          pulseNo = 0;
        pulseTime = words[pulseNo].showingTime;
        foreach (Letter letter in actors.GetComponentsInChildren<Letter>(false)) {
          if (words[pulseNo].infolevelTextMesh!=null)
            letter.textMeshPro.fontSharedMaterial = words[pulseNo].infolevelTextMesh.fontMaterial;
        }
            
    }
}
