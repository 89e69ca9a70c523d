using UnityEngine;

/// <summary>
/// An object on the stage (object table). It has no states; the player eats it when it is smaller.
/// </summary>
public class ObjectEntity : EntityBase
{
    public new ObjectRecord getRecord
    {
        get { return m_record as ObjectRecord; }
    }

    /// <summary>
    /// Size: the data's, else the record's scale.
    /// </summary>
    public void Init( ObjectRecord _record, ObjectData _data, Vector3 _pos, Quaternion _rot )
    {
        base.Init( _record, _pos, _rot, 0f < _data.size ? _data.size : _record.scale );
    }
}
