/*
 * Object pool and spawner. Inactive EmittedGo instances wait in pool and active ones in lives, and
 * GetOne moves one across, creating it from the prefab when the pool is empty. While the app is in
 * GameInProgress and the emitter is playing, Update spawns at random positions once startDelay has
 * run out. Spawning respects maxParticles, the remaining budget and a minimum interval from rate.
 * BackToPool reverses GetOne: it counts the return, stops after stopAfterCollected returns, and
 * notifies the app once a round is fully back. ClearAndStop resets the budget and round counts,
 * and Play starts emission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Emitter : MonoBehaviour
{

    public bool handRecreate;

    public GameObject prefab;
    public string parentName;
    public float duration;
    public float lifeTimeMin;
    public float lifeTimeMax;
    public float startDelay;
    /// <summary>
    /// Counts down in Update and is reset to startDelay by ClearAndStop.
    /// </summary>
    public float timeToEmit;

    public int maxParticles;

    /// <summary>
    /// A value of zero or less gives an effectively unlimited budget of 9999999 after ClearAndStop.
    /// </summary>
    public int capacityParticles;
    public int remainParticles;

    /// <summary>
    /// Full width and height of the spawn area. RandomInArea uses half of each minus a 40-unit
    /// margin.
    /// </summary>
    public Vector3 maxRandomPosition = new Vector3(600, 800);

    public List<SpriteSet> spritesPrefabs;
    public RandomList<Sprite> sprites;

    /// <summary>
    /// Emissions per second. Zero removes the minimum interval.
    /// </summary>
    public float rate= 0;

    public List<EmittedGo> lives = new List<EmittedGo>();
    public List<EmittedGo> pool = new List<EmittedGo>();

    public EmitterCounts counts;

    /**
     * 0 means infinite emited go
     */
    public int stopAfterCollected;
    /// <summary>
    /// Starts stopped, so Play or ClearAndPlay must run before Update emits anything.
    /// </summary>
    public bool stopped = true;

    private float lastEmitDeltaTime;

    public bool watchHero;

    private int nameCounter;

    public string eventOnBackAll;

    /*
     * Reload sprites with new configurations
     */
    public static void ReloadAllEmittersSprites()
    {
        foreach (Emitter emitter in App.app.rootGo.GetComponentsInChildren<Emitter>())
        {
            emitter.ReloadSprites();
        }
    }

    public void ReloadSprites()
    {
        sprites = new RandomList<Sprite>();
        foreach (SpriteSet spriteSet in spritesPrefabs)
        {
            // Sets marked as paid are skipped unless the app reports the full version.
            if (spriteSet.paidVersion && !App.IsFullVersion()) continue;

            foreach (Sprite sprite in spriteSet.sprites)
            {
                sprites.Add(sprite);
            }
        }
        sprites.Shuffle();
    }

    /*
     * Ensure sprites are loaded
     */
    public void ensureReloadSprites()
    {
        if (sprites != null) return;
        ReloadSprites();
    }

    public Vector3 RandomInArea(float maxX, float maxY)
    {
        // A maxX of 600 gives x within ±260, keeping 40 units from each edge.
        float w = maxX / 2 - 40;
        float h = maxY / 2 - 40;
        Vector3 r = new Vector3(UnityEngine.Random.Range(-w, w), UnityEngine.Random.Range(-h, h), prefab.transform.position.z);

        if (watchHero)
        {
            int retry = 0;
            // Rerolls until the hero's safety check passes, giving up after about 10000 tries and
            // returning the last point drawn.
            while (!((HungryBallSage)App.app.sage).hero.IsSafeForHero(r))
            {
                retry++;
                r = new Vector3(UnityEngine.Random.Range(-w, w), UnityEngine.Random.Range(-h, h), prefab.transform.position.z);
                if (retry > 10000) break;
            }
        }

        return r;
    }

    public void Update()
    {
        if (App.app.state != App.State.GameInProgress) return;
        if (stopped || remainParticles <= 0) return;
        if (lives.Count >= maxParticles) return;

        timeToEmit -= Time.deltaTime;
        lastEmitDeltaTime += Time.deltaTime;

        if (timeToEmit <= 0)
        {
            // A rate of 2 needs 0.5 s since the last emission. Once startDelay is spent,
            // timeToEmit stays at or below zero, so only this interval gates emission.
            float minIntervalSeconds = rate == 0 ? 0 : 1f / rate;
            if (minIntervalSeconds <= this.lastEmitDeltaTime)
            {
                EmitOne(RandomInArea(maxRandomPosition.x, maxRandomPosition.y), Color.white);
            }
        }
    }

    public void EmitOne(Vector3 pos, Color particleColor)
    {
        EmittedGo ego = GetOne();
        ego.gameObject.transform.localPosition = pos;

        if (ego.bonus != null)
        {
            // Bonus objects take their own z instead of the one passed in pos.
            Go.SetZ(ego.gameObject, ego.bonus.shouldHaveZ);
        }

        float lifeTime = GetLifeTime();
        if (lifeTime > 0)
        {
            // A positive lifetime hands the object to Tweeny.AttachDestroyTween with that time.
            // Zero or less skips that, and the object lives until returned.
            Tweeny.AttachDestroyTween(ego.gameObject, lifeTime);
        }

        lastEmitDeltaTime = 0;
        remainParticles--;
    }

    public float GetLifeTime()
    {
        // Equal bounds return the fixed value without drawing a random number.
        if (lifeTimeMin == lifeTimeMax) return lifeTimeMax;

        return UnityEngine.Random.Range(lifeTimeMin, lifeTimeMax);
    }

    public void ClearAndStop()
    {
        counts.ClearRound();
        remainParticles = capacityParticles > 0 ? capacityParticles : 9999999;
        timeToEmit = startDelay;
        stopped = true;
    }

    public void DestroyParticles2()
    {
        FullClear(lives);
        FullClear(pool);       
    }

    private static void FullClear(List<EmittedGo> par)
    {
        foreach (EmittedGo ego in par)
        {
            if (ego != null)
            {
                Go.DestroyGameObject(ego.gameObject);
            }
        }
        par.Clear();
    }

    internal void Play()
    {
        stopped = false;
    }

    internal void ClearAndPlay()
    {
        ClearAndStop();
        Play();
    }

    public EmittedGo GetOne()
    {
        CheckEmpty();
        if (pool.Count <= 0)
        {
            AddOneToPool();
        }
        // Moves the first pooled object into lives before activating it.
        EmittedGo o = pool[0];
        pool.Remove(o);
        lives.Add(o);
        // A destroyed object compares equal to null under Unity's equality. It is removed from
        // lives, GetOne recurses for another, and the lost one is counted as returned.
        while (o == null)
        {
            lives.Remove(o);
            o = GetOne();
            counts.IncBacked();
        }
            
        o.gameObject.SetActive(true);

        Go.SetCollidorEnable(this.gameObject, true);

        Go.SetParentAtZero(o.gameObject, parentName);
        Go.SetZ(o.gameObject, prefab.transform.position.z);
        // Restores the cached scale so effects such as AddRandomBoomFx's enlargement don't carry
        // over between uses.
        o.transform.localScale = o.originalLocalScale;
        counts.IncEmitted();
        return o;
    }

    private void CheckEmpty()
    {
    }

    public void PreparePool(int howMuch)
    {
        // Only tops up: with 3 pooled and howMuch 5, two are created, and a pool that is already
        // big enough is left alone.
        int remaining = howMuch - pool.Count;
        for (int i = 0; i < remaining; i++)
        {
            AddOneToPool();
        }
    }

    private void AddOneToPool()
    {
        GameObject o = Go.InstantiateFromPrefab(prefab, parentName);
        // nameCounter gives every instance a distinct name suffix.
        o.name = prefab.name + (nameCounter++).ToString();

        EmittedGo p = o.GetComponent<EmittedGo>();
        // Only a freshly added EmittedGo gets SetEmitter. One already on the prefab keeps its own
        // emitter field and Bonus reference.
        if (p == null)
        {
            p = o.AddComponent<EmittedGo>();
            p.SetEmitter(this);
        }
        p.originalLocalScale = prefab.transform.localScale;

        SageGo.MarkAsSageGo(p.gameObject, SageGo.LiveLevel.SageEmitter, this);
        Go.SetParentAtZero(p.gameObject, parentName);
        // New objects wait inactive until GetOne activates them.
        p.gameObject.SetActive(false);

        pool.Add(p);
    }

    public void AllBackToPool()
    {
        // Relies on BackToPool removing each object from lives, which shortens the list.
        while (lives.Count > 0)
        {
            BackToPool(lives[0]);
        }
        counts.ClearRound();
    }

    internal void BackTo(GameObject go)
    {
        BackToPool(go.GetComponent<EmittedGo>());
    }

    internal void BackToPool(EmittedGo ego)
    {
        ego.gameObject.SetActive(false);
        if (ego.gameObject != null)
        {
            Go.SetParentAtZero(ego.gameObject, this.gameObject.name);
        }
        ego.transform.localScale = ego.originalLocalScale;
        // Removes any Tweeny so a pending move or timed tween no longer acts on the pooled object.
        Tweeny tween = ego.gameObject.GetComponent<Tweeny>();
        if (tween != null)
        {
            Destroy(tween);
        }

        // An object already in the pool stops here, so a repeated return isn't counted twice.
        if (pool.IndexOf(ego) >= 0) return;

        counts.IncBacked();
        // With stopAfterCollected at 10, the tenth return of the round stops emission. Objects
        // still alive stay where they are.
        if (stopAfterCollected > 0 && counts.roundBacked >= stopAfterCollected)
        {
            Stop(); 
        }
        lives.Remove(ego);
        pool.Add(ego);

        // Fires only when every object emitted this round has come back and eventOnBackAll is not
        // empty.
        if (counts.AllRoundHasBeenBacked() && !String.Empty.Equals(eventOnBackAll))
        {
            App.app.OnEmitterMessage(this);
        }
    }

    internal void Stop()
    {
        stopped = true;        
    }

    internal static Emitter NewSageEmitter(GameObject prefab, int pooledCount)
    {
        // Created under the parent named "emitters" and pre-filled with pooledCount inactive
        // objects.
        GameObject go = Go.InstantiateFromPrefab(prefab, "emitters");
        Emitter emitter = go.GetComponent<Emitter>();
        SageGo.MarkAsSageGo(go, SageGo.LiveLevel.Sage);
        emitter.PreparePool(pooledCount);

        return emitter;
    }

    internal Sprite RandomSprite()
    {
        return sprites.Random();
    }

    internal EmittedGo GetOneWithRandomSprite()
    {
        ensureReloadSprites();
        EmittedGo ego = GetOne();
        // The pooled prefab is expected to have a SpriteRenderer. The sprite list is loaded first
        // if needed.
        ego.GetComponent<SpriteRenderer>().sprite = sprites.Random();
        return ego;
    }
}
