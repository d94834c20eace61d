/*
 * Builds and refreshes the stage-select scroll list. InitScrollUI must run once before
 * UpdateScrollCells. It creates one ScroViewCell per stage of the larger mode. UpdateScrollCells
 * then hides cells past the current mode's stage count, opens those up to the saved highest stage,
 * and can scroll that stage into view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScroViewControl : MonoBehaviour {

    [SerializeField]
    private ScroViewCell scroCellPrefab;

    public ScrollRect scrollRect;
    public Game gameControl;

    private List<ScroViewCell> cellList;
    // Use this for initialization

    void Awake()
    {

    }
    void Start () {

        
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    ScroViewCell GetCell(int index)
    {
        ScroViewCell cell = GameObject.Instantiate(scroCellPrefab);
        cell.transform.SetParent(scrollRect.content.transform);
        // SetParent keeps the world transform by default, which can change local scale under a
        // scaled canvas, so the scale is reset to 1.
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        return cell;
    }

    public void InitScrollUI()
    {
        cellList = new List<ScroViewCell>();
        int totalSize1 = ProjektMetrics.GetTotalPassSize(GameMode.GameMode_001);
        int totalSize2 = ProjektMetrics.GetTotalPassSize(GameMode.GameMode_002);
        // The list is sized for the larger mode so the same cells serve both, and
        // UpdateScrollCells hides the extras.
        int totalSize = Mathf.Max(totalSize1,totalSize2);
        
        for (int i = 0; i < totalSize; i++)
        {
            ScroViewCell cell = GetCell(i);
            cell.PassId = i + 1;
            cell.IsOpen = false;
            cell.gameControl = this.gameControl;
            cellList.Add(cell);
        }


    }
    public void UpdateScrollCells(bool isChangePos)
    {

       


        GameMode mode = gameControl.GetGameMode();

        int totalSize = ProjektMetrics.GetTotalPassSize(mode);
        int maxPassID = gameControl.Gamedata.GetSavePassId(mode);
        // i is the 1-based stage number, matching the PassId set in InitScrollUI.
        int i = 1;
        foreach (var cell in cellList)
        {
            if (totalSize < i)
            {
                cell.gameObject.SetActive(false);
            }
            else
            {
                cell.gameObject.SetActive(true);
                SetScrollCellState(cell, i, maxPassID);
            }
            i++;
        }


        if(isChangePos)
        { 
           GetPosByPassId(maxPassID);
        }



       }

    /// <summary>
    ///修改状态
    /// </summary>
    void SetScrollCellState(ScroViewCell cell,int passId,int max)
    {
        bool tempIsOpen = false;
        // Example: with a saved highest stage of 5, stages 1 to 5 are open and stage 6 onward is
        // grayed.
        if(passId <= max)
        {
            tempIsOpen = true;
        }
        cell.IsOpen = tempIsOpen;

    }

    /// <summary>
    /// 修改滚动视图的位置 ，应该在显示的时候被系统修调用一次
    /// </summary>
    Vector3 GetPosByPassId(int passId)
    {
        float screenHeight = Screen.height;

        Vector3 pos = Vector3.zero;


        Vector2 cellSize = new Vector2(128,128);
        int columnSize = 3;
        int spaceValue = 80;
        
        int row = (passId - 1) /columnSize;
        // These sizes must match the content's grid layout. Example: stage 40 is row 13, giving
        // 1728 + 1040 = 2768, and subtracting half of a 1920-pixel screen leaves 1808. Stage 10
        // comes out negative and clamps to 0, the top.
        float yValue = (int)(cellSize.y * (row + 0.5f)) + row * spaceValue;
        //浮动距离
        yValue -= screenHeight* 0.5f;
        yValue = Mathf.Max(yValue,0);

        var tempScrollContent= scrollRect.content.GetComponent<RectTransform>();

        Vector2 pos2 = tempScrollContent.anchoredPosition;
        pos2.y = yValue;
        tempScrollContent.anchoredPosition = pos2;

        return pos;
    }

    public void BackEvent()
    {
        gameControl.GoToMainUI();
    }
}
