/*
 * Runs the game's screen flow and the player's input on the cube. Awake wires the cube to this
 * controller and builds it, then SetGameState switches panels for the main menu, pass list, play
 * and result screens; entering play regenerates the cube for the current pass. During play,
 * finished taps are raycast onto cells, and CellClickEvent extends or undoes the path held in
 * clickList after asking the cube whether a jump is allowed. A finished pass goes through
 * FinishPass to the result screen, and the sound setting and completion are stored through
 * GameData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Selects the step-count table that CubeMaps.RandomData uses; BeginGame maps button type 0 to
/// GameMode_001 and any other value to GameMode_002.
/// </summary>
public enum GameMode
{
    GameMode_001,
    GameMode_002,
}
/// <summary>
/// Screens handled by SetGameState, each showing its own panel and hiding the others.
/// </summary>
public enum GameState
{
    GameState_mainUI,
    GameState_scrollUI,
    GameState_playUI,
    GameState_resultUI,
}
public class Game : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance; reads made before Awake runs see null.
    /// </summary>
    public static Game Instance;

    public CubeMaps cubeMap;

    private GameData gamedata;

    /// <summary>
    /// 1-based pass number; PlayPass sets it, and entering the play state builds the cube from it.
    /// </summary>
    private int curPassId = 1;
    private GameState state;
    /// <summary>
    /// When true, the next entry to the pass list calls UpdateScrollCells with isBegin true;
    /// SetGameState clears the flag afterwards and BeginGame sets it again.
    /// </summary>
    private bool isChangeScroll = true;


    public GameObject mainUI;
    public ScroViewControl scroviewControl;
    public GameObject playUI;
    public GameObject resultUI;

    //下方是控件 
    public Button nextBtn;
    public Button soundBtn;
    public Text passText;


    public TouchControl touchControl;
    public GameObject cubeMapRoot;


    [SerializeField]
    private Transform helpNode;
    [SerializeField]
    private Image startImg;
    [SerializeField]
    private Image endImg;

    // 必须观看广告覆盖面板
    public MustSeeAds mustSeeAds;

    public Text tips;

    private GameMode gameMode;

    // help panel
    public void OpenHelp()
    {
        helpNode.gameObject.SetActive(true);
    }
    public void CloseHelp()
    {
        helpNode.gameObject.SetActive(false);
    }


    /// <summary>
    /// Cells the player has chosen, in order; the last one is where the next move starts.
    /// CellClickEvent does nothing while the list is empty, so the first cell must be added through
    /// PushStartCell or PushCell.
    /// </summary>
    private List<MapCell> clickList = new List<MapCell>();
    

    public void PushStartCell(MapCell cell)
    {
        PushCell(cell);
        UpdateSignCell();
    }

    public void PushCell(MapCell cell)
    {
        clickList.Add(cell);
        UpdateSignCell();
    }

    public void RemoveCell(MapCell cell)
    {
        // The sign is cleared first, because after removal the cell is no longer last or
        // second-last, and UpdateSignCell would not touch it.
        cubeMap.SameMapCellSign(cell, false);
        clickList.Remove(cell);
        UpdateSignCell();
    }

    /// <summary>
    /// Keeps the sign on the newest chosen cell only: it signs the last entry and its copies, and
    /// clears the one before, each only when it is a Type_canUse cell. E.g. after pushing A then B,
    /// B is signed and A is cleared.
    /// </summary>
    void UpdateSignCell()
    {
        int size = clickList.Count;
        if (0 < size)
        {
            var cell = clickList[size - 1];
            if(cell.Type == CellType.Type_canUse)
            {
                cubeMap.SameMapCellSign(cell, true);
            }

            if(2 <= size)
            {
                var cell2 = clickList[size - 2];
                if (cell2.Type == CellType.Type_canUse)
                {
                    cubeMap.SameMapCellSign(cell2, false);
                }
            }
        }
    }

    public GameMode GameMode
    {
        get { return gameMode; }
    }

    public GameData Gamedata
    {
        get { return gamedata; }
    }

    public GameState GetGameState()
    {
        return state;
    }

    /// <summary>
    /// Plays the click before toggling; a stored 0 becomes 1 and any other value becomes 0.
    /// </summary>
    public void SoundClick()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);
        int isopen = gamedata.GetSoundState();
        int bresult = 0;
        if(isopen == 0)
        {
            bresult = 1;
        }
        gamedata.SetSoundState(bresult);
        UpdateSoundBtnState();
    }

    /// <summary>
    /// A stored 0 means sound off: the button's Image child is shown and IsPlaySound is set false,
    /// while any other value hides it and sets IsPlaySound true.
    /// </summary>
    public void UpdateSoundBtnState()
    {
        int isopen = gamedata.GetSoundState();
        GameObject obj = soundBtn.transform.Find("Image").gameObject;
        bool b = false;
        if (isopen == 0)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
            b = true;
        }
        MusicManager.Instance.IsPlaySound = b;
    }

    public GameMode GetGameMode()
    {
        return gameMode;
    }

    // Use this for initialization
    void Awake () {
        // Order matters here. GameData is fetched before OpenAll uses it, and cubeMap.gameControl
        // is set before InitInfo because InitInfo hands it to each face; GoToMainUI then hides the
        // cube until play begins.
        Instance = this;
        state = GameState.GameState_mainUI;
        touchControl = GetComponent<TouchControl>();
        gamedata = GetComponent<GameData>();
        gamedata.OpenAll();
        scroviewControl.InitScrollUI();
       
        cubeMap.gameControl = this;
        cubeMap.InitInfo();
        GoToMainUI();

        startImg.color = ProjektMetrics.GetColorByCellType(CellType.Type_start);
        endImg.color = ProjektMetrics.GetColorByCellType(CellType.Type_end);

        CloseHelp();
    }

    /// <summary>
    /// Stores the state and shows only that screen's panels. The ad panel is closed on every screen
    /// except results, so a panel opened by FinishPass stays up over the result screen.
    /// </summary>
    void SetGameState(GameState _state)
    {
        this.state = _state;
        switch (state)
        {
            case GameState.GameState_mainUI:
                this.mainUI.SetActive(true);
                this.scroviewControl.transform.gameObject.SetActive(false);
                this.playUI.SetActive(false);
                this.resultUI.SetActive(false);
                this.cubeMap.gameObject.SetActive(false);

                this.mustSeeAds.Close();
                break;
            case GameState.GameState_scrollUI:
                this.mainUI.SetActive(false);
                this.scroviewControl.transform.gameObject.SetActive(true);
                this.UpdateScroViewState(this.isChangeScroll);
                this.isChangeScroll = false;
                this.playUI.SetActive(false);
                this.resultUI.SetActive(false);
                this.cubeMap.gameObject.SetActive(false);


                this.mustSeeAds.Close();
                break;
            case GameState.GameState_playUI:
                // Entering play starts a fresh pass: the path is emptied, the cube is regenerated
                // for curPassId, the counter shows current/total, and the cube root is turned back
                // to zero rotation. Help opens by itself only on pass 1.
                this.clickList.Clear();
                if (curPassId == 1)
                {
                    OpenHelp();
                }
                else
                {
                    CloseHelp();
                }

                AdsManager.Instance.Ready();        //加载广告

                this.mainUI.SetActive(false);
                this.scroviewControl.transform.gameObject.SetActive(false);
                this.playUI.SetActive(true);
                this.resultUI.SetActive(false);
                this.cubeMap.gameObject.SetActive(true);
                this.cubeMap.RandomData(this.gameMode, curPassId);
                this.passText.text = curPassId + "/" + ProjektMetrics.GetTotalPassSize(this.GameMode);
                this.touchControl.ResetInfo();
                this.cubeMapRoot.transform.localEulerAngles = new Vector3(0, 0, 0);


                this.mustSeeAds.Close();
                break;
            case GameState.GameState_resultUI:
                this.mainUI.SetActive(false);
                this.scroviewControl.transform.gameObject.SetActive(false);
                this.playUI.SetActive(false);
                this.resultUI.SetActive(true);
                this.cubeMap.gameObject.SetActive(true);

                tips.text = Tips.GetTips();
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    void Start () {
        this.UpdateSoundBtnState();
    }

    // Update is called once per frame
    void Update () {


        // Only a single-finger touch counts, at the moment it ends and only when it is not over a
        // UI element.
        Vector3 touchPos = Vector3.zero;
        bool isTouch = false;
        if (Input.touchCount == 1)
        {
            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Ended)
                {
                    touchPos = new Vector3(touch.position.x, touch.position.y, 0);
                    isTouch = true;
                }
            }
        }

        // Taps act only in the play state, and the ray from the main camera must hit a collider
        // carrying a MapCell.
        if (isTouch && state == GameState.GameState_playUI)
        {
            Ray ray = Camera.main.ScreenPointToRay(touchPos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                var hitGobj = hit.transform;
                MapCell cell = hitGobj.GetComponent<MapCell>();
                if (cell)
                {
                    CellClickEvent(cell);
                }
            }
        }
    }

    public void CellClickEvent(MapCell toCell)
    {
        // With an empty path nothing happens, and a tap on the start cell is ignored. A tap on a
        // Type_canUse cell undoes the last step when that cell, or a copy of it, is last and
        // selected; it adds a step when the cell is unselected and a knight jump away. A tap on
        // the end cell runs the finish check.
        int size = clickList.Count;
        Debug.Log("clickList size: " + size);

        if (0 < size)
        {
            var fromCell = clickList[size - 1];


            if(toCell.Type == CellType.Type_start)
            {
                return;
            }

            if (toCell.Type == CellType.Type_canUse)
            {

                Debug.Log("tocell sel : " + toCell.IsSelected);

                if (cubeMap.IsSameCell(fromCell, toCell)
                    && toCell.IsSelected)
                {
                    Debug.Log(string.Format("返回上一步：{0} ，{1} ", fromCell.Index, toCell.Index));
                    // Undo removes the last entry, deselects the tapped cell and then copies that
                    // state to its copies on other faces.
                    RemoveCell(fromCell);
                    toCell.IsSelected = false;
                    cubeMap.TouchSameCell(toCell);

                    MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);
                }
                else
                {
                    if (!toCell.IsSelected)
                    {
                        Debug.Log("tocell sel 1: ");
                        if (cubeMap.GetIsCanMoveToCell(fromCell, toCell))
                        {
                            Debug.Log("tocell sel 2: ");
                            toCell.IsSelected = true;
                            cubeMap.TouchSameCell(toCell);

                            PushCell(toCell);

                            MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);

                        }
                    }
                }


            }else if (toCell.Type == CellType.Type_end)
            {
                // 检测是否成功
                CheckIsFinish();
                MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);
            }

        }
    }

    // 选择模式
    public void BeginGame(int type)
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);
        this.isChangeScroll = true;

        if (type == 0)
        {
            this.gameMode = GameMode.GameMode_001;
        }else
        {
            this.gameMode = GameMode.GameMode_002;
        }

        SetGameState(GameState.GameState_scrollUI);
    }

    public void GoToMainUIClick()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);
        GoToMainUI();
    }
    public void GoToMainUI()
    {
        SetGameState(GameState.GameState_mainUI);
    }

    public void GoToScrollViewUI()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);
        SetGameState(GameState.GameState_scrollUI);
    }

    public void ResetPlayPass()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_refresh);
        // Replays the same pass; RandomData reseeds from the pass number, so the layout repeats.
        PlayPass(curPassId);
    }

    public void GotoGameResult()
    {
        SetGameState(GameState.GameState_resultUI);
    }

    public void PlayNextPass()
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_btn);
        int total = ProjektMetrics.GetTotalPassSize(this.GameMode);
        // At the last pass this does nothing beyond the click sound.
        if (curPassId < total)
        {
            PlayPass(curPassId + 1);
        }
    }

    public void PlayPass(int passId)
    {
        this.curPassId = passId;
        SetGameState(GameState.GameState_playUI);
    }

    /// <summary>
    /// Asks the cube whether every face is finished and, if so, runs FinishPass; returns the result
    /// either way.
    /// </summary>
    public bool CheckIsFinish()
    {
        bool isFinish = cubeMap.CheckIsFinish();
        // 如果成功
        if (isFinish)
        {
            FinishPass();
        }
        return isFinish;
    }

    void FinishPass()
    {
        Debug.Log("FinishPass");
        // Records completion for the current mode, passing curPassId + 1.
        gamedata.CompletePoints(gameMode, curPassId + 1);

        if (curPassId < ProjektMetrics.GetTotalPassSize(this.GameMode))
        {
            this.nextBtn.interactable = true;

            // Ads open from pass 2 onward but not after the last pass. Passes divisible by 3 get
            // the full-screen video and others the interstitial, e.g. 2 interstitial, 3 video, 4
            // and 5 interstitial, 6 video.
            if (2 <= curPassId)
            {
                if (curPassId % 3 != 0)
                {
                    mustSeeAds.Open(AdsType.AdsType_Intersititial);
                }
                else
                {
                    mustSeeAds.Open(AdsType.AdsType_fullScreenVideoAd);

                }
            }

        }
        else
        {
            // After the last pass, the next button is disabled and no ad opens.
            this.nextBtn.interactable = false;
        }


        GotoGameResult();
    }

    void UpdateScroViewState(bool isBegin)
    {
        this.scroviewControl.UpdateScrollCells(isBegin);
    }

    // 点击球的回调
    public void TouchEventCallBack(MapCell clickCell)
    {
        // Copies the clicked cell's selection to its copies on other faces, then checks whether
        // the pass is finished.
        this.cubeMap.TouchSameCell(clickCell);
        CheckIsFinish();
    }


}
