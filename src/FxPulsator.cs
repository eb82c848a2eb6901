using UnityEngine;

/*
 * Shrink and expand adding variance on original local scale
 */
public class FxPulsator : MonoBehaviour
{
    private Vector3 startingLocalScale;
    private float alpha;
    public float timeAccelerator = 6f; // 6 stands for radiants/seconds, aka hz, aka fps
    public float scaleParamA = 0.02f;

    // Use this for initialization
    void Start()
    {
        startingLocalScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        alpha += Time.deltaTime * timeAccelerator;
        // Scale swings by plus or minus scaleParamA around the start scale, so 2% at the default.
        gameObject.transform.localScale = startingLocalScale * (1 + Mathf.Cos(alpha) * scaleParamA);
    }
}
