/*
 * Connects the cloud manager's queued actions to Google Play: sign-in, leaderboard scores,
 * achievements and saved games are requested here, and their results come back through library
 * events subscribed in Start and removed in OnDestroy. Most completion handlers report to CloudMgr
 * with UpdateAction_Success or UpdateAction_Failed, which starts the next queued step or drops the
 * rest. Achievement states live in CloudMgr's shared dictionary, filled by Init and updated when
 * achievements load or unlock. Saving captures the screen and uploads the local game data file as
 * a snapshot; loading offers the first available save and writes a loaded snapshot back over that
 * file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidCloud_Native : CloudBase {
    // Attribute...
    GPLeaderBoard   loadedLeaderBoard;
    /// <summary>
    /// Array position becomes each AchievementCloud's index, so reordering these ids changes which
    /// IsSuccess rule applies to which achievement.
    /// </summary>
    public string[] m_achievementList = new string[]
    {
		"YOUR_ACHIEVEMENT_ID_1",
		"YOUR_ACHIEVEMENT_ID_2",
		"YOUR_ACHIEVEMENT_ID_3",
		"YOUR_ACHIEVEMENT_ID_4",
		"YOUR_ACHIEVEMENT_ID_5"
    };

    public override void Init()
    {
        // Clearing first lets a repeated Init rebuild the dictionary; Add throws on a duplicate
        // key, so every id in the array must be unique.
        CloudMgr.Instance.getAchievementList.Clear();
        for (int i = 0; i < m_achievementList.Length; ++i)
            CloudMgr.Instance.getAchievementList.Add(m_achievementList[i], 
                new AchievementCloud(m_achievementList[i], i, AchievementCloud.eSTATE.off));
    }
    public override bool IsLogin()
    {
        // Any connection state other than connected returns false.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public override void Login()
    {
        GooglePlayConnection.Instance.Connect ();
    }
    public override void LoadScore()
    {
        // Requests one all-time global score centered on the player; the board is read afterwards
        // in ActionScoreRequestReceived, subscribed in Start to the scores-list event.
        GooglePlayManager.Instance.LoadPlayerCenteredScores (GameInfoMgr.Instance.GetLeaderboard (),
            GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 1);
    }
    /// <summary>
    /// 랭킹 리스트
    /// </summary>
    public override void LoadScoreList()
    {
        // Same request shape as LoadScore but taken from the top of the board, with one result.
        GooglePlayManager.Instance.LoadTopScores (GameInfoMgr.Instance.GetLeaderboard (), 
            GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 1);
    }
    /// <summary>
    /// 랭킹 보기.
    /// </summary>
    public override void ShowRanking()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(GameInfoMgr.Instance.GetLeaderboard());
    }
    /// <summary>
    /// 업적보기.
    /// </summary>
    public override void ShowAchievement()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }
    /// <summary>
    /// 점수 등록.
    /// </summary>
    /// <param name="_score"></param>
    public override void SetScore(long _score)
    {
        // The submit's outcome reaches OnScoreSubmitted, which advances or clears the action
        // chain.
        GooglePlayManager.Instance.SubmitScoreById(GameInfoMgr.Instance.GetLeaderboard(), _score);
    }
    public override void ReadData()
    {
        base.ReadData();
        // The handler is attached before the request so the result is not missed, and it detaches
        // itself when called, so each ReadData gets one callback.
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
        GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames ();
    }
    public override void WriteData()
    {
        base.WriteData();
        // Runs as a coroutine because the screen capture has to wait for the end of the frame.
        StartCoroutine( MakeScreenshotAndSaveGameData());
    }
    // Operation...
    void Start()
    {
        // The same set of handlers is detached in OnDestroy; results raised before Start runs are
        // not seen.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
        GooglePlayManager.ActionScoreSubmited += OnScoreSubmitted;
        GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;
        GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
        GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
    }
    void OnDestroy()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
        GooglePlayManager.ActionScoreSubmited -= OnScoreSubmitted;
        GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
        GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
        GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
    }
    void ActionNewGameSaveRequest()
    {
        // A new-save request from the saved-games UI takes the same save path as WriteData.
        StartCoroutine( MakeScreenshotAndSaveGameData() );
    }


    void ActionGameSaveLoaded( GP_SpanshotLoadResult result )
    {
        // A failed load leaves the local file and game data unchanged.
        if( !result.IsSucceeded )
            return;
        // The snapshot's data goes back into the saved data, which is read again.
        System.IO.File.WriteAllBytes( Management.GetPath( GameData.fileName ), result.Snapshot.bytes );
        GameInfoMgr.Instance.gameData.LoadFile( GameData.fileName );
    }


    void ActionGameSaveResult(GP_SpanshotLoadResult result) {
        // One-shot: subscribed just before CreateNewSnapshot and removed here.
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
        string label = string.Empty;
        if(result.IsSucceeded)  {
            label = "Games Saved successed";    
        } else {
            label = "Games Save Failed";
        }
        // The chain advances on both success and failure; only the message text differs.
        CloudMgr.Instance.UpdateAction_Success();

        AndroidMessage.Create("Game Save Result", label);
    }
    /// <summary>
    /// 스크린 샷
    /// </summary>
    /// <returns></returns>
    IEnumerator MakeScreenshotAndSaveGameData() 
    {
        // ReadPixels copies from the rendered frame, so waiting for the end of the frame makes the
        // capture hold the finished image.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // Screen-sized, RGB24 with no mipmaps; ReadPixels fills it from the bottom-left corner and
        // Apply uploads the pixels.
        Texture2D screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshot.Apply();

        // The snapshot holds the screenshot and the game's saved data.
        GameInfoMgr.Instance.gameData.SaveFile();
        // SaveFile runs first so the bytes read back are the current game data.
        byte[] data = System.IO.File.ReadAllBytes( Management.GetPath( GameData.fileName ) );
        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot( "GameData", "Game Save", screenshot, data );

        Destroy(screenshot);
    }


    void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
        // Detached on entry so the handler runs once per ReadData call.
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
        if(res.IsSucceeded) {
            // The main scene opens on success whether or not any save exists.
            GameBaseMgr.Instance.OpenMainScene ();
            // The first save is offered; the answer goes to OnSnapshotLoadDialogComplete.
            if( GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0 ) {
                AndroidDialog dialog = AndroidDialog.Create( "Load", GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0].Title,
                    XcSingleton<TableMgr>.Instance.stringTable.GetText( 6 ), XcSingleton<TableMgr>.Instance.stringTable.GetText( 7 ) );
                dialog.ActionComplete += OnSnapshotLoadDialogComplete;
            }
        } else {
            AndroidMessage.Create("Fail", "Available Game Saves Load failed");
        }
        // Reached after both branches, so even a failed list load advances the chain instead of
        // clearing it.
        CloudMgr.Instance.UpdateAction_Success();
    }

    void ActionConflict(GP_SnapshotConflict result) {
        GP_Snapshot localSnapshot = result.Snapshot;
        GP_Snapshot remoteSnapshot = result.ConflictingSnapshot;

        // Keeps the snapshot modified later; on equal timestamps the local one wins, e.g. local
        // 200 against remote 150 keeps local, while 150 against 200 takes remote.
        GP_Snapshot resolvedSnapshot = localSnapshot;
        if(localSnapshot.meta.LastModifiedTimestamp < remoteSnapshot.meta.LastModifiedTimestamp)
            resolvedSnapshot = remoteSnapshot;

        result.Resolve(resolvedSnapshot);
    }


    void OnSnapshotLoadDialogComplete(AndroidDialogResult res) {
        if(res == AndroidDialogResult.YES) {
            // Loads, by title, the same first entry the dialog offered; any other answer does
            // nothing.
            GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves [0];
            GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
        }
    }

    void OnAchievementUpdated( GP_AchievementResult result ) {
        
        // The chain advances before the entry is marked on, and an id missing from the dictionary
        // only advances it; a failed unlock clears the remaining queued actions.
        if(result.IsSucceeded) {
            CloudMgr.Instance.UpdateAction_Success();
            if(CloudMgr.Instance.getAchievementList.ContainsKey(result.achievementId)) {
                CloudMgr.Instance.getAchievementList[result.achievementId].state = AchievementCloud.eSTATE.on;
            }
        } else {
            CloudMgr.Instance.UpdateAction_Failed();
        }
    }

    /// <summary>
    /// 업적 불러오기.
    /// </summary>
    public override void LoadAchievements()
    {
        // Subscribed per call and removed in OnAchievementsLoaded, so each request gets one
        // callback.
        GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
        GooglePlayManager.Instance.LoadAchievements ();
    }

    void OnAchievementsLoaded( GooglePlayResult result )
    {
        // The chain advances before the states below are updated, so the next action may see the
        // old states.
        CloudMgr.Instance.UpdateAction_Success();
        GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;

        // Only ids already in the list (set up by Init) are updated; the others are ignored.
        if(result.IsSucceeded) {
            foreach( GPAchievement achievement in  GooglePlayManager.Instance.Achievements)
            {
                if(CloudMgr.Instance.getAchievementList.ContainsKey(achievement.Id))
                {
                    // Unlocked counts as on; every other state counts as off.
                    CloudMgr.Instance.getAchievementList[achievement.Id].state = 
                        achievement.State == GPAchievementState.STATE_UNLOCKED
                            ? AchievementCloud.eSTATE.on
                            : AchievementCloud.eSTATE.off;
                }
            }
        }
    }
    /// <summary>
    /// 업적 설정 하기.
    /// </summary>
    /// <param name="_achievement"></param>
    public override void SetAchievement(string _achievement, float _percent = 100)
    {
        // _percent is ignored; every call requests a full unlock.
        GooglePlayManager.Instance.UnlockAchievementById(_achievement);
    }



    void OnPlayerDisconnected() {
        // A disconnect clears any queued actions and closes the loading image.
        CloudMgr.Instance.UpdateAction_Failed();
    }
    void OnPlayerConnected() 
    {
    }
    void OnConnectionResult( GooglePlayConnectionResult result )
    {
        // The connection result moves a login chain on, e.g. to the Cloud_LoadAchievement step
        // queued by CloudMgr.Login; a failed connection drops it.
        if(result.IsSuccess) {
            CloudMgr.Instance.UpdateAction_Success();
        } else {
            CloudMgr.Instance.UpdateAction_Failed();
        }
    }

    void ActionScoreRequestReceived(GooglePlayResult obj) 
    {
        loadedLeaderBoard = GooglePlayManager.Instance.GetLeaderBoard (GameInfoMgr.Instance.GetLeaderboard ());
        // With no board for this id, the chain is cleared and serverScore keeps its previous
        // value.
        if( loadedLeaderBoard == null )
        {
            CloudMgr.Instance.UpdateAction_Failed();
            return ;
        }
        

        GPScore playerScore = loadedLeaderBoard.GetCurrentPlayerScore (GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
        // Takes the player's own score when available; a player with no entry has no server score.
        if (playerScore != null) {
            GameInfoMgr.Instance.serverScore = playerScore.LongScore;
        } else {
            GameInfoMgr.Instance.serverScore = 0;
        }
        CloudMgr.Instance.UpdateAction_Success();
    }

    void OnScoreSubmitted( GP_LeaderboardResult result ) {
        // A failed submit ends the chain. After a submit, the local best score is taken as the
        // server score without reading it back.
        if( !result.IsSucceeded ) {
            CloudMgr.Instance.UpdateAction_Failed();
            return;
        }
        GameInfoMgr.Instance.serverScore = GameInfoMgr.Instance.gameData.getBestScore;
        CloudMgr.Instance.UpdateAction_Success();
    }

}
