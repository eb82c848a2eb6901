/*
 * Links a pooled object to its Emitter, caching its Bonus component and starting scale.
 * BackToEmitter returns it to that emitter's pool.
 */
using UnityEngine;

public class EmittedGo : MonoBehaviour
{
    public Emitter emitter;
    public Bonus bonus;
    public bool handRecreate;
    public Vector3 originalLocalScale;

    public void SetEmitter(Emitter emitter)
    {
        this.emitter = emitter;
        bonus = gameObject.GetComponent(typeof(Bonus)) as Bonus;
        originalLocalScale = transform.localScale;
    }

    internal void BackToEmitter()
    {
        emitter.BackTo(gameObject);
    }
}
