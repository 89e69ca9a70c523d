/*
 * Holds one equipment slot's item, plus the mesh, materials and bone names taken from that item's
 * prefab. SetParts only records the item and marks the slot dirty. CreateData does the loading
 * later, when the combined model is rebuilt. It spawns the prefab, applies the item's texture,
 * copies what it needs and destroys the temporary object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinPartsData
{
    Material[] m_Materials = null;
    Mesh m_mesh = null;
    Item m_Item = null;
    List<string> m_bones = new List<string>();
    bool m_isNeedReset = false;

    public SkinPartsData()
    {
    }
    
    public bool IsPartsEmpty { get { return null == m_Item; } }
    public bool isNeedReset { get { return m_isNeedReset; } }
    public Item getItem { get { return m_Item; } }

    public Mesh GetMesh() { return m_mesh; }
    public Material[] GetMaterials() { return m_Materials; }
    public List<string> GetBones() { return m_bones; }

    public void SetParts(Item _item)
    {
        m_isNeedReset = true;
        m_Item = _item;
    }

    public void DeleteParts()
    {
        m_Materials = null;
        m_bones.Clear();
    }

    public void CreateData()
    {
        if (!m_isNeedReset)
        {
            return;
        }
        // An empty slot drops its materials and bone names and counts as rebuilt.
        if (null == m_Item)
        {
            DeleteParts();
            m_isNeedReset = false;
            return;
        }

        GameObject obj = ResUtil.CreateGameObject(m_Item.getRecord.strPath);

        // On any load failure below, the dirty flag stays set, so the next rebuild tries again.
        if (null == obj)
        {
            return;
        }

        Texture texture = ResUtil.LoadTexture(m_Item.getRecord.texPath);

        if (null == texture)
        {
            GameObject.Destroy(obj);
            return;
        }
        
        SkinnedMeshRenderer skin = obj.GetComponentInChildren<SkinnedMeshRenderer>();

        if (null == skin)
        {
            GameObject.Destroy(obj);
            return;
        }

        if (0 >= skin.materials.Length)
        {
            GameObject.Destroy(obj);
            return;
        }
        
        // The item texture goes only on the first material, as its main texture.
        skin.materials[0].SetTexture("_MainTex", texture);
        m_Materials = skin.materials;
        m_mesh = skin.sharedMesh;
        
        // Only bone names are kept, because the prefab's transforms are destroyed next. The owning
        // model matches these names against its own skeleton.
        m_bones.Clear();

        foreach (Transform bone in skin.bones)
        {
            m_bones.Add(bone.name);
        }
        GameObject.DestroyObject(obj);
        m_isNeedReset = false;
    }
}
