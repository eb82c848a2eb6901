using UnityEngine;

/*
 * Rotate
 */
public class FxRotator : MonoBehaviour
{
    public Vector3 velocity; // 60 stands for radiants/seconds, aka hz, aka fps, degree per seconds
    private Vector3 eulerAngles;
    private float angle;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Accumulated Euler angles grow without bound, at velocity degrees per second on each
        // axis.
        eulerAngles += Time.deltaTime * velocity;

        gameObject.transform.rotation = Quaternion.Euler(eulerAngles);
    }
}
