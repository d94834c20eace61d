/*
 * Builds a cube of six grid faces, generates each pass's path of cells on it, and answers the move
 * and adjacency questions that play needs. InitInfo creates the faces once. RandomData then seeds
 * the generator from the pass number and walks knight-style jumps from a fixed start, marking each
 * visited cell and its copies on neighbouring faces in dataKeySet. It then writes the resulting
 * start, path and end types onto the faces. A cell on a face edge also appears on the adjoining
 * face, and GetCellSameCellList is the one mapping that generation, move checks, selection and
 * sign marking use to find those copies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CubeMaps : MonoBehaviour {

    /// <summary>
    /// Prefab cloned once per face by InitInfo.
    /// </summary>
    [SerializeField]
    private SinglePlane singlePlanePrefab;

    /// <summary>
    /// Number of cube faces; it fixes the length of planeArr and the loop count in InitInfo.
    /// </summary>
    private const int size = 6;

    /// <summary>
    /// Face components, where slot i holds the face whose PlaneIndex is i + 1. It is filled by
    /// InitInfo, so every other method that indexes it needs InitInfo to have run first.
    /// </summary>
    private SinglePlane[] planeArr = new SinglePlane[size];
    public Game gameControl;

    /// <summary>
    /// Keys from GetHashSetKey for cells already on the generated path, including their copies on
    /// adjoining faces; GetCanMoveList skips any cell whose key is here.
    /// </summary>
    private HashSet<int> dataKeySet = new HashSet<int>();

    /// <summary>
    /// One cell, given by its 1-based face number, its index within that face's grid and the type
    /// to show; used both for generated path entries and for move candidates.
    /// </summary>
    public struct ConfigInfo
    {
        public int planeIndex;   // 面序列
        public int cellIndex;    // 格子序列
        public CellType cellType;

        public ConfigInfo(int _planeIndex, int _cellIndex, CellType type)
        {
            planeIndex = _planeIndex;
            cellIndex = _cellIndex;
            cellType = type;
        }
    }

    // Use this for initialization
    void Awake () {
		
	}


    /// <summary>
    /// Maps the 1-based face number onto planeArr, so planeIndex 1 reads slot 0; a face number of 0
    /// or 7 would throw IndexOutOfRangeException.
    /// </summary>
    MapCell GetMapCell(int planeIndex, int cellIndex)
    {
        SinglePlane sp = planeArr[planeIndex - 1];
        return sp.GetMapCell(cellIndex);
    }

    /// <summary>
    /// Creates the six faces under this transform and places them as a unit cube centred on it.
    /// gameControl must be assigned before this runs, because each face receives its value at
    /// creation; addMapCell is called only after PlaneIndex is set.
    /// </summary>
    public void InitInfo()
    {
        for (int i = 0; i < size; i++)
        {
            SinglePlane sp = Instantiate(singlePlanePrefab, transform);
            sp.gameControl = gameControl;
            sp.PlaneIndex = i + 1;

            sp.addMapCell();

            this.planeArr[i] = sp;
        }

        // Face 1 sits on the -z side unrotated, faces 2 to 4 continue round the vertical axis in
        // 90 degree steps, face 5 is on top and face 6 below. The edge pairings in
        // GetCellSameCellList assume this layout, so moving a face here needs matching changes
        // there.
        planeArr[0].transform.localPosition = new Vector3(0, 0, -0.5f);
        planeArr[0].transform.localRotation = Quaternion.Euler(0, 0, 0);
        
        planeArr[1].transform.localPosition = new Vector3(0.5f, 0, 0);
        planeArr[1].transform.localRotation = Quaternion.Euler(0, -90, 0);      

        planeArr[2].transform.localPosition = new Vector3(0, 0, 0.5f);
        planeArr[2].transform.localRotation = Quaternion.Euler(0, -180, 0);
       

        planeArr[3].transform.localPosition = new Vector3(-0.5f, 0, 0);
        planeArr[3].transform.localRotation = Quaternion.Euler(0, -270, 0);
        

        planeArr[4].transform.localPosition = new Vector3(0, 0.5f, 0);
        planeArr[4].transform.localRotation = Quaternion.Euler(90, 0, 0);
        

        planeArr[5].transform.localPosition = new Vector3(0, -0.5f, 0);
        planeArr[5].transform.localRotation = Quaternion.Euler(-90, 0, 0);
        
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Resets every face's display and forgets all path keys; RandomData calls it first so that a
    /// new pass starts from blank faces.
    /// </summary>
    public void ResetShow()
    {
        for (int i = 0; i < planeArr.Length; i++)
        {
            planeArr[i].ResetShow();
        }

        dataKeySet.Clear();

    }

    /// <summary>
    /// Packs face and cell into one int, e.g. face 3 cell 12 gives 30012; keys stay distinct only
    /// while cell indices are below 10000.
    /// </summary>
    int GetHashSetKey(int planeIndex, int cellIndex)
    {
        return planeIndex * 10000 + cellIndex;
    }


    void AddHashSet(int planeIndex, int cellIndex)
    {
        int hashKey = GetHashSetKey(planeIndex, cellIndex);
        dataKeySet.Add(hashKey);
    }

    bool IsHaveHashSet(int planeIndex, int cellIndex)
    {
        int hashKey = GetHashSetKey(planeIndex, cellIndex);
        return dataKeySet.Contains(hashKey);
    }

    /// <summary>
    /// Marks the cell and each of its copies on adjoining faces as used, so a later step cannot
    /// land on the same physical cell from either side, but appends only the given entry to vlist.
    /// </summary>
    void AddHashSetAndSame(List<ConfigInfo> vlist, ConfigInfo info)
    {
        List<ConfigInfo> sameList;
        GetCellSameCellList(info, out sameList);
        sameList.Add(info);


        for (int i = 0; i < sameList.Count; i++)
        {
            AddHashSet(sameList[i].planeIndex, sameList[i].cellIndex);
        }

        vlist.Add(info);
    }
    
    /// <summary>
    /// Builds the pass's puzzle. The mode and passId alone decide the start, step count and path,
    /// so replaying a pass gives the same layout, and only the cube's initial rotation changes.
    /// </summary>
    public void RandomData(GameMode mode, int passId)
    {
        ResetShow();

        // The orientation draw is seeded from the current second of the clock. Each angle falls in
        // 20 to 339, because the int overload of Range excludes its maximum.
        UnityEngine.Random.InitState(DateTime.Now.Second);
        int x = UnityEngine.Random.Range(20, 340);
        int y = UnityEngine.Random.Range(20, 340);
        int z = UnityEngine.Random.Range(20, 340);

        this.transform.localRotation = Quaternion.Euler(x, y, z);

        var list = new List<ConfigInfo>();
        // 随机起始点
        CellType type = CellType.Type_start;
        // Reseeding with a value derived from passId makes every later draw repeat for that pass,
        // e.g. passId 3 gives 100 * 9 + 3 + 10 = 913.
        int seed = 100 * passId * passId + passId + 10;
        UnityEngine.Random.InitState(seed);
        // The path always begins at face 1 cell 12.
        var start = new ConfigInfo(1, 12, type);

        int randomPlane = UnityEngine.Random.Range(1, 6);
        int randomCell = UnityEngine.Random.Range(0, 8);
     
        AddHashSetAndSame(list, start);        // 把起始点放进面
                                // 随机路线
        int fcount = 3;

        // fcount is the number of extension steps tried. In mode 001, pass 5 gives 7 steps, pass
        // 20 gives 22 to 34 and pass 30 onward gives 35 to 44, since each Range upper bound is
        // exclusive.
        if (mode == GameMode.GameMode_001)
        {
            if (passId < 10)
            {
                // easy
                fcount = passId + 2;
            }
            else if (passId < 30)
            {
                fcount = passId + UnityEngine.Random.Range(2, 15);
            }
            else
            {
                fcount = 30 + UnityEngine.Random.Range(5, 15);
            }
            
        }
        else
        {
            // 180关 设置
            if (passId <= 2)
            {
                // In the other mode, passes 1 and 2 take 9 and 10 steps, and later bands add a
                // random amount to a rising base, e.g. pass 50 gives 42 to 69 and pass 250 gives
                // 100 to 119.
                fcount = passId + 8;
            }
            else if (passId < 10)
            {
                fcount = 20 + UnityEngine.Random.Range(2, 10);
            }else if (passId < 60)
            {
                fcount = 40 + UnityEngine.Random.Range(2, 30);
            }
            else if (passId < 100)
            {
                fcount = 50 + UnityEngine.Random.Range(5, 30);
            }else if (passId < 200)
            {
                fcount = 80 + UnityEngine.Random.Range(8, 30);
            }
            else
            {
                fcount = 90 + UnityEngine.Random.Range(10, 30);
            }

        }
        


        // Each step extends from the newest entry to a random unused knight-jump target, reached
        // either on the entry's own face or through its copies on adjoining faces. The walk stops
        // early when no target is left, so the path may hold fewer than fcount + 1 entries.
        for (int curCell = 0; curCell < fcount; curCell++)
        {
            var lastInfo = list[list.Count - 1];                     // 获取最后一个
            List<ConfigInfo> canList;
            GetCanMoveList(lastInfo, out canList);

            if (0 < canList.Count)
            {
                //随机取- 当前可走的值
                var canCount = canList.Count;
                // Random.Range with ints excludes its maximum, so r is a valid index from 0 to
                // canCount - 1.
                int r = UnityEngine.Random.Range(0, canCount);
                Debug.Log(String.Format("rand({0}-{1}:{2})", 0, canCount, r));
                ConfigInfo info = canList[r];
                AddHashSetAndSame(list, info);
            }
            else
            {
                // 推出循环
                break;
            }
        }

        // A path of only the start plus at most one step is logged as an error and gets no end
        // cell.
        if (list.Count <= 2)
        {
            // 如果list小于等于2 不满足条件 记录错误
            Debug.LogError("error pass = " + passId);
        }
        else
        {
            // 替换最后一个
            // 取走最后一个cell
            var endinfo = list[list.Count - 1];
            // The last entry is taken off and re-added with the end type so that it stays last;
            // its keys are already in the set, so only its type changes.
            list.RemoveAt(list.Count - 1);

            endinfo.cellType = CellType.Type_end;               // 设置为 终点
            AddHashSetAndSame(list, endinfo);                   // 还回去

            Debug.Log("finish pass = " + passId);
        }

        // Cleared once generation ends, so during play GetIsCanMoveToCell sees no used cells and
        // judges moves by grid position alone.
        dataKeySet.Clear();
        foreach (var config in list)
        {
            var planeArrIndex = config.planeIndex - 1;          //sum = 1 index = 0
            // Each entry's type is written on its own face and copied onto every face that shares
            // the cell, so a boundary cell looks the same from both sides.
            planeArr[planeArrIndex].SetMapCellInfo(config.cellIndex, config.cellType);

            List<ConfigInfo> vSamelist;
            GetCellSameCellList(config, out vSamelist);
            for (int i = 0; i < vSamelist.Count; i++)
            {
                var sameConfig = vSamelist[i];
                var planeIndex = sameConfig.planeIndex - 1;          //sum = 1 index = 0
                planeArr[planeIndex].SetMapCellInfo(sameConfig.cellIndex, config.cellType);
            }
        }
    }

    

    // 这个位置是边界
    bool IsBoundaryCell(ConfigInfo info)
    {
        // Splits the index into row y and column x of a square cellRow grid. With cellRow 5, index
        // 12 is row 2 column 2 and not on an edge, while index 4 is in row 0 and is.
        int max = ProjektMetrics.cellRow;
        int r = max, c = max;
        int index = info.cellIndex;
        int y = index / r;
        int x = index % c;

        if (y == 0 || y == max - 1 || x == 0 || x == c - 1)
        {
            return true;
        }

        return false;
    }

    public bool CheckIsFinish()
    {
        // Reports finished only when IsFinishPlane is true for every face, and stops at the first
        // face that is not finished.
        for (int i = 0; i < planeArr.Length; i++)
        {
            SinglePlane plane = planeArr[i];
            if(!plane.IsFinishPlane())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks whether toCell, matched by face number and index, is among the jumps that
    /// GetCanMoveList offers from fromCell's position.
    /// </summary>
    public bool GetIsCanMoveToCell(MapCell fromCell, MapCell toCell)
    {
        List<ConfigInfo> canList;
        ConfigInfo info = new ConfigInfo(fromCell.PlaneIndex, fromCell.Index, CellType.Type_null);
        this.GetCanMoveList(info, out canList);


        var toPlane = toCell.PlaneIndex;
        var toIndex = toCell.Index;
        for (int i = 0; i < canList.Count; i++)
        {
            var config = canList[i];
            if(config.planeIndex == toPlane && toIndex == config.cellIndex)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Collects unused knight-jump targets from the cell itself and from each of its copies on
    /// adjoining faces, tagged Type_canUse. Jumps are computed on each face's own grid, so a corner
    /// cell can reach targets on three faces. Returns true exactly when canMoveList is non-empty.
    /// </summary>
    bool GetCanMoveList(ConfigInfo info, out List<ConfigInfo> canMoveList)
    {
        canMoveList = new List<ConfigInfo>();

        List<ConfigInfo> sameList;
        this.GetCellSameCellList(info, out sameList);
        sameList.Add(info);     // 加入自己

        for (int m = 0; m < sameList.Count; m++)
        {
            var fInfo = sameList[m];
            
            int max = ProjektMetrics.cellRow;
            int r = max, c = max;
            int index = fInfo.cellIndex;
            // Row and column come from the index as in IsBoundaryCell, and are passed to
            // GetCanUsePos as its r and c.
            int y = index / r;
            int x = index % c;

            List<int> posList;
            GetCanUsePos(max, y, x, out posList);

            var planeIndex = fInfo.planeIndex;
            for (int g = 0; g < posList.Count; g++)
            {
                int idx = posList[g];
                if(!IsHaveHashSet(planeIndex, idx))
                {
                    ConfigInfo cinfo = new ConfigInfo(planeIndex, idx, CellType.Type_canUse);
                    canMoveList.Add(cinfo);
                }
            }
        }

        if (0 < canMoveList.Count) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Here r is the row and c the column; the eight offsets are the knight moves of chess, each
    /// stored as (column, row). With max 5 at row 0 column 0, only (1,2) and (2,1) stay on the
    /// grid, giving indices 11 and 7 in that order.
    /// </summary>
    void GetCanUsePos(int max, int r, int c, out List<int> posList)
    {
        posList = new List<int>();
        
        Vector2Int[] pcal = new Vector2Int[8];
        pcal[0] = new Vector2Int(c - 2, r - 1);
        pcal[1] = new Vector2Int(c - 1, r - 2);
        pcal[2] = new Vector2Int(c + 1, r - 2);
        pcal[3] = new Vector2Int(c + 2, r - 1);
        pcal[4] = new Vector2Int(c - 2, r + 1);
        pcal[5] = new Vector2Int(c - 1, r + 2);
        pcal[6] = new Vector2Int(c + 1, r + 2);
        pcal[7] = new Vector2Int(c + 2, r + 1);

        for (int i = 0; i < pcal.Length; i++)
        {
            Vector2Int pos = pcal[i];           // 越界的位置不能使用 跳过
            if (0 <= pos.x && pos.x < max
                && 0 <= pos.y && pos.y < max)
            {
                // Converts back with the same row-major layout as GetCellKeyByRowCol: column plus
                // row times grid size.
                int curidx = pos.x + pos.y * max;
                posList.Add(curidx);
            }
        }
    }

    /// <summary>
    /// Exchanges two entries of arr in place; both indices must lie within the array.
    /// </summary>
    void SwapArr(int v1, int v2, bool[] arr)
    {
        bool tv1 = arr[v1];
        bool tv2 = arr[v2];
        arr[v2] = tv1;
        arr[v1] = tv2;
    }

    /// <summary>
    /// Row-major index, the inverse of the split row = index / cellRow, column = index % cellRow
    /// used elsewhere.
    /// </summary>
    int GetCellKeyByRowCol(int r, int c)
    {
        return r * ProjektMetrics.cellRow + c;
    }

    /// <summary>
    /// Copies cell's IsSelected onto each of its copies on adjoining faces. The cell itself is left
    /// as is, and an inner cell has no copies, so nothing changes for it.
    /// </summary>
    public void TouchSameCell(MapCell cell)
    {
        ConfigInfo info = new ConfigInfo(cell.PlaneIndex, cell.Index, cell.Type);
        List<ConfigInfo> sameList;
        this.GetCellSameCellList(info, out sameList);
       

        for (int i = 0; i < sameList.Count; i++)
        {
            var config = sameList[i];
            var sameCell = GetMapCell(config.planeIndex, config.cellIndex);
            sameCell.IsSelected = cell.IsSelected;
        }
    }
    /// <summary>
    /// True when both are the same MapCell object or cell1 is a copy of cell0 on an adjoining face,
    /// so that both show one physical cube cell.
    /// </summary>
    public bool IsSameCell(MapCell cell0, MapCell cell1)
    {
        if (cell0 == cell1)
        {
            return true;
        }

        List<MapCell> cellList;
        this.GetSameMapCellList(cell0, out cellList);
         for (int i = 0; i < cellList.Count; i++)
         {
            if (cell1 == cellList[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the MapCell objects of the copies only, not cell itself; the list is empty for a
    /// cell off the face edges.
    /// </summary>
    public void GetSameMapCellList(MapCell cell, out List<MapCell> cellList)
    {
        cellList = new List<MapCell>();
        ConfigInfo info = new ConfigInfo(cell.PlaneIndex, cell.Index, cell.Type);
        List<ConfigInfo> sameList;
        this.GetCellSameCellList(info, out sameList);

        for (int i = 0; i < sameList.Count; i++)
        {
            var config = sameList[i];
            var sameCell = GetMapCell(config.planeIndex, config.cellIndex);
            cellList.Add(sameCell);
        }
    }

    /// <summary>
    /// Applies the sign state to the cell and to all its copies, so the mark shows on every face
    /// that displays it.
    /// </summary>
    public void SameMapCellSign(MapCell cell, bool b)
    {
        List<MapCell> cellList = new List<MapCell>();
        cellList.Add(cell);
        
        ConfigInfo info = new ConfigInfo(cell.PlaneIndex, cell.Index, cell.Type);
        List<ConfigInfo> sameList;
        this.GetCellSameCellList(info, out sameList);

        for (int i = 0; i < sameList.Count; i++)
        {
            var config = sameList[i];
            var sameCell = GetMapCell(config.planeIndex, config.cellIndex);
            cellList.Add(sameCell);
        }


        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].SetIsSign(b);
        }
    }

    /// <summary>
    /// 传入要找的cell，返回一个cell列表
    /// </summary>
    /// <param name="info">传入这个找值</param>
    /// <param name="sameList">返回值</param>
    /// <returns></returns>
    public bool GetCellSameCellList(ConfigInfo info, out List<ConfigInfo> sameList)
    {
        // Returns the same cell's positions on adjoining faces in sameList: one entry for an edge
        // cell, two for a corner and none for an inner cell. Entries carry Type_null, and the bool
        // result is always false, so callers here read only the list.
        sameList = new List<ConfigInfo>();

        if (IsBoundaryCell(info))
        {
            // 边界左上角坐标等8个坐位置转换 为其他平面的 对应的位置！！！
            int max = ProjektMetrics.cellRow;
            int r = max, c = max;
            int index = info.cellIndex;
            int y = index / r; 
            int x = index % c;

            int curPlane = info.planeIndex;
            int maxRank = max - 1;

            #region 区分面，左上角坐标等其它8个坐标位置 为其他平面的 对应的位置
            // Face 1's edges meet faces 5, 6, 4 and 2 with coordinates lined up directly. With
            // cellRow 5, face 1 cell 0 (row 0, column 0) maps to face 5 index 20 (row 4, column 0)
            // and to face 4 index 4 (row 0, column 4).
            if (curPlane == 1)
            {
                //面01 对比
                // 01 - 05
                if (y == 0)
                {
                    int otherPlane = 5;
                    int otherYIndex = maxRank;
                    int otherXIndex = x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 01 - 06
                if (y == maxRank)
                {
                    int otherPlane = 6;
                    int otherYIndex = 0;
                    int otherXIndex = x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 01 - 04
                if (x == 0)
                {
                    int otherPlane = 4;
                    int otherYIndex = y;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 01 - 02
                if (x == maxRank)
                {
                    int otherPlane = 2;
                    int otherYIndex = y;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }

            // On face 2 the top and bottom edges meet a column of faces 5 and 6, so column x
            // becomes a row there; for face 5 it is reversed as maxRank - x.
            if (curPlane == 2)
            {
                //面02 对比
                // 02 - 05
                if (y == 0)
                {
                    int otherPlane = 5;
                    int otherYIndex = maxRank - x;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 02 - 06
                if (y == maxRank)
                {
                    int otherPlane = 6;
                    int otherYIndex = x;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 02 - 01
                if (x == 0)
                {
                    int otherPlane = 1;
                    int otherYIndex = y;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 02 - 03
                if (x == maxRank)
                {
                    int otherPlane = 3;
                    int otherYIndex = y;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }

            // Face 3 sits opposite face 1, so its top and bottom edges run reversed on faces 5 and
            // 6 as maxRank - x.
            if (curPlane == 3)
            {
                //面03 对比
                // 03 - 05
                if (y == 0)
                {
                    int otherPlane = 5;
                    int otherYIndex = 0;
                    int otherXIndex = maxRank - x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 03 - 06
                if (y == maxRank)
                {
                    int otherPlane = 6;
                    int otherYIndex = maxRank;
                    int otherXIndex = maxRank - x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 03 - 02
                if (x == 0)
                {
                    int otherPlane = 2;
                    int otherYIndex = y;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 03 - 04
                if (x == maxRank)
                {
                    int otherPlane = 4;
                    int otherYIndex = y;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }

            // Face 4 mirrors face 2: its top and bottom edges meet column 0 of faces 5 and 6,
            // reversed for face 6.
            if (curPlane == 4)
            {
                //面04 对比
                // 04 - 05
                if (y == 0)
                {
                    int otherPlane = 5;
                    int otherYIndex = x;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 04 - 06
                if (y == maxRank)
                {
                    int otherPlane = 6;
                    int otherYIndex = maxRank - x;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 04 - 03
                if (x == 0)
                {
                    int otherPlane = 3;
                    int otherYIndex = y;
                    int otherXIndex = maxRank;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 04 - 01
                if (x == maxRank)
                {
                    int otherPlane = 1;
                    int otherYIndex = y;
                    int otherXIndex = 0;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }

            // Each face 5 mapping is the inverse of the matching branch above, e.g. face 5 row
            // maxRank column x returns to face 1 row 0 column x; keeping the pairs inverse makes
            // the copies symmetric.
            if (curPlane == 5)
            {
                //面05 对比
                // 05 - 03
                if (y == 0)
                {
                    int otherPlane = 3;
                    int otherYIndex = 0;
                    int otherXIndex = maxRank - x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 05 - 01
                if (y == maxRank)
                {
                    int otherPlane = 1;
                    int otherYIndex = 0;
                    int otherXIndex = x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 05 - 04
                if (x == 0)
                {
                    int otherPlane = 4;
                    int otherYIndex = 0;
                    int otherXIndex = y;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 05 - 02
                if (x == maxRank)
                {
                    int otherPlane = 2;
                    int otherYIndex = 0;
                    int otherXIndex = maxRank - y;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }

            // Face 6 likewise inverts the bottom-edge mappings of faces 1 to 4, e.g. face 6 row 0
            // column x is face 1 row maxRank column x.
            if (curPlane == 6)
            {
                //面06 对比
                // 06 - 01
                if (y == 0)
                {
                    int otherPlane = 1;
                    int otherYIndex = maxRank;
                    int otherXIndex = x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 06 - 03
                if (y == maxRank)
                {
                    int otherPlane = 3;
                    int otherYIndex = maxRank;
                    int otherXIndex = maxRank - x;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 06 - 04
                if (x == 0)
                {
                    int otherPlane = 4;
                    int otherYIndex = maxRank;
                    int otherXIndex = maxRank - y;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
                // 06 - 02
                if (x == maxRank)
                {
                    int otherPlane = 2;
                    int otherYIndex = maxRank;
                    int otherXIndex = y;
                    int otherIndex = GetCellKeyByRowCol(otherYIndex, otherXIndex);
                    sameList.Add(new ConfigInfo(otherPlane, otherIndex, CellType.Type_null));
                }
            }
            #endregion
        }

        return false;
    }


}
