// The memory scene: the shell, and the toy and cover emitters under "workArea".
using UnityEngine;

namespace Scenes
{
    public static class Memory
    {
        public const string Name = "memory";

        public static void Build()
        {
            MemorySage sage = AppShell.Build<MemorySage>();
            GameObject toy = Kit.Prefab("toy");
            toy.AddComponent<SpriteRenderer>();
            toy.AddComponent<MemoryToy>();
            Kit.Emitter("memoryToyEmitter", AppShell.Play, toy, "workArea", Kit.Sprites("toy", 20));

            // Toys and covers both go to workArea, toys from 20 sprites and covers from 3; only
            // the cover is given z -1, a Touchable that takes taps and a 110 by 110 box.
            GameObject cover = Kit.Prefab("cover");
            cover.transform.position = new Vector3(0, 0, -1);
            cover.AddComponent<SpriteRenderer>();
            cover.AddComponent<MemoryCover>();
            cover.AddComponent<Touchable>().isTapable = true;
            Kit.Box2D(cover, 110, 110);
            Kit.Emitter("memoryCoverEmitter", AppShell.Play, cover, "workArea", Kit.Sprites("cover", 3));
        }
    }
}
