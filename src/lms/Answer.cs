/*
 * Holds one answer option of a Question as plain data. Correctness comes from the points string,
 * where only "0" is incorrect. CopyForView makes an untouched copy carrying chosen toy sprites,
 * and toysCount reads two counts from the content.
 */
using UnityEngine;

namespace lms
{
    public class Answer
    {
        public enum State { untouched, correct, incorrect, empty };
        public Question question;
        public string id;
        public string ord;
        public string content;
        public string points;
        public State state;

        public Sprite toy1;
        public Sprite toy2;

        /// <summary>
        /// Anything other than the exact string "0", including null or "0.0", is correct.
        /// </summary>
        public bool IsCorrect()
        {
            return !IsIncorrect();
        }

        public bool IsIncorrect()
        {
            return "0".Equals(points);
        }

        public override string ToString()
        {
            return "[answer] points: "+points+" content: "+content;
        }

        /// <summary>
        /// The copy shares the same Question reference and always starts untouched, whatever this
        /// answer's state is.
        /// </summary>
        internal Answer CopyForView(Sprite toy1, Sprite toy2)
        {
            Answer a = new Answer();
            a.question = this.question;
            a.id = id;
            a.ord = ord;
            a.content = content;
            a.points = points;
            a.state = State.untouched;
            a.toy1 = toy1;
            a.toy2 = toy2;
            return a;
        }

        /// <summary>
        /// "3,5" gives (3,5); content without a comma gives (2,2); non-numeric parts make int.Parse
        /// throw.
        /// </summary>
        internal Vector2 toysCount()
        {
            Vector2 count = new Vector2(0, 0);
            int i = content.IndexOf(",");
            if(i >= 0)
            {
                count.x = int.Parse(content.Substring(0, i));
                count.y = int.Parse(content.Substring(i + 1));
            }
            else
            {
                count.x = 2;
                count.y = 2;
            }
            return count;
        }
    }
}
