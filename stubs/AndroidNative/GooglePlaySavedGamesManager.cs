// Stands in for the Android Native plug-in's Google Play saved games (GooglePlaySavedGamesManager): loads from the saves it holds.
using System;
using System.Collections.Generic;

public class GP_SnapshotMeta
{
    public string Title { get; private set; }
    public long LastModifiedTimestamp { get; private set; }

    public GP_SnapshotMeta(string _title, long _lastModifiedTimestamp)
    {
        Title = _title;
        LastModifiedTimestamp = _lastModifiedTimestamp;
    }
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta { get; private set; }

    public GP_Snapshot(GP_SnapshotMeta _meta)
    {
        meta = _meta;
    }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_Snapshot Snapshot { get; private set; }

    public GP_SpanshotLoadResult(bool _succeeded, GP_Snapshot _snapshot) : base(_succeeded)
    {
        Snapshot = _snapshot;
    }
}

public class GP_SnapshotConflict
{
    public GP_Snapshot Snapshot { get; private set; }
    public GP_Snapshot ConflictingSnapshot { get; private set; }

    public GP_SnapshotConflict(GP_Snapshot _snapshot, GP_Snapshot _conflicting)
    {
        Snapshot = _snapshot;
        ConflictingSnapshot = _conflicting;
    }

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

    /// <summary>The saves it holds (none until something adds one).</summary>
    public List<GP_SnapshotMeta> AvailableGameSaves { get; private set; } = new List<GP_SnapshotMeta>();

    public void LoadAvailableSavedGames()
    {
        bool ok = GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
        AN_Callbacks.Later(() => { if (null != ActionAvailableGameSavesLoaded) ActionAvailableGameSavesLoaded(new GooglePlayResult(ok)); });
    }

    public void LoadSpanshotByName(string _name)
    {
        GP_SnapshotMeta meta = AvailableGameSaves.Find((GP_SnapshotMeta _find) => _find.Title == _name);
        GP_SpanshotLoadResult result = new GP_SpanshotLoadResult(null != meta, null == meta ? null : new GP_Snapshot(meta));
        AN_Callbacks.Later(() => { if (null != ActionGameSaveLoaded) ActionGameSaveLoaded(result); });
    }
}
