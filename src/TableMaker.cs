using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The editor's bake step: reads the sheets Application.dataPath/Table/&lt;name&gt;.txt and writes
/// Application.dataPath/Resources/Table/&lt;name&gt;.bytes through each table's WriteTable.
/// </summary>
public class TableMaker
{
    public static void BakeAll()
    {
        new StringTable( ReadSheet( "string" ) ).WriteTable( "Table/string" );
        new ItemTable( ReadSheet( "item" ) ).WriteTable( "Table/item" );
        new MapTable( ReadSheet( "map" ) ).WriteTable( "Table/map" );
        new LevelTable( ReadSheet( "level" ) ).WriteTable( "Table/level" );
        new MonsterGroupTable( ReadSheet( "monster_group" ) ).WriteTable( "Table/monster_group" );
        new MonsterTable( ReadSheet( "monster" ) ).WriteTable( "Table/monster" );
        new ObjectTable( ReadSheet( "object" ) ).WriteTable( "Table/object" );
        new GlobalEtcTable( ReadSheet( "global_etc" ) ).WriteTable( "Table/global_etc" );
        new SkillTable( ReadSheet( "skill" ) ).WriteTable( "Table/skill" );
        new AiTable( ReadSheet( "ai" ) ).WriteTable( "Table/ai" );
        new MakeTable( ReadSheet( "make" ) ).WriteTable( "Table/make" );
        new GatchaTable( ReadSheet( "gatcha" ) ).WriteTable( "Table/gatcha" );
        new MapGroupTable( ReadSheet( "map_group" ) ).WriteTable( "Table/map_group" );
        new PontencyTable( ReadSheet( "pontency" ) ).WriteTable( "Table/pontency" );

        BakeSpawn();
        BakeAction();

        // The scene table has no sheet: it is written empty (version, count 0).
        DeleteBaked( "Table/scene" );
        new SceneTable( "Table/scene" ).WriteTable( "Table/scene" );
    }

    /// <summary>
    /// Rows of a tab-separated sheet whose first line holds the column names; blank lines are
    /// skipped and a short row simply lacks the columns it does not reach. A missing sheet gives no
    /// rows.
    /// </summary>
    public static List<Dictionary<string, string>> ReadSheet( string _name )
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        string path = Application.dataPath + "/Table/" + _name + ".txt";
        if ( !File.Exists( path ) )
        {
            return rows;
        }

        string[] lines = File.ReadAllLines( path, Encoding.UTF8 );
        if ( 0 == lines.Length )
        {
            return rows;
        }

        string[] columns = lines[0].Split( '\t' );
        for ( int i = 1; i < lines.Length; ++i )
        {
            if ( string.IsNullOrEmpty( lines[i].Trim() ) )
            {
                continue;
            }

            string[] cells = lines[i].Split( '\t' );
            Dictionary<string, string> row = new Dictionary<string, string>();
            for ( int c = 0; c < columns.Length && c < cells.Length; ++c )
            {
                string column = columns[c].Trim();
                if ( 0 < column.Length )
                {
                    row[column] = cells[c].Trim();
                }
            }
            rows.Add( row );
        }
        return rows;
    }

    /// <summary>
    /// Spawn rows sharing an index form one SpawnRecord (player position from its first row), each
    /// row one SpawnData slot.
    /// </summary>
    static void BakeSpawn()
    {
        DeleteBaked( "Table/spawn" );
        SpawnTable table = new SpawnTable( "Table/spawn" );

        foreach ( Dictionary<string, string> row in ReadSheet( "spawn" ) )
        {
            int index = int.Parse( row["index"] );
            SpawnRecord record = table.GetRecord( index );
            if ( null == record )
            {
                record = new SpawnRecord();
                record.index = index;
                Converter.Convert( ref record.playerPos.x, row, "playerX" );
                Converter.Convert( ref record.playerPos.y, row, "playerY" );
                Converter.Convert( ref record.playerPos.z, row, "playerZ" );
                table.SetRecord( record );
            }

            SpawnData data = new SpawnData();
            Converter.Convert( ref data.entityType, row, "entityType" );
            Converter.Convert( ref data.entityIdx, row, "entityIdx" );
            Converter.Convert( ref data.pos.x, row, "x" );
            Converter.Convert( ref data.pos.y, row, "y" );
            Converter.Convert( ref data.pos.z, row, "z" );
            Converter.Convert( ref data.appearTime, row, "appearTime" );
            Converter.Convert( ref data.isAppearTime, row, "isAppearTime" );
            Converter.Convert( ref data.isBoss, row, "isBoss" );
            record.spawnList.Add( data );
        }

        table.WriteTable( "Table/spawn" );
    }

    static void BakeAction()
    {
        DeleteBaked( "Table/action" );
        ActionTable table = new ActionTable( "Table/action" );

        foreach ( Dictionary<string, string> row in ReadSheet( "action" ) )
        {
            table.AddRecord( new ActionRecord( row ) );
        }

        table.WriteTable( "Table/action" );
    }

    /// <summary>
    /// Removes an earlier bake, so a table built from its file name starts empty.
    /// </summary>
    static void DeleteBaked( string _filename )
    {
        string path = Application.dataPath + "/Resources/" + _filename + ".bytes";
        if ( File.Exists( path ) )
        {
            File.Delete( path );
        }
    }
}
