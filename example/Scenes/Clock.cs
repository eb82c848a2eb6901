// The read-the-clock scene: "timeCounter" with the two hands and the am/pm label, the
// HH:MM boxes "answerBox0".."answerBox3", and the digit pieces and balloons the answer games share.
using System.Globalization;
using UnityEngine;

namespace Scenes
{
    public static class Clock
    {
        public const string Name = "clock";

        public static void Build()
        {
            // The clock sage itself is not kept; the parts below are found in the scene.
            AppShell.Build<ReadClockSage>();
            // One counter drives both hands and the am/pm label.
            Counter time = Kit.Obj("timeCounter", AppShell.Root).AddComponent<Counter>();
            GameObject face = Kit.Obj("clockFace", AppShell.Play, -250, 80);
            Dial dial = Kit.Text("dial", face, 0, -170, "").gameObject.AddComponent<Dial>();
            dial.hour = Hand("hourHand", face, time, ClockHand.Type.Hour);
            dial.minute = Hand("minuteHand", face, time, ClockHand.Type.Minute);
            Kit.Label("amPm", face, 0, -210, time, "am.pm.");
            // The box x positions are 80, 140, 240 and 300. The extra 40 from i = 2 on leaves room
            // for the colon at 190 between hours and minutes.
            for (int i = 0; i < 4; i++)
            {
                AnswerBox box = Kit.Obj("answerBox" + i, AppShell.Play, 80 + 60 * i + (i > 1 ? 40 : 0), 80).AddComponent<AnswerBox>();
                box.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("answerBox");
                Score(box, 100);
            }
            Kit.Text("colon", AppShell.Play, 190, 80, ":");
            Pieces();
        }

        static Transform Hand(string name, GameObject face, Counter time, ClockHand.Type type)
        {
            GameObject hand = Kit.Obj(name, face);
            hand.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            CounterListener l = hand.AddComponent<CounterListener>();
            l.counter = time;
            l.normalColor = Color.white;
            hand.AddComponent<ClockHand>().type = type;
            return hand.transform;
        }

        /// <summary>
        /// Only the bonus varies: 100 for the clock boxes, 30 for the cross puzzles. The penalty is
        /// always 10 points and 5 of time.
        /// </summary>
        internal static void Score(AnswerBox box, float bonus)
        {
            box.bonusPoints = bonus;
            box.penaltyPoints = 10;
            box.penaltyTime = 5;
        }

        /// <summary>The digits 0-9 to drag (copied on touch) under the answers area, and the balloons' emitter.</summary>
        internal static void Pieces()
        {
            // The answers area is built at z -1, nearer the camera than the play screen's z 0. The
            // ten digits run from x -270 to 270, 60 apart.
            GameObject area = Kit.Obj(Answer.ansersAreaGoName, AppShell.Play, 0, -230, -1);
            for (int i = 0; i < 10; i++)
            {
                GameObject piece = Kit.Text(i.ToString(), area, -270 + 60 * i, 0, i.ToString()).gameObject;
                piece.AddComponent<Answer>().value = i.ToString();
                Touchable t = piece.AddComponent<Touchable>();
                // Digits can be dragged but not tapped, and a drag takes a copy, leaving the
                // original in the row.
                t.isTapable = false;
                t.isDragable = t.duplicateOnTouchDown = true;
                Kit.Box2D(piece, 50, 50);
            }
            GameObject balloon = Kit.Prefab("balloon");
            balloon.AddComponent<SpriteRenderer>();
            balloon.AddComponent<Touchable>();
            Kit.Box2D(balloon, 60, 80);
            // Balloons emit into "workArea" with three sprites, balloon1 to balloon3.
            Kit.Emitter("emitterGeneral", AppShell.Play, balloon, "workArea", Kit.Sprites("balloon", 3));
        }
    }

    /// <summary>The hands as the console can show them: where each points on the dial, in hours and in minute marks.</summary>
    public class Dial : MonoBehaviour
    {
        /// <summary>
        /// Clock.Build sets these to the two hand transforms.
        /// </summary>
        public Transform hour, minute;

        void Update()
        {
            // The text is rebuilt on every frame from the hands' current rotations.
            GetComponent<TextMesh>().text = "hour hand at " + At(hour, 1).ToString("0.##", CultureInfo.InvariantCulture) + ", minute hand at " + At(minute, 5).ToString("0");
        }

        /// <summary>
        /// Converts a z rotation into clock positions counted from 12. For z = 0, (450 - 0) % 360 /
        /// 30 gives 3, so the hour hand reads 3 and the minute hand reads 15. For z = 90 the result
        /// is 0.
        /// </summary>
        static float At(Transform hand, float marks) => (450 - hand.rotation.eulerAngles.z) % 360 / 30 * marks;
    }
}
