using System.Collections.Generic;
using System.IO;

/// <summary>
/// The columns that monster and object rows share. It loads from the binary form or from one sheet
/// row, and Write saves it back in the binary form.
/// </summary>
public class EntityRecord
{
    public int index;
    public eENTITY_TYPE entityType;
    public string strPath = string.Empty;
    public float scale = 1.0f;
    public float moveSpeed;
    public float rotSpeed;
    public int hp;
    public float attackDistance;
    public float lookDistance;
    public int skillIdx;
    public float exp;       // experience given to whoever eats it
    public int score;       // score given when eaten
    public int gold;        // gold given when eaten

    /// <summary>
    /// 읽기
    /// </summary>
    public EntityRecord( BinaryReader br )
    {
        // The field order must match Write exactly.
        index = br.ReadInt32();
        entityType = (eENTITY_TYPE)br.ReadInt32();
        strPath = br.ReadString();
        scale = br.ReadSingle();
        moveSpeed = br.ReadSingle();
        rotSpeed = br.ReadSingle();
        hp = br.ReadInt32();
        attackDistance = br.ReadSingle();
        lookDistance = br.ReadSingle();
        skillIdx = br.ReadInt32();
        exp = br.ReadSingle();
        score = br.ReadInt32();
        gold = br.ReadInt32();
    }

    /// <summary>
    /// Tsv초기화: index is required; any other missing or empty column keeps its default.
    /// </summary>
    public EntityRecord( Dictionary<string, string> _data )
    {
        index = int.Parse( _data["index"] );
        Converter.Convert( ref entityType, _data, "entityType" );
        Converter.Convert( ref strPath, _data, "strPath" );
        Converter.Convert( ref scale, _data, "scale" );
        Converter.Convert( ref moveSpeed, _data, "moveSpeed" );
        Converter.Convert( ref rotSpeed, _data, "rotSpeed" );
        Converter.Convert( ref hp, _data, "hp" );
        Converter.Convert( ref attackDistance, _data, "attackDistance" );
        Converter.Convert( ref lookDistance, _data, "lookDistance" );
        Converter.Convert( ref skillIdx, _data, "skillIdx" );
        Converter.Convert( ref exp, _data, "exp" );
        Converter.Convert( ref score, _data, "score" );
        Converter.Convert( ref gold, _data, "gold" );
    }

    /// <summary>
    /// 쓰기
    /// </summary>
    public virtual void Write( BinaryWriter bw )
    {
        bw.Write( index );
        bw.Write( (int)entityType );
        bw.Write( strPath );
        bw.Write( scale );
        bw.Write( moveSpeed );
        bw.Write( rotSpeed );
        bw.Write( hp );
        bw.Write( attackDistance );
        bw.Write( lookDistance );
        bw.Write( skillIdx );
        bw.Write( exp );
        bw.Write( score );
        bw.Write( gold );
    }
}
