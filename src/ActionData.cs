using System.IO;
using UnityEngine;

/// <summary>
/// A sound or effect that an action plays. Write puts the action type first, so a reader can pick
/// the type before the body.
/// </summary>
public class ActionData
{
    public enum eACTION_TYPE
    {
        SOUND = 0,
        EFFECT,
    }

    public eACTION_TYPE eActionType;
    public string strPath = string.Empty;
    public WrapMode wrapMode = WrapMode.Once;
    public eDUMMY dummyType = eDUMMY.eat;

    public ActionData( eACTION_TYPE _actionType )
    {
        eActionType = _actionType;
    }

    /// <summary>
    /// The type code is read by the caller; this reads the body that follows it.
    /// </summary>
    public ActionData( eACTION_TYPE _actionType, BinaryReader br )
    {
        eActionType = _actionType;
        strPath = br.ReadString();
        wrapMode = (WrapMode)br.ReadInt32();
        dummyType = (eDUMMY)br.ReadInt32();
    }

    public virtual void Write( BinaryWriter bw )
    {
        bw.Write( (int)eActionType );
        bw.Write( strPath );
        bw.Write( (int)wrapMode );
        bw.Write( (int)dummyType );
    }
}
