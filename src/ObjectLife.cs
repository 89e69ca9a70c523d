/*
 * Marks a pooled game object as alive or dead and keeps its GameObject's active state in step with
 * that flag. An integer type lets a pool such as ObjectLifeMgr match dead objects of the same kind
 * for reuse.
 */
using UnityEngine;

#region Header
/**
 * 名称：对象生命值
 
 * 日期：2016.04.23
 * 描述：游戏物体是否存活管理
 **/
#endregion


public class ObjectLife : MonoBehaviour {

    int m_type;
    bool m_isLife = true;
    public static bool IsLife(ObjectLife _object)
    {
        // A null or destroyed component counts as dead, because Unity's equality check treats
        // destroyed objects as null.
        if (null == _object)
        {
            return false;
        }
        return _object.isLife;
    }

    //是否存活
    public bool isLife { get { return m_isLife; } }

    //设置存活状态
    public void SetLife(bool _islife)
    {
        m_isLife = _islife;
        if(gameObject.activeSelf != _islife )
        {
            gameObject.SetActive(_islife);
        }
    }

    //设置类型
    public void SetType(int _type)
    {
        m_type = _type;
    }
    //获取类型
    public int getType { get { return m_type; } }
    //物体产生处理
    public virtual void OnLifeEvent()
    {

    }

    //物体死亡处理
    public virtual void OnDeathEvent()
    {
    }
}
