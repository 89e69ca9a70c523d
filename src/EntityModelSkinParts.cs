/*
 * Builds one skinned mesh for an entity out of its equipped parts. Each equipment slot holds a
 * SkinPartsData. SetItem marks a slot dirty, and ResetItems rebuilds the combined mesh once any
 * slot is dirty. The rebuild collects each slot's mesh and materials, and maps the slot's bone
 * names onto the entity's own child transforms by name. It then writes the mesh, bones and
 * materials to the entity's SkinnedMeshRenderer. SkinPartsInit has to find that renderer before
 * any rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityModelSkinParts : EntityModelParts
{
    private Transform[] m_BoneTransforms = null;
    private SkinnedMeshRenderer m_SkinnedMeshRenderer = null;
    private Mesh m_CombinedMesh = null;

    List<CombineInstance> m_CombineInstances = new List<CombineInstance>();
    List<Material> m_Materials = new List<Material>();
    List<Transform> m_bones = new List<Transform>();
    Dictionary<eEQUIP, SkinPartsData> m_skinPartsList = new Dictionary<eEQUIP, SkinPartsData>();

    public EntityModelSkinParts(EntityBase _entity)
        : base(_entity)
    {
        // Finds the skeleton and renderer before any slot is filled. If no renderer is found, a
        // later ResetItems has nothing to write to.
        SkinPartsInit(_entity.gameObject);
        // One slot for each eEQUIP value.
        foreach (eEQUIP equip in System.Enum.GetValues(typeof(eEQUIP)))
            m_skinPartsList.Add(equip, new SkinPartsData());
    }

    public bool SkinPartsInit(GameObject _go)
    {
        if (null == _go)
        {
            return false;
        }

        // The root and every descendant transform are captured here. Bone lookup in ResetItems
        // searches this array by name.
        m_BoneTransforms = _go.GetComponentsInChildren<Transform>();

        if (null == m_BoneTransforms)
        {
            return false;
        }

        m_SkinnedMeshRenderer = _go.GetComponentInChildren<SkinnedMeshRenderer>();

        if (null == m_SkinnedMeshRenderer)
        {
            return false;
        }

        return true;
    }

    public override bool SetItem(Item _item)
    {
        if (null == _item)
        {
            return false;
        }

        if (_item.getRecord.itemType != eITEM_TYPE.equip)
        {
            return false;
        }

        // When the base class accepts the item, the skin slots are left untouched, so an item goes
        // either to the base handling or to a skin slot, never both.
        if (base.SetItem(_item))
        {
            return true;
        }
        // For equip items, the item's sub type is read as an eEQUIP slot key. An existing slot is
        // overwritten, which marks it for rebuild.
        eEQUIP equipKey = _item.getRecord.getEquipType;
        if (m_skinPartsList.ContainsKey(equipKey))
        {
            m_skinPartsList[equipKey].SetParts(_item);
            return true;
        }

        return false;
    }

    protected bool IsNeedGenerateParts()
    {
        foreach (KeyValuePair<eEQUIP, SkinPartsData> data in m_skinPartsList)
        {
            if (data.Value.isNeedReset)
            {
                return true;
            }
        }
        return false;
    }

    public override void ResetItems()
    {
        // Returns at once unless at least one slot has been marked since its last rebuild, so
        // calling this every frame costs only a scan of the slots.
        if (!IsNeedGenerateParts())
        {
            return;
        }

        m_CombineInstances.Clear();
        m_Materials.Clear();
        m_bones.Clear();

        foreach (KeyValuePair<eEQUIP, SkinPartsData> data in m_skinPartsList)
        {
            if (null == data.Value.getItem)
            {
                continue;
            }

            data.Value.CreateData();
            // Slots whose data never loaded, or whose item was cleared, have no materials and add
            // nothing to the combined mesh.
            if (null == data.Value.GetMaterials())
            {
                continue;
            }

            CombineInstance combine = new CombineInstance();
            combine.mesh = data.Value.GetMesh();
            combine.subMeshIndex = 0;

            m_Materials.AddRange(data.Value.GetMaterials());
            m_CombineInstances.Add(combine);

            // Each bone name takes the first transform with the same name. Names with no match are
            // skipped, so the bone array can be shorter than the part's own bone list.
            foreach (string boneName in data.Value.GetBones())
            {
                foreach (Transform bone in m_BoneTransforms)
                {
                    if (bone.name != boneName)
                    {
                        continue;
                    }
                    m_bones.Add(bone);
                    break;
                }
            }
        }

        // The parts are combined into this model's own mesh, never into a mesh asset that other
        // instances share.
        if (null == m_CombinedMesh)
        {
            m_CombinedMesh = new Mesh();
        }
        m_SkinnedMeshRenderer.sharedMesh = m_CombinedMesh;

        // mergeSubMeshes is false, so each part stays its own submesh, lined up with the materials
        // added in the same slot order. useMatrices is false, so the part meshes are combined in
        // their own space.
        m_SkinnedMeshRenderer.sharedMesh.CombineMeshes(m_CombineInstances.ToArray(), false, false);
        m_SkinnedMeshRenderer.bones = m_bones.ToArray();
        m_SkinnedMeshRenderer.materials = m_Materials.ToArray();
    }
}
