// The example's scene: does the engine's part. Builds the scene as the engine would load it (the
// objects, the prefabs and the fields that the scripts leave to the inspector), runs the frames, and
// turns typed lines into touches and button clicks. A click reaches its handler only while its button
// is active in the hierarchy and interactable, as on a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// tap takes a face from 1 to 6 and a cell from 0 to 63; level takes 1 up to the number of
    /// entries in the level list.
    /// </summary>
    public const string Commands = "mode 0|1, level N, tap P C, drag DX DY, pinch D, next, reset, levels, menu, back, sound, help, closehelp, show";

    public Game game;
    public CubeMaps cubeMap;
    public GameObject cubeMapRoot;
    GameObject mainUI, levelUI, playUI, resultUI, help, soundIcon;
    public Transform levelContent;
    public Text information;
    /// <summary>
    /// "levels" and "menu" each have a button on both the play and the result screen; Click takes
    /// the first of a command's buttons that can be clicked now.
    /// </summary>
    readonly Dictionary<string, List<(Button button, Action click)>> buttons = new Dictionary<string, List<(Button, Action)>>();

    /// <summary>Builds the scene, activates it (Awake) and runs the first frame (Start).</summary>
    public static GameScene Build()
    {
        // Clears the engine's object list, so Camera.main, Physics.Raycast and Engine.Frame see
        // only this scene.
        Engine.Reset();
        var s = new GameScene();
        var root = new GameObject("Scene");
        // Building under an inactive root holds back every Awake until the prefabs and inspector
        // fields are set; activating it at the end wakes the whole tree at once.
        root.SetActive(false);
        var scene = root.transform;

        Add<Camera>("Main Camera", scene).transform.localPosition = new Vector3(0, 0, -10);
        EventSystem.current = Add<EventSystem>("EventSystem", scene);
        var game = s.game = Add<Game>("Game", scene);
        game.gameObject.AddComponent<GameData>();
        game.touchControl = game.gameObject.AddComponent<TouchControl>();
        var managers = Add<MusicManager>("Managers", scene).gameObject;
        var ads = managers.AddComponent<AdsManager>();
        // The same object is the scene's and the game's cubeMapRoot and the touch control's cube.
        // The CubeMaps object under it holds the faces that tap and Show read as its first six
        // children.
        s.cubeMapRoot = game.cubeMapRoot = game.touchControl.cube = Make("CubeRoot", scene);
        s.cubeMap = game.cubeMap = Add<CubeMaps>("Cube", s.cubeMapRoot.transform);

        var prefabs = Make("Prefabs", scene);
        // The inactive parent keeps the templates from waking or updating, and hides their
        // colliders from Raycast.
        prefabs.SetActive(false);
        var cell = Add<MapCell>("Cell", prefabs.transform);
        cell.gameObject.AddComponent<Renderer>();
        cell.gameObject.AddComponent<BoxCollider>();
        var face = Add<SinglePlane>("Face", prefabs.transform);
        face.transform.localScale = new Vector3(1, 1, 0.01f);
        // By reflection, as the inspector would; a misspelt field name makes GetField return null
        // and SetValue throw.
        Set(face, "cellPrefab", cell);
        Set(s.cubeMap, "singlePlanePrefab", face);
        var level = new GameObject("Level", typeof(RectTransform));
        level.transform.SetParent(prefabs.transform);
        var levelCell = level.AddComponent<ScroViewCell>();
        Set(levelCell, "btn", level.AddComponent<Button>());
        Set(levelCell, "text", Add<Text>("Text", level.transform));

        var canvas = Make("Canvas", scene).transform;
        s.information = ads.information = Add<Text>("AdInformation", canvas);
        s.mainUI = game.mainUI = Make("MainUI", canvas);
        s.AddButton("mode 0", s.mainUI.transform, () => game.BeginGame(0));
        s.AddButton("mode 1", s.mainUI.transform, () => game.BeginGame(1));
        game.soundBtn = s.AddButton("sound", s.mainUI.transform, game.SoundClick);
        s.soundIcon = Add<Image>("Image", game.soundBtn.transform).gameObject;

        var levels = game.scroviewControl = Add<ScroViewControl>("LevelList", canvas);
        s.levelUI = levels.gameObject;
        levels.gameControl = game;
        levels.scrollRect = s.levelUI.AddComponent<ScrollRect>();
        var content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(levels.transform);
        s.levelContent = levels.scrollRect.content = (RectTransform)content.transform;
        Set(levels, "scroCellPrefab", levelCell);
        s.AddButton("back", levels.transform, levels.BackEvent);

        var play = (s.playUI = game.playUI = Make("PlayUI", canvas)).transform;
        game.passText = Add<Text>("Pass", play);
        s.AddButton("reset", play, game.ResetPlayPass);
        s.AddButton("levels", play, game.GoToScrollViewUI);
        s.AddButton("menu", play, game.GoToMainUIClick);
        s.AddButton("help", play, game.OpenHelp);
        s.help = Make("Help", play);
        Set(game, "helpNode", s.help.transform);
        Set(game, "startImg", Add<Image>("Start", s.help.transform));
        Set(game, "endImg", Add<Image>("End", s.help.transform));
        s.AddButton("closehelp", s.help.transform, game.CloseHelp);

        var result = (s.resultUI = game.resultUI = Make("ResultUI", canvas)).transform;
        game.tips = Add<Text>("Tips", result);
        game.nextBtn = s.AddButton("next", result, game.PlayNextPass);
        s.AddButton("levels", result, game.GoToScrollViewUI);
        s.AddButton("menu", result, game.GoToMainUIClick);
        game.mustSeeAds = Add<MustSeeAds>("MustSeeAds", canvas);

        // Awake runs depth first and skips the inactive Prefabs: each object's scripts in the
        // order added, then its children in the order attached.
        root.SetActive(true);
        Engine.Frame();
        return s;
    }

    /// <summary>One typed line: one input, one frame, then the status (or the cube, for show).</summary>
    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Reads word i as an integer in min..max inclusive. A missing, non-numeric or out-of-range
        // word throws FormatException, which gives the usage text with no frame run, as "tap 7 3"
        // does.
        int Arg(int i, int min, int max) => i < words.Length && int.TryParse(words[i], out var v) && min <= v && v <= max ? v : throw new FormatException();
        string note = null;
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "show":
                    return Show();
                case "mode":
                    // Arg allows only 0 or 1, so the key always exists; extra words are ignored.
                    note = Click(line, buttons["mode " + Arg(1, 0, 1)].ToArray());
                    break;
                case "level":
                    // Numbered from 1: "level 3" is the third child of the list's content. With an
                    // empty list the range is 1..0, so every number gives the usage text.
                    var button = levelContent.GetChild(Arg(1, 1, levelContent.childCount) - 1);
                    note = Click(line, (button.GetComponent<Button>(), button.GetComponent<ScroViewCell>().cellTouchEvent));
                    break;
                case "tap":
                    var cell = cubeMap.transform.GetChild(Arg(1, 1, 6) - 1).GetComponent<SinglePlane>().GetMapCell(Arg(2, 0, 63));
                    var p = Camera.main.WorldToScreenPoint(cell.transform.position);
                    // Touch runs its own frame, so these cases return before the frame at the end
                    // of Run.
                    Touch(new Touch { phase = TouchPhase.Ended, position = new Vector2(p.x, p.y) });
                    return Status();
                case "drag":
                    Touch(new Touch { phase = TouchPhase.Moved, position = Centre(0), deltaPosition = new Vector2(Arg(1, -10000, 10000), Arg(2, -10000, 10000)) });
                    return Status();
                case "pinch":
                    // The fingers start 200 pixels apart and each moves D/2 outward: "pinch 100"
                    // ends 300 apart and "pinch -100" ends 100 apart. "pinch -400" swaps them,
                    // leaving them 200 apart again.
                    var d = Arg(1, -10000, 10000) / 2f;
                    Touch(new Touch { phase = TouchPhase.Began, position = Centre(-100) }, new Touch { fingerId = 1, phase = TouchPhase.Began, position = Centre(100) });
                    Touch(new Touch { phase = TouchPhase.Moved, position = Centre(-100 - d) }, new Touch { fingerId = 1, phase = TouchPhase.Moved, position = Centre(100 + d) });
                    return Status();
                default:
                    // The whole trimmed line must be a registered command, so "closehelp" works
                    // but "menu x" is unknown.
                    if (!buttons.ContainsKey(line.Trim())) return "unknown command; commands: " + Commands;
                    note = Click(line.Trim(), buttons[line.Trim()].ToArray());
                    break;
            }
        }
        catch (FormatException)
        {
            return "usage: " + Commands;
        }
        // Lets the scripts' Update see the click before Status is read.
        Engine.Frame();
        return (note == null ? "" : note + " | ") + Status();
    }

    public string Status()
    {
        // The first screen whose own object is active wins, in this order, whatever the state of
        // its parents.
        var screen = mainUI.activeSelf ? "main" : levelUI.activeSelf ? "levels" : playUI.activeSelf ? "play" : resultUI.activeSelf ? "result" : "none";
        // help uses activeInHierarchy, so it reads off while the play screen holding it is hidden.
        return $"screen={screen} help={OnOff(help.activeInHierarchy)} pass={game.passText.text} next={OnOff(game.nextBtn.interactable)} "
            + $"sound={OnOff(!soundIcon.activeSelf)} ad={information.text} tip={game.tips.text}";
    }

    /// <summary>The six faces as 8x8 grids, read from each cell's renderer colour and mark.</summary>
    public string Show()
    {
        var faces = Enumerable.Range(0, 6).Select(i => cubeMap.transform.GetChild(i)).ToArray();
        var text = new StringBuilder();
        foreach (var face in faces)
            text.Append((face.GetComponent<SinglePlane>().PlaneIndex + ((face.rotation * new Vector3(0, 0, -1)).z < -0.001f ? " seen" : "")).PadRight(10));
        for (int r = 0; r < 8; r++)
        {
            text.AppendLine();
            foreach (var face in faces)
                text.Append(string.Concat(Enumerable.Range(r * 8, 8).Select(i => Mark(face.GetComponent<SinglePlane>().GetMapCell(i))))).Append("  ");
        }
        return text.AppendLine().Append("S start, E end, . empty, o open, x selected, * last move; only the cells of a seen face can be tapped").ToString();
    }

    static char Mark(MapCell cell)
    {
        var material = cell.GetComponent<Renderer>().material;
        // This texture name marks the last move, whatever the cell's colour.
        if (material.mainTexture?.name == "null 1_selpng") return '*';
        // The list index picks the letter in "SEox". Colours must match exactly, any other colour
        // gives '.', and if two types share a colour the first wins.
        var colours = new[] { CellType.Type_start, CellType.Type_end, CellType.Type_canUse }.Select(t => ProjektMetrics.GetColorByCellType(t))
            .Append(ProjektMetrics.GetColorByCellType(CellType.Type_canUse, true)).ToList();
        var i = colours.IndexOf(material.color);
        return i < 0 ? '.' : "SEox"[i];
    }

    string Click(string name, params (Button button, Action click)[] candidates)
    {
        // The handler is called directly; the button only decides whether it runs. When no button
        // qualifies, the default tuple has a null click.
        var target = candidates.FirstOrDefault(c => c.button.gameObject.activeInHierarchy && c.button.interactable);
        if (target.click == null) return name + ": not clickable now";
        target.click();
        return null;
    }

    static string OnOff(bool on) => on ? "on" : "off";

    /// <summary>
    /// On the stub's 1080 by 1920 screen, Centre(0) is (540, 960).
    /// </summary>
    static Vector2 Centre(float dx) => new Vector2(Screen.width / 2f + dx, Screen.height / 2f);

    static void Touch(params Touch[] touches)
    {
        Input.touches = touches;
        Engine.Frame();
        // Cleared so that the next frame does not see the same touches again.
        Input.touches = new Touch[0];
    }

    Button AddButton(string command, Transform parent, Action click)
    {
        var button = Add<Button>(command, parent);
        if (!buttons.ContainsKey(command)) buttons[command] = new List<(Button, Action)>();
        buttons[command].Add((button, click));
        return button;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

    static GameObject Make(string name, Transform parent)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        return g;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
