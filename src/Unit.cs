using UnityEngine;

/// <summary>
/// A piece of a Riddler tile level. TileLevel reads every Unit of the scene and sets its cell.
/// </summary>
public class Unit : MonoBehaviour
{
    public enum Type { Exit, Box, Water, Stone, Partition, ExtraTime }

    public Type type;
    public TileCell cell;

    /// <summary>
    /// Snaps the unit onto the tile grid: a partition to the nearest cell edge or centre line
    /// (multiples of halfStep), any other unit to the nearest cell centre (32 + 64n).
    /// </summary>
    public virtual void Validate()
    {
        float step = type == Type.Partition ? RiddlerSage.halfStep : RiddlerSage.step;
        float offset = type == Type.Partition ? 0 : RiddlerSage.halfStep;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round((pos.x - offset) / step) * step + offset, Mathf.Round((pos.y - offset) / step) * step + offset, pos.z);
    }

    // Unity's editor message: the unit is validated whenever it is loaded or edited in the editor.
    void OnValidate()
    {
        Validate();
    }
}
