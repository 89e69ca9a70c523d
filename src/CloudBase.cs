using UnityEngine;

/// <summary>
/// Backend interface CloudMgr uses; every call does nothing by default, and IsLogin is false.
/// </summary>
public class CloudBase : MonoBehaviour {
    public virtual void Init()
    {
    }
    public virtual bool IsLogin()
    {
        return false;
    }
    /// <summary>
    /// 로그인.
    /// </summary>
    public virtual void Login()
    {
    }
    /// <summary>
    /// 랭킹 보기
    /// </summary>
    public virtual void ShowRanking()
    {
    }
    /// <summary>
    /// 업적 보기.
    /// </summary>
    public virtual void ShowAchievement()
    {  
    }

    /// <summary>
    /// 점수 등록.
    /// </summary>
    /// <param name="_score"></param>
    public virtual void SetScore(long _score)
    {
    }
    /// <summary>
    /// 업적 설치.
    /// </summary>
    /// <param name="_achievement"></param>
    public virtual void SetAchievement(string _achievement, float _percent = 100f)
    {
    }
    /// <summary>
    /// 업적 불러오기
    /// </summary>
    public virtual void LoadAchievements()
    {
    }
    /// <summary>
    /// 점수 불러오기.
    /// </summary>
    public virtual void LoadScore()
    {
    }
    /// <summary>
    /// 점수 리스트 불러오기.
    /// </summary>
    public virtual void LoadScoreList()
    {
    }
    /// <summary>
    /// 순위 와 점수 받음.
    /// </summary>
    /// <param name="_rank"></param>
    /// <param name="_score"></param>
    public virtual void ReceivePlayerScore(long _rank, long _score)
    {
    }

    public virtual void WriteData()
    {
    }
    public virtual void ReadData()
    {
    }
}
