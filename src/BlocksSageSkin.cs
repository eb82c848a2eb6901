/*
 * Holds the prefabs, sounds, confetti sprite and materials for the blocks game as one serializable
 * set, so Unity shows and saves it inside the component that owns it. SetSharedMaterial picks one
 * of fifteen block materials by matching a block's color against its kind. The digit in each
 * material field name follows the h1, h2 and h3 kinds.
 */
using UnityEngine;

[System.Serializable]
public class BlocksSageSkin  {
	public Sprite correctConfetti;
	public AudioClip incorrectSound;
	public AudioClip correctSound;
	public GameObject toolBlockPrefab;
	/// <summary>
	/// MetaBlock.BuildFromMeta instantiates this prefab when a hint is built, then gives it a kind,
	/// a color and the dropped state.
	/// </summary>
	public GameObject droppedBlockPrefab;
	public GameObject colorChooserPrefab;
	public GameObject boardBackgroundPrefab;
	public GameObject colorPaletteBackgroundPrefab;
	public Material red1;
	public Material red2;
	public Material red3;
	public Material green1;
	public Material green2;
	public Material green3;
	public Material blue1;
	public Material blue2;
	public Material blue3;
	public Material yellow1;
	public Material yellow2;
	public Material yellow3;
	public Material black1;
	public Material black2;
	public Material black3;
	public Material chooserRed;
	public Material chooserGreen;
	public Material chooserBlue;
	public Material chooserYellow;
	public Material chooserBlack;
	

	/// <summary>
	/// Each color and kind pair is tested in turn and at most one matches, so the order of the
	/// tests does not matter. A block whose color is none matches no test and keeps its current
	/// shared material. Assigning sharedMaterial points the renderer at the shared asset instead of
	/// creating a per-object copy.
	/// </summary>
	internal void SetSharedMaterial(Block block) {
		if (block.color == Block.BlockColor.red && block.kind == Block.Kind.h1) {
			block.renderer.sharedMaterial = red1;
		}
		if (block.color == Block.BlockColor.red && block.kind == Block.Kind.h2) {
			block.renderer.sharedMaterial = red2;
		}
		if (block.color == Block.BlockColor.red && block.kind == Block.Kind.h3) {
			block.renderer.sharedMaterial = red3;
		}
		
		
		if (block.color == Block.BlockColor.green && block.kind == Block.Kind.h1) {
			block.renderer.sharedMaterial = green1;
		}
		if (block.color == Block.BlockColor.green && block.kind == Block.Kind.h2) {
			block.renderer.sharedMaterial = green2 ;
		}
		if (block.color == Block.BlockColor.green && block.kind == Block.Kind.h3) {
			block.renderer.sharedMaterial = green3;
		}
		
		
		if (block.color == Block.BlockColor.blue && block.kind == Block.Kind.h1) {
			block.renderer.sharedMaterial = blue1;
		}
		if (block.color == Block.BlockColor.blue && block.kind == Block.Kind.h2) {
			block.renderer.sharedMaterial = blue2;
		}
		if (block.color == Block.BlockColor.blue && block.kind == Block.Kind.h3) {
			block.renderer.sharedMaterial = blue3;
		}
		
		
		if (block.color == Block.BlockColor.yellow && block.kind == Block.Kind.h1) {
			block.renderer.sharedMaterial = yellow1;
		}
		if (block.color == Block.BlockColor.yellow && block.kind == Block.Kind.h2) {
			block.renderer.sharedMaterial = yellow2;
		}
		if (block.color == Block.BlockColor.yellow && block.kind == Block.Kind.h3) {
			block.renderer.sharedMaterial = yellow3;
		}
		
		
		if (block.color == Block.BlockColor.black && block.kind == Block.Kind.h1) {
			block.renderer.sharedMaterial = black1;
		}
		if (block.color == Block.BlockColor.black && block.kind == Block.Kind.h2) {
			block.renderer.sharedMaterial = black2;
		}
		if (block.color == Block.BlockColor.black && block.kind == Block.Kind.h3) {
			block.renderer.sharedMaterial = black3;
		}
	}
}
