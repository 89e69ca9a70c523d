// Stands in for the Android Native plug-in's Google Play saved games (GooglePlaySavedGamesManager): loads from the saves it holds (none).
using System;
using System.Collections.Generic;

public class GP_SnapshotMeta
{
    public string Title { get; private set; }
    public long LastModifiedTimestamp { get; private set; }
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta { get; private set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_SpanshotLoadResult(bool _succeeded) : base(_succeeded) { }
}

public class GP_SnapshotConflict
{
    public GP_Snapshot Snapshot { get; private set; }
    public GP_Snapshot ConflictingSnapshot { get; private set; }

    public void Resolve(GP_Snapshot _snapshot)
    {
    }
}

public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
    public static event Action ActionNewGameSaveRequest;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
    public static event Action<GP_SnapshotConflict> ActionConflict;

    /// <summary>The saves it holds: none, as nothing here writes one.</summary>
    public List<GP_SnapshotMeta> AvailableGameSaves { get; private set; } = new List<GP_SnapshotMeta>();

    public void LoadAvailableSavedGames()
    {
        bool ok = GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
        AN_Callbacks.Later(() => { if (null != ActionAvailableGameSavesLoaded) ActionAvailableGameSavesLoaded(new GooglePlayResult(ok)); });
    }

    /// <summary>Loads a held save by title; fails when none has it.</summary>
    public void LoadSpanshotByName(string _name)
    {
        bool ok = null != AvailableGameSaves.Find((GP_SnapshotMeta _find) => _find.Title == _name);
        AN_Callbacks.Later(() => { if (null != ActionGameSaveLoaded) ActionGameSaveLoaded(new GP_SpanshotLoadResult(ok)); });
    }
}
