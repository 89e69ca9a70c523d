// Stands in for the Android Native plug-in's Google Play saved games (GooglePlaySavedGamesManager): keeps the snapshots it is given in memory, no server.
using System;
using System.Collections.Generic;
using UnityEngine;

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
    public byte[] bytes { get; private set; }

    public GP_Snapshot(GP_SnapshotMeta _meta, byte[] _bytes)
    {
        meta = _meta;
        bytes = _bytes;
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

    /// <summary>The snapshots saved; a save under a held title replaces it.</summary>
    List<GP_Snapshot> m_held = new List<GP_Snapshot>();

    /// <summary>The saves as the last LoadAvailableSavedGames found them.</summary>
    public List<GP_SnapshotMeta> AvailableGameSaves { get; private set; } = new List<GP_SnapshotMeta>();

    /// <summary>Keeps a copy of the data under the name; the cover image is not kept.</summary>
    public void CreateNewSnapshot(string _name, string _description, Texture2D _coverImage, byte[] _data)
    {
        bool ok = GooglePlayManager.IsConnected;
        GP_Snapshot snapshot = new GP_Snapshot(new GP_SnapshotMeta(_name, DateTime.UtcNow.Ticks), (byte[])_data.Clone());
        if (ok)
        {
            m_held.RemoveAll((GP_Snapshot _find) => _find.meta.Title == _name);
            m_held.Add(snapshot);
        }
        AN_Callbacks.Later(() => { if (null != ActionGameSaveResult) ActionGameSaveResult(new GP_SpanshotLoadResult(ok, snapshot)); });
    }

    public void LoadAvailableSavedGames()
    {
        bool ok = GooglePlayManager.IsConnected;
        if (ok) AvailableGameSaves = m_held.ConvertAll((GP_Snapshot _snapshot) => _snapshot.meta);
        AN_Callbacks.Later(() => { if (null != ActionAvailableGameSavesLoaded) ActionAvailableGameSavesLoaded(new GooglePlayResult(ok)); });
    }

    /// <summary>Loads a held save by title; fails when none has it.</summary>
    public void LoadSpanshotByName(string _name)
    {
        GP_Snapshot snapshot = m_held.Find((GP_Snapshot _find) => _find.meta.Title == _name);
        bool ok = GooglePlayManager.IsConnected && null != snapshot;
        AN_Callbacks.Later(() => { if (null != ActionGameSaveLoaded) ActionGameSaveLoaded(new GP_SpanshotLoadResult(ok, snapshot)); });
    }
}
