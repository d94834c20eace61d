using UnityEngine;

public class MustSeeAds : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 1：提示，2：刷新
    /// </summary>
    /// <param name="type"></param>
    public void Open(AdsType type)
    {
        SeeAdsEvent(type);
    }

    public void Close()
    {
        transform.gameObject.SetActive(false);
    }

    public void SeeAdsEvent(AdsType type)
    {
        AdsManager.Instance.PlayAds(type);
        Close();
    }


}
