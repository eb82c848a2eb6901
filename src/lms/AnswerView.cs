/*
 * Displays an lms Answer on a prefab with a background, two texts and two toy sprites, found by
 * child name in CheckShortcuts. SetAnswer splits the content at its first comma into the two
 * texts. AlignComponents then shows and lays out parts according to the test's visual type and
 * applies the state sprite. ShowJustBackground reuses the view to show question text or an empty
 * slot. All state sprites come from the MathForKidsSage skin.
 */
using TMPro;
using UnityEngine;

namespace lms
{
    public class AnswerView : MonoBehaviour
    {
        /// <summary>
        /// Text sizes: medium for questions under 10 characters and for single-text layouts, small
        /// otherwise.
        /// </summary>
        public static float smallCharacterSize = 6;
        public static float mediumCharacterSize = 7;
        public Answer answer;
        public SpriteRenderer background;
        public TextMesh text1;
        public TextMesh text2;
        public SpriteRenderer toy1;
        public SpriteRenderer toy2;
        public Touchable touchable;

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        internal void SetAnswer(Answer answer)
        {
            this.answer = answer;
            CheckShortcuts();
            
            // Only the first comma splits: "3,5" gives "3" and "5", "1,2,3" gives "1" and "2,3",
            // and "7" gives "7" and "".
            int i = answer.content.IndexOf(",");
            string t1 = i < 0 ? answer.content : answer.content.Substring(0, i);                
            string t2 = i < 0 ? string.Empty   : answer.content.Substring(i+1);
            
            text1.text = t1;
			text2.text = t2;
			toy1.sprite = answer.toy1;
			toy2.sprite = answer.toy2;
            
            AlignComponents();
        }

        /// <summary>
        /// Re-run before each use. It searches inactive children too, a repeated child name makes
        /// the last match win, and a field keeps its old value if no child matches.
        /// </summary>
        private void CheckShortcuts()
        {
            touchable = GetComponent<Touchable>();
            foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
            {
                if(sr.name == "background")
                    background = sr;
                else
                if(sr.name == "toy1")
                    toy1 = sr;
                else
                if(sr.name == "toy2")
                    toy2 = sr;
            }
            foreach(TextMesh tm in GetComponentsInChildren<TextMesh>(true))
            {
                if(tm.name == "text1")
                    text1 = tm;
                else
                if(tm.name == "text2")
                    text2 = tm;
            }

        }

        /// <summary>
        /// A 12-character question gets size 6 and a 9-character one gets size 7. "?" hides all
        /// text and shows the empty background, while other text hides the background. The view is
        /// left untouchable in both cases.
        /// </summary>
        internal void ShowJustBackground(Question q, string text)
        {
            float characterSize = q.content.Length < 10 ? mediumCharacterSize : smallCharacterSize;
            CheckShortcuts();
            Go.SetActive(toy1.gameObject, false);
            Go.SetActive(toy2.gameObject, false);
            Go.SetActive(text2.gameObject, false);
            if("?".Equals(text))
            {
                Go.SetActive(text1.gameObject, false);
			    background.enabled = true;
			    background.sprite = Sprite(Answer.State.empty);
            }
            else
            {
                Go.SetLocalXY(text1.gameObject, 0, 0);
                text1.characterSize = characterSize;
                text1.text = text;
                Go.SetActive(text1.gameObject, true);
			    background.enabled = false;
            }
            
            touchable.enabled = false;
        }
        /// <summary>
        /// The visual-type blocks are not exclusive, so a later match overrides settings from an
        /// earlier one. The cut-sprite type shows toy1 as an opaque background and is made
        /// draggable but not tappable.
        /// </summary>
        private void AlignComponents()
        {
            float delta2 = 60; // for two texts
            float delta1 = 60; // for one text
            background.enabled = true;
            if (answer.question.test.IsVisualType(DoublePuzzleTool.visualTypeCutSprite))
            {
                Go.SetActive(toy1.gameObject, false);
                Go.SetActive(toy2.gameObject, false);
                Go.SetActive(text1.gameObject, false);
                Go.SetActive(text2.gameObject, false);
                Go.SetActive(background.gameObject, true);
                GetComponent<Touchable>().isDragable = true;
                GetComponent<Touchable>().isTapable = false;
                background.color = new Color(1, 1, 1, 1);
                background.sprite = answer.toy1;
            }
            if (answer.question.test.IsVisualType(DoublePuzzleTool.questionMark) || answer.question.test.IsVisualType("2"))
            {
                Go.SetActive(toy1.gameObject, false);
                Go.SetActive(toy2.gameObject, false);
                Go.SetActive(text1.gameObject, true);
                text1.characterSize = mediumCharacterSize;
                Go.SetActive(text2.gameObject, false);
                Go.SetLocalXY(text1.gameObject, 0, 0);
            }
            if (answer.question.test.IsVisualType("toy-2"))
            {
                Go.SetActive(toy1.gameObject, true);
                Go.SetActive(toy2.gameObject, true);
                text1.characterSize = 5;
                text2.characterSize = 5;
                Go.SetActive(text1.gameObject, true);
                Go.SetActive(text2.gameObject, true);
                TableLayoutManager.SetPosition(toy1.gameObject, 0, 0, 2, 2, delta2);
                TableLayoutManager.SetPosition(text1.gameObject, 1, 0, 2, 2, delta2);
                TableLayoutManager.SetPosition(toy2.gameObject, 0, 1, 2, 2, delta2);
                TableLayoutManager.SetPosition(text2.gameObject, 1, 1, 2, 2, delta2);
            }
            if (answer.question.test.IsVisualType("toy-1") )
            {
                text1.characterSize = mediumCharacterSize;
                Go.SetActive(toy1.gameObject, true);
                Go.SetActive(toy2.gameObject, false);
                Go.SetActive(text1.gameObject, true);
                Go.SetActive(text2.gameObject, false);
                TableLayoutManager.SetPosition(toy1.gameObject, 0, 0, 2, 1, delta1);
                TableLayoutManager.SetPosition(text1.gameObject, 1, 0, 2, 1, delta1);
            }
            // SetState runs last; for the cut-sprite type it returns early, so the toy1 background
            // set above is kept.
            SetState(answer.state);
        }


        /// <summary>
        /// Touch stays enabled only while untouched, so marking an answer correct or incorrect
        /// locks it.
        /// </summary>
        internal void SetState(Answer.State state)
        {
            if (answer.question.test.IsVisualType(DoublePuzzleTool.visualTypeCutSprite))
            {
                return;
            }
            CheckShortcuts();
            answer.state = state;
            background.sprite = Sprite(state);
            touchable.enabled = state == Answer.State.untouched;
        }

        /// <summary>
        /// Empty and untouched share one sprite, and any state that is neither of those nor correct
        /// gets the incorrect sprite. The cast throws InvalidCastException if App.app.sage is not a
        /// MathForKidsSage.
        /// </summary>
        public Sprite Sprite(Answer.State answerState)
        {
            if (answerState == Answer.State.empty )
            {
                return ((MathForKidsSage)App.app.sage).skin.answerUntouched;
            }
            if(answerState == Answer.State.untouched )
            {
                return ((MathForKidsSage)App.app.sage).skin.answerUntouched;
            }
            if(answerState == Answer.State.correct )
            {
                return ((MathForKidsSage)App.app.sage).skin.answerCorrect;
            }
            return ((MathForKidsSage)App.app.sage).skin.answerIncorrect;
            
        }
    }
}
