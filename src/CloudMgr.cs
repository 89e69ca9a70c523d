/*
 * Runs the game's cloud features through one provider component and a queue of CloudState steps.
 * Login, SaveData, LoadData and GameResult clear the queue, fill it, start the first step and
 * remove it; provider callbacks then call UpdateAction_Success to start the next step or
 * UpdateAction_Failed to drop the rest and close the loading image. Init has the provider fill the
 * achievement dictionary that GameResult and SetAchievement read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloudMgr : MonoBehaviour {
    // Attribute...
    static CloudMgr     m_instance = null;

    CloudBase           m_cloudBase = null;
    /// <summary>
    /// Keyed by achievement id and kept in sorted key order, which is the order GameResult queues
    /// unlocks in.
    /// </summary>
    SortedDictionary<string, AchievementCloud>   m_achievementList = new SortedDictionary<string, AchievementCloud>();

    public long playerRank  = 0;
    public long playerScore = 0;

    List< CloudState >  m_ActionList = new List< CloudState >();

    // Operation...
    // Getter & Setter...
    static public CloudMgr Instance
    {
        get
        {
            if( null == m_instance)
            {
                GameObject obj = new GameObject("CloudMgr");
                DontDestroyOnLoad( obj );
                // AddComponent runs Awake at once, so the provider exists before Instance returns;
                // the object survives scene loads.
                m_instance = obj.AddComponent<CloudMgr>();
            }
            return m_instance;
        }
    }
    public SortedDictionary<string, AchievementCloud>   getAchievementList
    {
        get {return m_achievementList;}
    }
    public CloudBase getCloudBase
    {
        get {return m_cloudBase;}
    }

    public void Init()
    {
        m_cloudBase.Init();
    }
    /// <summary>
    /// 로그인.
    /// </summary>
    public void Login()
    {
        m_ActionList.Clear();
        // After a successful connection, UpdateAction_Success runs the achievement load and the
        // queue is left empty.
        m_ActionList.Add( new Cloud_login() );
        m_ActionList.Add( new Cloud_LoadAchievement() );

        // A step is removed only after ActionLogic returns, so its completion callback must come
        // later; during the call, index 0 is still that same step.
        m_ActionList[0].ActionLogic();
        m_ActionList.RemoveAt(0);

    }


    /// <summary>
    /// 데이터 저장
    /// </summary>
    public void SaveData()
    {
        if (m_cloudBase.IsLogin() == false)
        {
            return;
        }
        m_ActionList.Clear();
        m_ActionList.Add(new Cloud_SaveData());
        m_ActionList[0].ActionLogic();
        m_ActionList.RemoveAt(0);
    }

    /// <summary>
    /// 데이터 불러오기.
    /// </summary>
    public void LoadData()
    {
        if (m_cloudBase.IsLogin() == false)
        {
            return;
        }
        // The loading image stays up until a callback empties or clears the queue.
        UIMsgBoxMgr.Instance.OpenLoadingImg();
        m_ActionList.Clear();
        m_ActionList.Add(new Cloud_LoadData());
        m_ActionList[0].ActionLogic();
        m_ActionList.RemoveAt(0);
    }
    /// <summary>
    /// 업적 보기.
    /// </summary>
    public void ShowAchievement()
    {
        if( m_cloudBase.IsLogin() == false )
        {
            // When logged out the request only starts a login; the UI is not opened afterwards.
            m_cloudBase.Login();
        }
        else
        {
            m_cloudBase.ShowAchievement();
        }
    }
    /// <summary>
    /// 랭킹 보기.
    /// </summary>
    public void ShowRanking()
    {
        if( m_cloudBase.IsLogin() == false )
        {
            m_cloudBase.Login();
        }
        else
        {
            m_cloudBase.ShowRanking();
        }
    }

    /// <summary>
    /// 점수 등록.
    /// </summary>
    /// <param name="_score"></param>
    public void SetScore(int _score)
    {
        if( m_cloudBase.IsLogin() == false )
            return;
        m_cloudBase.SetScore(_score);
    }
    /// <summary>
    /// 업적 등록.
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_percent"></param>
    public void SetAchievement( string _key, float _percent )
    {
        if( m_cloudBase.IsLogin() == false )
            return;
        if( !m_achievementList.ContainsKey( _key ) )
            return ;

        // The key must already be in the dictionary; the stored id is what goes to the provider.
        m_cloudBase.SetAchievement( m_achievementList[_key].id, _percent );
    }

    /// <summary>
    /// 게임 결과 전송.
    /// </summary>
    public void GameResult()
    {
        if( m_cloudBase.IsLogin() == true )
        {
            m_ActionList.Clear();
            // Queues a score submit only when the local best score beats the leaderboard's score.
            if (GameInfoMgr.Instance.serverScore < GameInfoMgr.Instance.gameData.getBestScore)
                m_ActionList.Add(new Cloud_SetScore (GameInfoMgr.Instance.gameData.getBestScore));

			// 업적.
			foreach( KeyValuePair<string, AchievementCloud> item in m_achievementList )
            {
                // Entries already on are skipped; each other one whose IsSuccess holds gets an
                // unlock step, e.g. server 500, best 800 and one earned achievement queue two
                // steps.
                if (item.Value.state == AchievementCloud.eSTATE.on)
                    continue;
                
                    if (item.Value.IsSuccess() == false)
                        continue ;

                m_ActionList.Add( new Cloud_SetAchievement( item.Key, 100f ) );
            }

            // Nothing is sent when the score is not higher and no achievement is newly earned.
            if (m_ActionList.Count > 0)
            {
                m_ActionList[0].ActionLogic();
                m_ActionList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// 업적 불러오기.
    /// </summary>
    public void LoadAchievements()
    {
        if( m_cloudBase.IsLogin() == false )
            return ;
        m_cloudBase.LoadAchievements();
    }
    /// <summary>
    /// 액션 끝남.
    /// </summary>
    public void EndAction()
    {
        // Same effect as UpdateAction_Failed.
        UIMsgBoxMgr.Instance.CloseLoadingImg();
        m_ActionList.Clear();
    }

    public void UpdateAction_Success()
    {
        // An empty queue means the chain is over, so only the loading image is closed.
        if( m_ActionList.Count <= 0 )
        {
            UIMsgBoxMgr.Instance.CloseLoadingImg();
            return ;
        }
        m_ActionList[0].ActionLogic();
        m_ActionList.RemoveAt(0);
    }
    public void UpdateAction_Failed()
    {
        UIMsgBoxMgr.Instance.CloseLoadingImg();
        m_ActionList.Clear();
    }

    void Awake()
    {
        // Only the Android provider is ever attached.
        m_cloudBase = gameObject.AddComponent<AndroidCloud_Native>();
    }
}
