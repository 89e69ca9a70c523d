/*
 * Keeps the selected user index and the list of owned user indexes, and both start at user 1.
 * WriteData puts them into the Management base's m_dataList under "selectUserIdx" and "haveList",
 * and ReadData takes them back out. SaveFile writes under the fixed name "userdata", and Init
 * returns both values to their starting state.
 */
using System.Collections.Generic;

/// <summary>
/// Saved user choice: the selected user (the map index a run starts on) and the users owned.
/// </summary>
public class UserSaveData : Management
{
    public const string fileName = "userdata";
    public const int defaultUserIdx = 1;

    int m_selectUserIdx = defaultUserIdx;
    List<int> m_haveList = new List<int>() { defaultUserIdx };

    public UserSaveData()
    {
        m_version = 1;
    }

    public int getSelectUserIdx { get { return m_selectUserIdx; } }

    public int GetHaveCount()
    {
        return m_haveList.Count;
    }

    public bool IsHave( int _userIdx )
    {
        return m_haveList.Contains( _userIdx );
    }

    public void AddHave( int _userIdx )
    {
        m_haveList.Add( _userIdx );
    }

    public void SetSelectUserIdx( int _userIdx )
    {
        m_selectUserIdx = _userIdx;
    }

    public void SaveFile()
    {
        SaveFile( fileName );
    }

    public override void Init()
    {
        base.Init();
        m_selectUserIdx = defaultUserIdx;
        m_haveList = new List<int>() { defaultUserIdx };
    }

    public override void ReadData()
    {
        base.ReadData();
        m_selectUserIdx = (int)GetLong( "selectUserIdx", defaultUserIdx );
        // When no "haveList" entry was read, the list in memory stays as it is, for example just
        // user 1 after Init.
        if ( m_dataList.ContainsKey( "haveList" ) )
        {
            m_haveList = GetIntList( "haveList" );
        }
    }

    public override void WriteData()
    {
        base.WriteData();
        m_dataList.Add( "selectUserIdx", m_selectUserIdx );
        // Stores a copy of the list, so a later AddHave on this object does not change what
        // m_dataList holds.
        m_dataList.Add( "haveList", new List<int>( m_haveList ) );
    }
}
