/// <summary>
/// The saved data: game progress, the user's choice and the stages, kept as files under
/// Application.persistentDataPath.
/// </summary>
public class GameInfoMgr : XcSingleton<GameInfoMgr>
{
    public const string stageFileName = "stagedata";

    GameData m_gameData = new GameData();
    UserSaveData m_userData = new UserSaveData();
    StageManagement m_stageManagement = new StageManagement();
    bool m_isLoad = false;
    long m_serverScore = 0;
    int m_reStartCount = 0;

    public long serverScore
    {
        get { return m_serverScore; }
        set { m_serverScore = value; }
    }

    public int getReStartCount
    {
        get { return m_reStartCount; }
        set { m_reStartCount = value; }
    }

    public GameData gameData { get { return m_gameData; } }
    public UserSaveData userData { get { return m_userData; } }

    /// <summary>
    /// Reads the files once (every scene's GameBaseSystem calls it; later calls keep what is in
    /// memory, so a run's values survive a scene change). A missing file starts at zero.
    /// </summary>
    public void LoadData()
    {
        if ( m_isLoad )
        {
            return;
        }
        m_isLoad = true;

        m_gameData.LoadFile( GameData.fileName );
        m_userData.LoadFile( UserSaveData.fileName );
        m_stageManagement.LoadFile( stageFileName );
    }

    public void SaveData()
    {
        m_gameData.SaveFile();
        m_userData.SaveFile();
        m_stageManagement.SaveFile( stageFileName );
    }

    public string GetLeaderboard()
    {
        return "YOUR_LEADERBOARD_ID";
    }

    public string GetBannerIdx()
    {
        return "YOUR_BANNER_ID";
    }

    public string GetFrontIdx()
    {
        return "YOUR_INTERSTITIAL_ID";
    }

    public string GetReviewURL()
    {
        return "YOUR_REVIEW_URL";
    }
}
