// The hungry ball scene: the shell, the ball and wall prefabs, and the six emitters whose
// bonuses drop into the arena box "b0".
using UnityEngine;

namespace Scenes
{
    public static class HungryBall
    {
        public const string Name = "hungryball";

        public static void Build()
        {
            HungryBallSage sage = AppShell.Build<HungryBallSage>();
            // The hero has a collider of size 30, a swipe limit of 15, a Rigidbody and three
            // sounds.
            GameObject hero = Thing("hero", 30);
            HungryBallHero h = hero.AddComponent<HungryBallHero>();
            h.OnStickIn = Kit.Clip("stickIn");
            h.OnStickOut = Kit.Clip("stickOut");
            h.OnSwip = Kit.Clip("swip");
            hero.AddComponent<Touchable>().maxSwipMagnitude = 15;
            hero.AddComponent<Rigidbody>();
            sage.jumpingHero = hero;
            // The wall prefab uses a collider of size 1.
            sage.arenaWallPrefab = Thing("wall", 1);
            sage.arenaWallPrefab.AddComponent<Wall>();

            // The Drop arguments are points, energy, count to collect and the emitter's max. Food
            // gives 10 points, with up to 3 at a rate of 1. A bomb costs 20 energy. Extra time
            // starts after a delay of 8, and the end point and sack have a capacity of one each.
            Drop("emitterFood", "food", 10, 0, 1, 3).rate = 1;
            Drop("emitterBomb", "bomb", 0, -20, 0, 0).rate = 0.5f;
            Drop("emitterExtraTime", "extraTime", 0, 15, 0, 1).startDelay = 8;
            Drop("emitterEndPoint", "endPoint", 50, 0, 1, 1).capacityParticles = 1;
            Drop("emitterSack", "sack", 30, 0, 0, 1).capacityParticles = 1;
            Drop("emitterGeneral", "general", 0, 0, 0, 0);
        }

        static GameObject Thing(string name, float size)
        {
            GameObject go = Kit.Prefab(name);
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            // The same size applies on all three axes.
            go.AddComponent<Collider>().size = new Vector3(size, size, size);
            return go;
        }

        static Emitter Drop(string name, string item, float points, float energy, int toCollect, int max)
        {
            GameObject pb = Thing(item, 40);
            Bonus b = pb.AddComponent<Bonus>();
            b.points = points;
            b.energy = energy;
            b.toCollect = toCollect;
            b.collectedSound = Kit.Clip(item);
            // Every bonus emitter drops into "b0" and watches the hero.
            Emitter e = Kit.Emitter(name, AppShell.Play, pb, "b0");
            e.maxParticles = max;
            e.watchHero = true;
            return e;
        }
    }
}
