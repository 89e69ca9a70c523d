// Stands in for the Android Native plug-in's Google Play games services (GooglePlayManager): a local leaderboard and achievements, no server.
using System;
using System.Collections.Generic;

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL }
public enum GPAchievementState { STATE_UNLOCKED = 0, STATE_REVEALED = 1 }

public class GooglePlayResult
{
    public bool IsSucceeded { get; private set; }

    public GooglePlayResult(bool _succeeded)
    {
        IsSucceeded = _succeeded;
    }
}

public class GP_LeaderboardResult : GooglePlayResult
{
    public GP_LeaderboardResult(bool _succeeded) : base(_succeeded) { }
}

public class GP_AchievementResult : GooglePlayResult
{
    public string achievementId { get; private set; }

    public GP_AchievementResult(bool _succeeded, string _id) : base(_succeeded)
    {
        achievementId = _id;
    }
}

public class GPScore
{
    public long LongScore { get; private set; }

    public GPScore(long _score)
    {
        LongScore = _score;
    }
}

public class GPLeaderBoard
{
    /// <summary>The local player's best submitted score, or null.</summary>
    public GPScore PlayerScore;

    /// <summary>
    /// The time span and collection are ignored here, so the one local best comes back for any of
    /// them, while the plug-in keeps a score for each.
    /// </summary>
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan _span, GPCollectionType _collection)
    {
        return PlayerScore;
    }
}

public class GPAchievement
{
    public string Id { get; private set; }
    public GPAchievementState State { get; private set; }

    public GPAchievement(string _id, GPAchievementState _state)
    {
        Id = _id;
        State = _state;
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionScoresListLoaded;
    public static event Action<GP_AchievementResult> ActionAchievementUpdated;
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;

    Dictionary<string, GPLeaderBoard> m_boards = new Dictionary<string, GPLeaderBoard>();
    Dictionary<string, GPAchievement> m_held = new Dictionary<string, GPAchievement>();

    /// <summary>The achievements as the last LoadAchievements found them.</summary>
    public List<GPAchievement> Achievements { get; private set; } = new List<GPAchievement>();

    internal static bool IsConnected
    {
        get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
    }

    /// <summary>The held leaderboard (made by a submit or a load), or null.</summary>
    public GPLeaderBoard GetLeaderBoard(string _leaderboardId)
    {
        GPLeaderBoard board;
        return m_boards.TryGetValue(_leaderboardId, out board) ? board : null;
    }

    GPLeaderBoard Board(string _leaderboardId)
    {
        if (!m_boards.ContainsKey(_leaderboardId)) m_boards[_leaderboardId] = new GPLeaderBoard();
        return m_boards[_leaderboardId];
    }

    /// <summary>Keeps the score when it beats the held one, as a leaderboard does.</summary>
    public void SubmitScoreById(string _leaderboardId, long _score)
    {
        bool ok = IsConnected;
        if (ok)
        {
            GPLeaderBoard board = Board(_leaderboardId);
            if (null == board.PlayerScore || board.PlayerScore.LongScore < _score) board.PlayerScore = new GPScore(_score);
        }
        AN_Callbacks.Later(() => { if (null != ActionScoreSubmited) ActionScoreSubmited(new GP_LeaderboardResult(ok)); });
    }

    public void LoadPlayerCenteredScores(string _leaderboardId, GPBoardTimeSpan _span, GPCollectionType _collection, int _maxResults)
    {
        LoadScores(_leaderboardId);
    }

    public void LoadTopScores(string _leaderboardId, GPBoardTimeSpan _span, GPCollectionType _collection, int _maxResults)
    {
        LoadScores(_leaderboardId);
    }

    /// <summary>
    /// Fetches no scores and only makes an empty board if none is held, while the plug-in loads the
    /// board's scores from Google Play.
    /// </summary>
    void LoadScores(string _leaderboardId)
    {
        bool ok = IsConnected;
        if (ok) Board(_leaderboardId);
        AN_Callbacks.Later(() => { if (null != ActionScoresListLoaded) ActionScoresListLoaded(new GooglePlayResult(ok)); });
    }

    public void UnlockAchievementById(string _achievementId)
    {
        bool ok = IsConnected && null != _achievementId;
        if (ok) m_held[_achievementId] = new GPAchievement(_achievementId, GPAchievementState.STATE_UNLOCKED);
        AN_Callbacks.Later(() => { if (null != ActionAchievementUpdated) ActionAchievementUpdated(new GP_AchievementResult(ok, _achievementId)); });
    }

    /// <summary>
    /// Only achievements unlocked through this stub are listed, all as unlocked, while the plug-in
    /// lists every achievement of the game with its state.
    /// </summary>
    public void LoadAchievements()
    {
        bool ok = IsConnected;
        if (ok) Achievements = new List<GPAchievement>(m_held.Values);
        AN_Callbacks.Later(() => { if (null != ActionAchievementsLoaded) ActionAchievementsLoaded(new GooglePlayResult(ok)); });
    }

    /// <summary>Nothing is shown.</summary>
    public void ShowLeaderBoardById(string _leaderboardId)
    {
    }

    /// <summary>Nothing is shown.</summary>
    public void ShowAchievementsUI()
    {
    }
}
