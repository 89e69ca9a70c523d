/*
 * Pools ObjectLife components by integer type. CreateLife hands back a dead object of that type if
 * one exists; otherwise it loads a new one through ResUtil and records it. Deleting only marks
 * objects dead and deactivates them, so they stay in the list for reuse. Clear destroys the
 * GameObjects and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

#region Header
/**
 * 名称：对象生命值
 
 * 日期：2016.04.23
 * 描述：游戏物体是否存活管理
 **/
#endregion


public class ObjectLifeMgr
{
    /// <summary>
    /// Holds every object created here, alive or dead; an entry can read as null once its object is
    /// destroyed elsewhere.
    /// </summary>
    List<ObjectLife> m_objectList = new List<ObjectLife>();

    //创建生命对象
    public ObjectLife CreateLife(int _type, string _strpath, Transform _parent)
    {
        // A dead object of the same type is reused before any new one is created. Destroyed
        // entries are never reused.
        ObjectLife objLife = m_objectList.Find(_objLife => null != _objLife && !ObjectLife.IsLife(_objLife) && _objLife.getType == _type);
        if (null != objLife)
        {
            objLife.SetLife(true);
            return objLife;
        }
        GameObject obj = null;
        if(null != _parent )
        {
            obj = ResUtil.CreateGameObject(_strpath, _parent);
        }
        else
        {
            obj = ResUtil.CreateGameObject(_strpath);
        }

        // A failed load returns null and adds nothing to the list.
        if(null == obj)
        {
            return null;
        }

        // A prefab without an ObjectLife component is destroyed at once, so the list holds only
        // ObjectLife objects.
        ObjectLife life = obj.GetComponent<ObjectLife>();
        if(null == life)
        {
            GameObject.Destroy(obj);
            return null;
        }
        life.SetType(_type);
        m_objectList.Add(life);
        return life;
    }

    //清空
    public void Clear()
    {
        for(int i = 0; i < m_objectList.Count; i++)
        {
            if(null != m_objectList[i])
            {
                GameObject.Destroy(m_objectList[i].gameObject);
            }
        }
        // Unity defers Destroy to the end of the frame, but the list is emptied now, so none of
        // these objects can be handed out again.
        m_objectList.Clear();
    }

    //全部删除
    public void AllDelete()
    {
        for (int i = 0; i < m_objectList.Count; i++)
        {
            if (null != m_objectList[i])
            {
                // Objects stay in the list as dead, ready for CreateLife to reuse by type.
                m_objectList[i].SetLife(false);
            }
        }
    }

    //删除物体
    public void DeleteObject(int _InstanceID)
    {
        // Only a live object with this instance id matches, so deleting a dead or unknown id has
        // no effect and deleting twice changes nothing.
        ObjectLife objLife = m_objectList.Find(_objLife => ObjectLife.IsLife(_objLife) && _objLife.gameObject.GetInstanceID() == _InstanceID);
        if (null != objLife)
        {
            objLife.SetLife(false);
        }
    }

    //删除物体
    public void DeleteObject(ObjectLife _objLife)
    {
        if(null == _objLife)
        {
            return;
        }
        DeleteObject(_objLife.gameObject.GetInstanceID());
    }
}
