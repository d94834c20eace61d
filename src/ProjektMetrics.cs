/*
 * Holds shared game constants and lookups: the stage count per mode, the grid side length used to
 * size each plane, and the mapping from a cell's type and selection to a display color. That
 * mapping goes through an intermediate ColorType.
 */
using UnityEngine;

public enum ColorType
{
    Type_start,
    Type_end,
    Type_null,
    Type_canUseNotSel,
    Type_canUseSel,

}

/// <summary>
/// A plain value holder that pairs a plane index with three rotation angles.
/// </summary>
public struct PlaneAngles
{
    public int planeIndex;
    public float xAngle;
    public float yAngle;
    public float zAngle;

    public PlaneAngles(int _planeIndex, float x, float y, float z)
    {
        planeIndex = _planeIndex;
        xAngle = x;
        yAngle = y;
        zAngle = z;
    }
}

public static class ProjektMetrics
{
    public static int GetTotalPassSize(GameMode mode)
    {
        if(mode == GameMode.GameMode_001)
        {

            // Both modes report 333 stages.
            return 333;
        }
        else
        {
            return 333;
        }
    }

	/// <summary>
	/// This is the side length of a plane's square grid, so each plane holds cellRow * cellRow = 64
	/// cells.
	/// </summary>
	public const int cellRow = 8;
    public static Color GetColorByCellType(CellType type,bool isSel = false)
    {
        if(type == CellType.Type_start)
        {
            return GetColorByType(ColorType.Type_start);
        }
        else if(type == CellType.Type_end)
        {
            return GetColorByType(ColorType.Type_end);
        }
        else if(type == CellType.Type_null)
        {
            return GetColorByType(ColorType.Type_null);
        }
        else if (type==CellType.Type_canUse)
        {
            // Selection only changes the color of canUse cells; the other types ignore isSel.
            if (isSel)
            {
                return GetColorByType(ColorType.Type_canUseSel);
            }
            else
            {
                return GetColorByType(ColorType.Type_canUseNotSel);
            }
        }
        // Any other value falls back to the empty-cell color.
        return GetColorByType(ColorType.Type_null);
    }


    public static Color GetColorByType(ColorType type)
    {
        if (type == ColorType.Type_start)
        {
            return Color.red;
        }
        else if (type == ColorType.Type_end)
        {
            return Color.green;
        }
        else if (type == ColorType.Type_null)
        {
            return Color.blue;
        }
        else if (type == ColorType.Type_canUseNotSel)
        {
            return Color.white;

        }
        else if (type == ColorType.Type_canUseSel)
        {
            // Dividing by 255 gives components of about 0.341, 0.345 and 0.337 with alpha 1, a
            // dark gray.
            return new Color(87,88,86,255) / 255;



        }

        return Color.blue;

    }
    /// <summary>
    /// 底部功能的切换，旋转按钮会浮空，只影响UI--功能弱化
    /// </summary>
    public static void HandlePlaneRotate()
    {
    }

}
