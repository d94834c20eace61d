/*
 * Stores the sound setting and game progress in PlayerPrefs. Each mode keeps its own highest
 * unlocked stage number, and CompletePoints only moves it forward and only within the mode's stage
 * count.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    string GetSoundKey()
    {
        return "sound";
    }

    public int GetSoundState()
    {
        // Returns 1 when the key has never been written.
        return PlayerPrefs.GetInt(GetSoundKey(),1);
    }

    public void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(),type);
    }
    string GetDataKey(GameMode mode)
    {
        if(mode == GameMode.GameMode_001)
        {
            return "CompletePoints";
        }
        else
        {
            return "CompletePoints002";
        }
    }

    /// <summary>
    /// 自动跳转被用作真正的最高关卡
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public int GetSavePassId(GameMode mode)
    {
        return PlayerPrefs.GetInt(GetDataKey(mode),1);
    }

    /// <summary>
    /// Example: with a saved value of 5 and 333 stages, finishing stage 6 saves 6 and returns true,
    /// while stage 5, 3 or 334 leaves the save unchanged and returns false.
    /// </summary>
    public bool CompletePoints(GameMode mode, int curPlayPassId)
    {
        int maxPassId = GetSavePassId(mode);
        int totalSize = ProjektMetrics.GetTotalPassSize(mode);
        if (maxPassId<curPlayPassId && curPlayPassId<= totalSize)
        {
            PlayerPrefs.SetInt(GetDataKey(mode), curPlayPassId);
            return true;
        }
        return false;
    }


    public void OpenAll()
    {
    }
}
