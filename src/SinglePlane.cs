/*
 * Represents one face of the puzzle. addMapCell must run first: it fills an 8×8 grid of MapCell
 * children, and the other methods index cellsArr by cell number 0 to 63. Cells can be cleared,
 * given types one at a time, or copied from another plane. Start cells set one at a time are
 * reported to gameControl. A copy also records the copied types as each cell's expected
 * oldCellType. IsFinishPlane then tells whether every usable cell is selected.
 */
using UnityEngine;

/// <summary>
/// 单个平面的数据与显示
/// </summary>
public class SinglePlane : MonoBehaviour {

    #region properties

    public int PlaneIndex
    {
        get;
        set;
    }
    #endregion

    #region UI
        [SerializeField]
        private MapCell cellPrefab;

    #endregion
    #region life Cycle
    /// <summary>
    /// 当前旋转的正面向量
    /// </summary>
    public Vector3 oldLocalEulerAngles;

    MapCell[] cellsArr = new MapCell[ProjektMetrics.cellRow * ProjektMetrics.cellRow];

    //平面控制器
    public Game gameControl;


    void Awake()
    {

    }
	private void Start()
	{

	}
    /// <summary>
    /// 获取单元格
    /// </summary>
    public MapCell GetMapCell(int cellIndex)
    {
        // Valid indices run from 0 to cellRow * cellRow - 1; any other index throws
        // IndexOutOfRangeException.
        return cellsArr[cellIndex];
    }

        #region 生成格子

        /// <summary>
        /// 生成平面中的地图
        /// </summary>
    public void addMapCell()
    {
        int row = ProjektMetrics.cellRow;
        int column = row;

        //单面的大小，圆心为(0,0),z轴为0
        float st = 1;
        float minX = -(st * 0.5f);
        float maxX = st * 0.5f;

        // Each cell slot is 1/8 = 0.125 wide, and the scale of 0.99/8 leaves a small gap between
        // neighbors.
        float w = 1f / column;
        float cellScaleSize = st/ ProjektMetrics.cellRow*0.99f;


        //深度一直是-1
        float Z = -1;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < row * column; i++)
        {
            int r = i / column;
            // Cells are laid out row by row. Index 9 is row 1, column 1, placed at x = -0.5 + 1.5
            // * 0.125 = -0.3125 and y = 0.3125, so index 0 sits at the top left.
            int c = i % row;

            MapCell tempCell = GameObject.Instantiate(cellPrefab, this.transform);
            tempCell.gameControl = this.gameControl;
            tempCell.PlaneIndex = this.PlaneIndex;

            tempCell.Index = i;
            tempCell.Type = CellType.Type_null;
            // A new cell starts empty and expects to stay empty, so IsFinish holds until a type is
            // set.
            tempCell.oldCellType = tempCell.Type;

            tempCell.transform.localScale = new Vector3(cellScaleSize, cellScaleSize, cellScaleSize);
            cellsArr[i] = tempCell;

            pos.x = minX + (c + 0.5f) * w;
            pos.y = maxX - (r + 0.5f) * w;
            pos.z = Z;
            tempCell.transform.localPosition = pos;
        }


        }
        #endregion

        #region 平面方格的操作和事件
        /// <summary>
        /// 格子都恢复默认初始化
        /// </summary>
        public void ResetShow()
    {
        int row = ProjektMetrics.cellRow;
        int column = row;
        for (int i = 0; i < row * column; i++)
        {
            MapCell cell = cellsArr[i];
            cell.Type = CellType.Type_null;
            cell.IsSelected = false;
            cell.SetIsSign(false);


        }
    }

    /// <summary>
    /// 生成网格共面的
    /// </summary>
    public void CopyCellMapCellTypeInfo(SinglePlane plane)
    {
        int row = ProjektMetrics.cellRow;
        int column = row;
        for (int i = 0; i < row * column; i++)
        {
            MapCell tempSourceCell = plane.cellsArr[i];

            MapCell tempTargetCell = cellsArr[i];

            // This is recorded before Type is set, so each copied cell starts out matching its
            // expected type.
            tempTargetCell.oldCellType = tempSourceCell.Type;

            tempTargetCell.Type = tempSourceCell.Type;
            tempTargetCell.IsSelected = false;

        }
    }
    /// <summary>
    /// 给某格子赋值
    /// </summary>
    public void SetMapCellInfo(int index, CellType type,bool isSel = false)
    { 
        MapCell cell = cellsArr[index];
        cell.Type = type;
        cell.IsSelected = isSel;

        // Checks the value just assigned, so only start cells are reported.
        if(cell.Type == CellType.Type_start)
        {
            gameControl.PushStartCell(cell);
        }
        
    }
    /// <summary>
    /// 检查该平面是否过关
    /// </summary>
    public bool IsFinishPlane()
    {
         int row = ProjektMetrics.cellRow;
         int column = row;
        for (int i = 0; i < row * column; i++)
        {
            MapCell tempCell = cellsArr[i];
            // Only unselected canUse cells block completion, so a plane with none returns true.
            if (tempCell.Type ==CellType.Type_canUse&&! tempCell.IsSelected)
            {
                return false;
            }
        }

        return true;

    }


        #endregion


        // Update is called once per frame
		void Update () {
		
		}
    #endregion
}
