using UnityEngine;

public class CameraHeroDriver : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Parents the main camera to the hero and centers it so the view follows the hero.
    /// </summary>
    void Awake()
    {
        Camera.main.transform.parent = transform;
        Go.SetLocalXY(Camera.main.gameObject, 0, 0);
    }
}
