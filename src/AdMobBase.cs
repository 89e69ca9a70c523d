using UnityEngine;

/// <summary>
/// Base ad controller; platform subclasses override the calls they support and the rest do nothing.
/// </summary>
public class AdMobBase : MonoBehaviour {

    /// <summary>
    /// 초기화.
    /// </summary>
    public virtual void Init()
    {

    }
    /// <summary>
    /// Default reports the banner as shown.
    /// </summary>
    public virtual bool IsShow()
    {
        return true;
    }
	/// <summary>
    /// 오픈.
    /// </summary>
	public virtual void Open()
    {

    }



    /// <summary>
    /// 오픈.
    /// </summary>
	public virtual void OpenPopup()
    {

    }
    /// <summary>
    /// 닫기.
    /// </summary>
    public virtual void Close()
    {
        
    }

	void Start () {
	}

	void Update () {
	}
}
