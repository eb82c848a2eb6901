// What a scene file would hold, built in code: named objects, components wired as an inspector would,
// and blank placeholder art (named sprites, clips and materials with no content).
using System.Collections.Generic;
using UnityEngine;

public static class Kit
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Prefab(string name) => Host.Prefab(new GameObject(name));

    public static Sprite Sprite(string name) => new Sprite(name, 100, 100);

    public static AudioClip Clip(string name) => new AudioClip(name);

    public static Material Material(string name) => new Material(name);

    public static List<Sprite> Sprites(string prefix, int count)
    {
        var list = new List<Sprite>();
        for (int i = 1; i <= count; i++) list.Add(Sprite(prefix + i));
        return list;
    }

    public static TextMesh Text(string name, GameObject parent, float x, float y, string text)
    {
        TextMesh tm = Obj(name, parent, x, y).AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    public static Collider2D Box2D(GameObject go, float w, float h, bool trigger = false)
    {
        Collider2D c = go.AddComponent<Collider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>A tappable button: a label, a box to hit and the tap event App or the sage reads.</summary>
    public static Touchable Button(string name, GameObject parent, float x, float y, string tapEvent, AudioClip click = null)
    {
        Touchable t = Text(name, parent, x, y, name).gameObject.AddComponent<Touchable>();
        Box2D(t.gameObject, 120, 60);
        t.isTapable = true;
        t.tapEvent = tapEvent;
        t.tapAudioClip = click;
        return t;
    }

    /// <summary>A TextMesh that shows a counter through a CounterListener.</summary>
    public static CounterListener Label(string name, GameObject parent, float x, float y, Counter counter, string mask)
    {
        CounterListener l = Text(name, parent, x, y, "").gameObject.AddComponent<CounterListener>();
        l.counter = counter;
        l.textMeshMask = mask;
        l.normalColor = Color.white;
        return l;
    }

    public static Emitter Emitter(string name, GameObject parent, GameObject prefab, string parentName, params List<Sprite>[] spriteSets)
    {
        Emitter e = Obj(name, parent).AddComponent<Emitter>();
        e.prefab = prefab;
        e.parentName = parentName;
        e.counts = new EmitterCounts();
        e.eventOnBackAll = "";
        e.spritesPrefabs = new List<SpriteSet>();
        foreach (List<Sprite> set in spriteSets) e.spritesPrefabs.Add(new SpriteSet { sprites = set });
        return e;
    }
}
