/*
 * Replaces the scene's standard entrance markers with prefabs from the skin when the game object
 * wakes, then sets the game state to in progress.
 */
using UnityEngine;

public class Maze3 : Game
{
    public Maze3Skin skin;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
        Maze3StandardEntrance[] enterpoints = GameObject.FindObjectsOfType(typeof(Maze3StandardEntrance)) as Maze3StandardEntrance[];

        for (int i = 0; i < enterpoints.Length; i++)
        {
            // The first marker found becomes an ambush and the second a white enemy; markers at
            // indices 2 to 4 stay as they are.
            if (i == 0)
            {
                ReplaceGo(enterpoints[i].gameObject, skin.ambush);
            }
            if (i == 1)
            {
                ReplaceGo(enterpoints[i].gameObject, skin.enemyWhite);
            }
            if (i >= 5)
            {
                ReplaceGo(enterpoints[i].gameObject, skin.dot);
            }
        }

        state = State.GameInProgress;
    }

    /// <summary>
    /// The new object is placed at the source's local position under the "dots" parent before the
    /// marker is destroyed.
    /// </summary>
    public static void ReplaceGo(GameObject source, GameObject dest)
    {
        Go.AddToScene(dest, source.transform.localPosition, "dots");
        Go.DestroyGameObject(source);
    }
}
