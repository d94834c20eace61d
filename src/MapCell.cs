/*
 * Represents one grid square on a plane. Its Type and IsSelected together pick the renderer color
 * through ProjektMetrics. A tap toggles selection only on canUse squares and reports the cell back
 * to gameControl. IsFinish compares the current type with oldCellType, which SinglePlane fills in
 * when it builds or copies the grid.
 */
using UnityEngine;

public enum CellType
{
    Type_null,
    Type_start,
    Type_end,
    Type_canUse,
}
public class MapCell : MonoBehaviour {

    #region properties

    CellType _type = CellType.Type_null;
    private bool _isSelected;

    /// <summary>
    /// the cell index of Whole map
    /// </summary>
    public int Index
    {
        get;
        set;
    }

    /// <summary>
    /// the index of Plane 
    /// </summary>
    public int PlaneIndex
    {
        get;
        set;
    }

    public CellType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            // Setting either Type or IsSelected recolors at once, so both setters need a Renderer
            // on this object.
            UpdateType(_type);
        }
    }
    void UpdateType(CellType type)
    {
        GetComponent<Renderer>().material.color = ProjektMetrics.GetColorByCellType(type, IsSelected);
    }

    public CellType oldCellType;


    /// <summary>
    /// 模拟一个标记效果，方便用户看的更加清晰,默认一定不会显示标记
    /// </summary>
    /// <param name="b"></param>
    public void SetIsSign(bool b)
    {
        string imgName = "null 1";
        if(b)
        {
            imgName = "null 1_selpng";
        }
        // Loads the marked or unmarked texture from Resources and swaps it in as the material's
        // main texture.
        Texture2D tempTex= (Texture2D)Resources.Load(imgName);
        GetComponent<Renderer>().material.mainTexture = tempTex;
    }
    /// <summary>
    /// is current cell is selected 
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            UpdateType(Type);
        }
    }
    #endregion

    #region life cycle   
    /// <summary>
    /// control gamecore
    /// </summary>
    public Game gameControl;

    // Use this for initialization
     void Awake ()
    {
        // Writes the backing field directly, so no recolor happens here.
        _isSelected = false;
	}


    public void Reset()
    {
        IsSelected = false;
    }

	void Start () {

	
	}
    /// <summary>
    /// it is useless ,you can ignore the func
    /// </summary>
	void Update () {
		
	}
    #endregion

    #region events

    public void TouchCellEvent()
    {
        if (Type == CellType.Type_start)
        {
            return;
        }
        if (Type == CellType.Type_null)
        {
            return;
        }

        if (Type == CellType.Type_end)
        {
            return;
        }
        // Start, null and end squares return above, so only canUse squares reach here. Selection
        // flips before the callback, so the handler sees the new state.
        this.IsSelected = !IsSelected;


        gameControl.TouchEventCallBack(this);
    }
    #endregion

    #region finish check
    /// <summary>
    /// 检测该格子是否是完成的
    /// </summary>
    public bool IsFinish()
    {
        Debug.Log(string.Format("old = {0} , new = {1}，index ={2}" , oldCellType , Type,Index));
        // Logs every check, then counts the cell as finished when its type still matches the
        // recorded one.
        if (Type ==oldCellType)
        {
            return true;
        }
        return false;
    }
    #endregion
}
