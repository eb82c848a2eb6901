using UnityEngine;

public class Maze3StandardEntrance : Entrance
{
    /// <summary>
    /// Green sphere marks each entrance in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 5);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
