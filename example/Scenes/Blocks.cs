// The blocks scene: the title's picture chooser, "PreviewBlockEmitter", the half-size pattern in
// "previewBox", the building area "buildingBox", the palette parent "toolBox" and the skin's prefabs and materials.
using UnityEngine;

namespace Scenes
{
    public static class Blocks
    {
        public const string Name = "blocks";

        public static void Build()
        {
            // The shell is built first, and the blocks parts are added to the sage it returns.
            BlocksSage sage = AppShell.Build<BlocksSage>();
            // Blocks turns off the timer's max-value check that the shell switches on.
            GameObject.Find("timer").GetComponent<Counter>().checkMaxValue = false;
            // The skin is both assigned to the sage and kept locally, so the lines below fill the
            // sage's own skin.
            BlocksSageSkin skin = sage.skin = new BlocksSageSkin
            {
                correctSound = Kit.Clip("correct"), incorrectSound = Kit.Clip("wrong"), correctConfetti = Kit.Sprite("confetti"),
                toolBlockPrefab = BlockPrefab("toolBlock", Block.State.tool), droppedBlockPrefab = BlockPrefab("droppedBlock", Block.State.dropped)
            };
            // Reflection gives every public Material field of the skin a blank material named
            // after the field, so material fields need no listing here.
            foreach (var f in typeof(BlocksSageSkin).GetFields())
                if (f.FieldType == typeof(Material)) f.SetValue(skin, Kit.Material(f.Name));

            Touchable t = skin.toolBlockPrefab.AddComponent<Touchable>();
            // Tool blocks are dragable and duplicated on touch-down, so a drag takes a copy out of
            // the palette. Each has a Rigidbody2D and a 1×1 box.
            t.isDragable = t.duplicateOnTouchDown = true;
            skin.toolBlockPrefab.AddComponent<Rigidbody2D>();
            Kit.Box2D(skin.toolBlockPrefab, 1, 1);

            skin.colorChooserPrefab = Kit.Prefab("colorChooser");
            // A 1×1 box on a prefab scaled by 48 covers 48×48 world units.
            skin.colorChooserPrefab.transform.localScale = new Vector3(48, 48, 1);
            skin.colorChooserPrefab.AddComponent<Renderer>();
            skin.colorChooserPrefab.AddComponent<Touchable>();
            Kit.Box2D(skin.colorChooserPrefab, 1, 1);

            GameObject preview = Kit.Prefab("previewBlock");
            preview.AddComponent<Renderer>();
            preview.AddComponent<Block>().state = Block.State.preview;
            // The emitter's parent name "previewBox" refers to the object created further down.
            Kit.Emitter("PreviewBlockEmitter", AppShell.Play, preview, "previewBox");

            Kit.Obj("titlePuzzlePreview", AppShell.Title, -450, 250);
            Kit.Text("titleFullVersionText", AppShell.Title, -450, 330, "");
            // These title buttons are built without a click clip.
            Kit.Button("priorPuzzle", AppShell.Title, -520, -150, "priorPuzzle");
            Kit.Button("nextPuzzle", AppShell.Title, -380, -150, "nextPuzzle");
            Kit.Button("startCurrentLevel", AppShell.Title, -450, -250, "startCurrentLevel");

            Kit.Obj("buildingBox", AppShell.Play, -200, 60);
            Kit.Obj("previewBox", AppShell.Play, 400, 200);
            Kit.Obj("toolBox", AppShell.Play, 400, -200);
        }

        static GameObject BlockPrefab(string name, Block.State state)
        {
            GameObject go = Kit.Prefab(name);
            go.AddComponent<Renderer>();
            go.AddComponent<Block>().state = state;
            go.AddComponent<SageGo>();
            return go;
        }
    }
}
