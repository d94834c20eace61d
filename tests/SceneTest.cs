/*
 * Gives every test a fresh game. The constructor moves into a new temporary folder, sends the
 * error stream to log and builds the scene, and Dispose moves back and deletes the folder.
 * Parallel runs are off because the working folder and the error stream are shared by the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the scene that the example builds, in an empty working folder (no saved
/// PlayerPrefs), with the game's log captured.</summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can return to this folder before deleting the temporary one.
    /// </summary>
    readonly string home = Directory.GetCurrentDirectory();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter log = new StringWriter();
    protected GameScene s;

    protected SceneTest()
    {
        Directory.SetCurrentDirectory(folder);
        Console.SetError(log);
        s = GameScene.Build();
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        Directory.Delete(folder, true);
    }

    protected Game Game => s.game;
    protected string Info => s.information.text;
    protected SinglePlane Face(int plane) => s.cubeMap.transform.GetChild(plane - 1).GetComponent<SinglePlane>();
    protected MapCell Cell(int plane, int index) => Face(plane).GetMapCell(index);
    protected IEnumerable<MapCell> Cells => Enumerable.Range(1, 6).SelectMany(p => Enumerable.Range(0, 64).Select(i => Cell(p, i)));
    protected IEnumerable<MapCell> OfType(CellType type) => Cells.Where(c => c.Type == type);

    /// <summary>
    /// Finds a non-public instance or static field; for a static field, pass null as the target and
    /// give the type.
    /// </summary>
    protected static T Field<T>(object target, string name, Type type = null) =>
        (T)(type ?? target.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(target);

    /// <summary>Turns the cube so that the cell's face looks at the camera, then touches the cell.</summary>
    protected string Tap(MapCell cell)
    {
        var q = Face(cell.PlaneIndex).transform.localRotation;
        // Negating x, y and z of a unit quaternion gives its inverse, so the cube's turn cancels
        // the face's own turn.
        q.x = -q.x;
        q.y = -q.y;
        q.z = -q.z;
        s.cubeMapRoot.transform.localEulerAngles = Vector3.zero;
        s.cubeMap.transform.localRotation = q;
        return s.Run($"tap {cell.PlaneIndex} {cell.Index}");
    }

    /// <summary>The level as a player taps it: a knight's path from the start through each open
    /// cell (or one of its twins), then to an end cell. Tries the cell with fewest onward moves first.</summary>
    protected List<MapCell> Path()
    {
        // Node 0 holds the start cells, and each open cell forms one node with its twins, skipping
        // cells already grouped as twins. The last node holds all end cells.
        var nodes = new List<List<MapCell>> { OfType(CellType.Type_start).ToList() };
        foreach (var cell in OfType(CellType.Type_canUse).Where(c => !nodes.Any(n => n.Contains(c))))
        {
            s.cubeMap.GetSameMapCellList(cell, out var twins);
            nodes.Add(twins.Prepend(cell).ToList());
        }
        nodes.Add(OfType(CellType.Type_end).ToList());
        int last = nodes.Count - 1;
        // step[i, j] is the cell in node j that a knight can reach from the first cell of node i,
        // or null. No move leaves the end or returns to the start.
        var step = new MapCell[last + 1, last + 1];
        for (int i = 0; i < last; i++)
            for (int j = 1; j <= last; j++)
                step[i, j] = nodes[j].FirstOrDefault(c => s.cubeMap.GetIsCanMoveToCell(nodes[i][0], c));
        var path = new List<int> { 0 };
        int Onward(int from) => Enumerable.Range(1, last).Count(j => !path.Contains(j) && step[from, j]);
        bool Walk()
        {
            // Once path holds last entries, every middle node has been placed, and the walk
            // succeeds only if the end is reachable.
            if (path.Count == last) return step[path[^1], last];
            // Tries the candidates with the fewest onward moves first; ToList fixes that order
            // before the recursion changes path.
            foreach (var j in Enumerable.Range(1, last - 1).Where(j => !path.Contains(j) && step[path[^1], j]).OrderBy(Onward).ToList())
            {
                path.Add(j);
                if (Walk()) return true;
                path.RemoveAt(path.Count - 1);
            }
            return false;
        }
        Assert.True(Walk(), "no knight's path through the level");
        // Turns node indices into cells: path 0, 2, 1 with last 3 gives start, step[0, 2], step[2,
        // 1], step[1, 3].
        return path.Append(last).Zip(path.Append(last).Skip(1), (i, j) => step[i, j]).Prepend(nodes[0][0]).ToList();
    }

    protected void Play(int level)
    {
        s.Run("mode 0");
        Assert.Contains("screen=play", s.Run("level " + level));
    }

    protected string Finish()
    {
        string status = null;
        // The start needs no tap, so it is skipped; the method returns the status after the final
        // tap.
        foreach (var cell in Path().Skip(1))
            status = Tap(cell);
        return status;
    }
}
