/// <summary>
/// Holds inspector-editable game settings and a few data structures: colours, sound clips, prefabs,
/// skin assets and named emitters, plus a generic grid and an XML tree. SageEmitters fills its six
/// emitter fields with Go.Find lookups by name and can stop them all at once. Tiler keeps values in
/// a fixed-size two-dimensional array. XMLNode is a Hashtable keyed by name whose values are
/// strings, child nodes or XMLNodeList arrays, and it is read through '&gt;'-separated paths.
/// </summary>
[System.Serializable()]
public class SageColors {
    
    public UnityEngine.Color answerPredefined;
}
[System.Serializable()]
public class SageEmitters {
    
    public Emitter general;
    
    public Emitter bomb;
    
    public Emitter endPoint;
    
    public Emitter food;
    
    public Emitter extraTime;
    
    public Emitter sack;
    
    internal void FindGos() {
        this.bomb = Go.Find("emitterBomb");
        this.general = Go.Find("emitterGeneral");
        this.food = Go.Find("emitterFood");
        this.endPoint = Go.Find("emitterEndPoint");
        this.extraTime = Go.Find("emitterExtraTime");
        this.sack = Go.Find("emitterSack");
    }
    /// <summary>
    /// Calls Stop on all six fields, so each must be assigned, by FindGos or otherwise, before this
    /// runs.
    /// </summary>
    internal void StopAll() {
        this.bomb.Stop();
        this.food.Stop();
        this.endPoint.Stop();
        this.extraTime.Stop();
        this.sack.Stop();
        this.general.Stop();
    }
}
[System.Serializable()]
public class SagePrefabs {
    
    public UnityEngine.AudioClip roundComplete;
    
    public UnityEngine.GameObject answerBox;
    
    public UnityEngine.Font answerFont;
    
    public UnityEngine.FontStyle answerFontStyle;
    
    public float answerCharacterSize;
}
[System.Serializable()]
public class SageSkin {
    
    public SageSounds sounds;
    
    public UnityEngine.Material screenBackgroundMaterial;

    public UnityEngine.GameObject pauseScreen;
}
[System.Serializable()]
public class SageSounds {
    
    public UnityEngine.AudioClip[] backgroundMusics;

    public UnityEngine.AudioClip levelStarted;
    
    public UnityEngine.AudioClip gameOver;
}
// <summary>
// Class that allows for storing data in a grid.
// </summary>
public class Tiler<T> {
    
    public int cols;
    
    public int rows;
    
    /// <summary>
    /// Indexed column first, so Get and Set take (col, row), and indices outside cols or rows
    /// throw.
    /// </summary>
    private T[,] tiles;
    
    public Tiler(int cols, int rows) {
        this.cols = cols;
        this.rows = rows;
        this.tiles = new T[cols, rows];
    }
    
    public T Get(int col, int row) {
        return this.tiles[col, row];
    }
    
    public void Set(int col, int row, T value) {
        this.tiles[col, row] = value;
    }
    
    /// <summary>
    /// Resets every cell to default(T), which is null for references and zero for numbers, without
    /// changing the grid size.
    /// </summary>
    public void Clear() {
        for (int col = 0; col < cols; col++) {
            for (int row = 0; row < rows; row++) {
                this.tiles[col, row] = default(T);
            }
        }
    }
}
//	this nodelist class was designed to add and remove XMLNode objects
//	using the Push and Pop functions so you can easily parse through an
//	XMLNodeList object from back to front without having to index each item.
public class XMLNodeList : System.Collections.ArrayList {
    
    public XMLNodeList() {
    }
    
    // Pops the last item off the end of the arraylist and returns it.
    public XMLNode Pop() {
        // On an empty list Count - 1 is -1, so the indexer throws.
        XMLNode item = (XMLNode)this[Count - 1];
        Remove(item);
        return item;
    }
    
    // pushes an item on the end of the arraylist
    public int Push(XMLNode item) {
        this.Add(item);
        // Returns the new count, so pushing onto two items returns 3.
        return Count;
    }
}
// can call node.GetNode("a>b>c")
public class XMLNode : System.Collections.Hashtable {
    
    public XMLNode() {
    }
    
    public XMLNodeList GetNodeList(string path) {
        return (GetObject(path) as XMLNodeList);
    }
    
    public XMLNode GetNode(string path) {
        return (GetObject(path) as XMLNode);
    }
    
    public string GetValue(string path) {
        return (GetObject(path) as string);
    }
    
    /// <summary>
    /// Walks the path one segment at a time, and a segment that follows a list is read as an index.
    /// With "items&gt;1", "items" finds a list and "1" picks its second node. "items" alone returns
    /// the list. A string or null found early is returned at once, even if segments remain.
    /// </summary>
    private object GetObject(string path) {
        string[] nodes = path.Split('>');
        XMLNode node = this;
        XMLNodeList list = null;
        bool isList = false;
        object obj;
        for (int i = 0; i < nodes.Length; i++) {
            if (isList) {
                // int.Parse throws on a segment that is not a number, and the indexer throws on an
                // index out of range.
                node = (XMLNode)list[int.Parse(nodes[i])];
                obj = node;
                isList = false;
            }
            else {
                obj = node[nodes[i]];
                if (obj is System.Collections.ArrayList) {
                    // Any ArrayList stored under a key must be an XMLNodeList, or this cast
                    // throws.
                    list = (XMLNodeList)obj;
                    isList = true;
                }
                else {
                    return obj;
                }
            }
        }
        if (isList) {
            return list;
        }
        else {
            return node;
        }
    }
}
