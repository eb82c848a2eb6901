/*
 * Describes puzzle blocks one to three units wide in five colors and builds them on screen.
 * MetaBlock holds a block's position, kind, color and hint flag. BuildFromMeta turns a MetaBlock
 * into a pooled preview block and, when building a hint, into a dropped copy as well. Validate
 * then sets the skin material and a scale derived from width, unit size and state.
 */
using UnityEngine;

public class MetaBlock {
	public Block.BlockColor color;
	public Block.Kind kind;
	public bool isHint;
	public Vector3 localPosition; 
	
	public MetaBlock(float x, float y, Block.Kind kind, Block.BlockColor color, bool isHint) {
		localPosition = new Vector3(x ,y, 0);
		this.kind = kind;
		this.color = color;
		this.isHint = isHint;
	}
	
	/// <summary>
	/// Shifts row down by 8, uses a 16-unit cell, and marks row 1 as a hint. For example, col 2,
	/// row 3, kind h2 gives x=(2+0.5)*16=40 and y=(3-8)*16=-80.
	/// </summary>
	static public MetaBlock Get(int col, int row, Block.Kind kind, Block.BlockColor color) {
		Vector2 pos = xy (col, row - 8, kind, 16);
        bool isHint = (row == 1);
		return new MetaBlock(pos.x, pos.y, kind, color, isHint);
    }
	
	
	public static void SetLocalPos(GameObject go, int col, int row, Block.Kind kind, float size) {
         Vector2 pos = xy(col, row, kind, size);
         Go.SetLocalXY(go, pos.x, pos.y);
     }

	/// <summary>
	/// Offsets col by BlockDeltaX so that wider blocks sit centred over their cells: an h3 block at
	/// col 0 with size 32 gets x=32.
	/// </summary>
	public static Vector2 xy(int col, int row, Block.Kind kind, float size) {
		return new Vector2((col + Block.BlockDeltaX(kind)) * size, row * size);
	}

    public static void BuildFromMeta(MetaBlock meta, string parentName, bool buildingAlso) {
        if (meta.color == Block.BlockColor.none) {
            return;
        }
        Emitter em = GameObject.Find("PreviewBlockEmitter").GetComponent<Emitter> ();
        BlocksSage bs = App.app.sage as BlocksSage;
        Block preview = em.GetOne ().GetComponent<Block> ();
        preview.previewToDo = buildingAlso;
        preview.kind = meta.kind;
        preview.color = meta.color;
        preview.isHint = meta.isHint;
        Go.SetParent (preview, parentName);
        preview.Validate ();
        preview.transform.localPosition = meta.localPosition;

        // A hint that is being built counts down BlocksSage.howMuch and clears previewToDo. It
        // also gets a dropped copy under buildingBox at twice the preview's local position;
        // preview blocks scale by 0.5 and dropped ones by 1.
        if (buildingAlso && preview.isHint) {
            BlocksSage.howMuch--;
            preview.previewToDo = false;

            GameObject droppedGo = Object.Instantiate (bs.skin.droppedBlockPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            Block block = droppedGo.GetComponent<Block> ();
            block.kind = meta.kind;
            block.color = meta.color;
            block.isHint = preview.isHint;
            block.state = Block.State.dropped;
            block.GetComponent<SageGo> ().liveLevel = SageGo.LiveLevel.Round;
            Go.SetParentAtZero (droppedGo, "buildingBox");
            block.transform.localPosition = meta.localPosition * 2;
            block.Validate ();
        }      
    }
}



public class Block : MonoBehaviour
{
	public Touchable touchable;
	public Autoalignment autoalignment;

    public Kind kind;
    public BlockColor color;
	public State state;
	public bool previewToDo;
    public bool isHint;

	public enum BlockColor {
		none,
		red,
		green,
		blue,
		yellow,
		black
	} 

    public enum Kind{
		h1,
		h2,
		h3
	} 
	
	public enum State {
		palette,
		tool = palette,
		preview,
		dropped,
		dragging
	}

	public static float unitBlockWidth = 32;
	public static float unitBlockHeight = 32;

    /// <summary>
    /// Needs App.app.sage to be a BlocksSage with a skin. Call it after kind, color and state are
    /// set, since both the material and the scale come from them.
    /// </summary>
    public void Validate() {
        BlocksSage bs = App.app.sage as BlocksSage;
        bs.skin.SetSharedMaterial(this);
        transform.localScale = GetLocalScale();
	}
    

	void Start () {
		autoalignment = GetComponent<Autoalignment>();
		touchable = GetComponent<Touchable>();
	}

	public float HalfWidth() {
		return BlockWidth() * unitBlockWidth / 2;
	}
	
	/// <summary>
	/// Preview blocks are drawn at half size. The default value of 100 is reached only for a value
	/// outside the enum.
	/// </summary>
	public float ScaleRatio() {
		switch (state) {
		case State.palette:
			return 1;
		case State.dragging:
			return 1;
		case State.preview:
			return 0.5f;
		case State.dropped:
			return 1;
		default:
			return 100;
		}
	}
	
	/// <summary>
	/// For example, an h2 block in preview is 2*32*0.5=32 wide and 32*0.5=16 high.
	/// </summary>
	public Vector3 GetLocalScale() {
		return new Vector3(BlockWidth() * unitBlockWidth * ScaleRatio(),
		                   unitBlockHeight * 1 * ScaleRatio(), 
		                   1);
	}

    public static float BlockWidth(Block.Kind kind) {
		switch (kind) {
		case Block.Kind.h1:
			return 1;
		case Block.Kind.h2:
			return 2;
		case Block.Kind.h3:
			return 3;
		default:
			return 1f;
		}
	}
	
	public float BlockWidth() {
		return BlockWidth (kind);
	}

    internal static float BlockDeltaX(Block.Kind kind) {
		switch (kind) {
		case Block.Kind.h1:
			return 0;
		case Block.Kind.h2:
			return 0.5f;
		case Block.Kind.h3:
			return 1;
		default:
			return 1f;
		}
	}
}
