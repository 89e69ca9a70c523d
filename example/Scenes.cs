using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene files and prefabs, built in code as the editor would hold them: the host registers
    /// these builders with the Unity stand-in before the first scene loads.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Registers the main scene, one stage scene for each map record and the prefabs.
        /// </summary>
        public static void RegisterAll()
        {
            UnityHost.RegisterScene(GameBaseMgr.MAIN_SCENE, BuildMain);
            foreach (KeyValuePair<int, MapRecord> map in new MapTable("Table/map").getRecordList)
            {
                UnityHost.RegisterScene(map.Value.strPath, BuildStage);
            }

            UnityHost.RegisterPrefab("UI/MsgBox", BuildMsgBox);
            UnityHost.RegisterPrefab("UI/LoadingImg", () => new GameObject("LoadingImg"));
            UnityHost.RegisterPrefab("UI/Pannel", BuildPannel);
            UnityHost.RegisterPrefab("UI/DamageText", () => BuildPanelText("dmg"));
            UnityHost.RegisterPrefab("UI/HealText", () => BuildPanelText("heal"));
            UnityHost.RegisterPrefab("ui/miniMob", () => new GameObject("miniMob").AddComponent<Image>().gameObject);
        }

        static void BuildMain()
        {
            BuildCommon();
        }

        static void BuildStage()
        {
            Camera uiCamera = BuildCommon();
            Add<GameLogic>("GameLogic");
            SpawnManager spawn = Add<SpawnManager>("SpawnManager");
            spawn.playerAroundSpawn = spawn.gameObject.AddComponent<SpawnPlayerAround>();
            // The map's edge: where a map uses it (the boss map), movement stays inside it.
            TerrainMgr terrain = Add<TerrainMgr>("TerrainMgr");
            terrain.rect = new GameObject("MapRect").AddComponent<BoxCollider>();
            terrain.rect.transform.localScale = new Vector3(40f, 1f, 40f);
            Add<CameraMgr>("CameraMgr");

            UIPanelMgr panel = Add<UIPanelMgr>("UIPanelMgr");
            panel.uiCamera = uiCamera;
            panel.pannel = Resources.Load<GameObject>("UI/Pannel");
            panel.damage = Resources.Load<GameObject>("UI/DamageText");
            panel.heal = Resources.Load<GameObject>("UI/HealText");
        }

        /// <summary>
        /// The part every scene holds: the main camera, the UI root and GameBaseSystem with its dialogs.
        /// </summary>
        static Camera BuildCommon()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().orthographic = true;
            // The main camera looks down on the map from CameraMgr's offset.
            cam.transform.rotation = Quaternion.Euler(45f, 0f, 0f);

            GameObject uiRoot = new GameObject("UIRoot");
            uiRoot.tag = "AttachUI";

            // The UI has its own camera that stays still while the main camera follows the player.
            Camera uiCamera = new GameObject("UI Camera").AddComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.transform.SetParent(uiRoot.transform);

            GameObject root = new GameObject("GameBaseSystem");
            root.transform.SetParent(uiRoot.transform);
            GameBaseSystem system = root.AddComponent<GameBaseSystem>();
            Wire(system, uiCamera);

            // A dialog starts closed; GameBaseSystem opens the one its state asks for.
            system.mainDlg.gameObject.SetActive(false);
            system.playDlg.gameObject.SetActive(false);
            system.userShopDlg.gameObject.SetActive(false);
            system.playDlg.joystick.gameObject.SetActive(false);

            // The shop screen holds a slot for each row of the map-group sheet.
            List<UIShopSlot> slots = new List<UIShopSlot>();
            foreach (KeyValuePair<int, MapGroupRecord> row in new MapGroupTable("Table/map_group").getRecordList)
            {
                UIShopSlot slot = Child(system.userShopDlg, "slot" + row.Key).AddComponent<UIShopSlot>();
                Wire(slot, uiCamera);
                slot.btnSlot.gameObject.name = "btnSlot" + row.Key;
                slots.Add(slot);
            }
            system.userShopDlg.slotList = slots.ToArray();

            // The debug tools: uGuiMgr with its debug dialog, the system info beside it (shown by the
            // dialog's info button) and a debug button that opens the dialog.
            uGuiMgr gui = Add<uGuiMgr>("uGuiMgr");
            gui.m_DebugDlg = Child(gui, "DebugDlg").AddComponent<DebugDlg>();
            gui.m_DebugDlg.m_ShowSystemInfo = false;
            gui.m_DebugDlg.m_SystemInfoDlg = Child(gui, "SystemInfoDlg").AddComponent<SystemInfoDlg>();
            Wire(gui.m_DebugDlg, uiCamera);
            Wire(gui.m_DebugDlg.m_SystemInfoDlg, uiCamera);
            gui.m_DebugDlg.m_SystemInfoDlg.gameObject.SetActive(false);
            Child(uiRoot.transform, "btnDebug").AddComponent<Button>().onClick.AddListener(gui.OpenDebugDlg);
            return uiCamera;
        }

        static T Add<T>(string _name) where T : Component
        {
            return new GameObject(_name).AddComponent<T>();
        }

        static GameObject BuildPannel()
        {
            GameObject obj = new GameObject("Pannel");
            UIPanelEntity entity = obj.AddComponent<UIPanelEntity>();
            entity.attach = new GameObject("attach");
            entity.attach.transform.SetParent(obj.transform);
            return obj;
        }

        static GameObject BuildPanelText(string _name)
        {
            GameObject obj = new GameObject(_name);
            obj.AddComponent<UIPanelText>().textShow = obj.AddComponent<Text>();
            return obj;
        }

        static GameObject BuildMsgBox()
        {
            GameObject obj = new GameObject("MsgBox");
            Wire(obj.AddComponent<UIMsgBox>(), null);
            return obj;
        }

        /// <summary>
        /// Wires what the inspector would: every null public field of a UI type or of a dialog gets a
        /// child object of the field's name holding that component (wired the same way); a GameObject
        /// field gets a plain child; arrays get an empty array; cameras get the main camera.
        /// </summary>
        static void Wire(Component _comp, Camera _camera)
        {
            foreach (FieldInfo field in _comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (null != field.GetValue(_comp) && !(field.GetValue(_comp) is UnityEngine.Object obj && obj == null))
                {
                    continue;
                }

                Type type = field.FieldType;
                if (type.IsArray)
                {
                    field.SetValue(_comp, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type == typeof(Camera))
                {
                    field.SetValue(_comp, _camera);
                }
                else if (type == typeof(GameObject))
                {
                    field.SetValue(_comp, Child(_comp, field.Name));
                }
                else if (type == typeof(Transform))
                {
                    field.SetValue(_comp, Child(_comp, field.Name).transform);
                }
                else if (IsWired(type))
                {
                    Component child = Child(_comp, field.Name).AddComponent(type);
                    field.SetValue(_comp, child);
                    Wire(child, _camera);
                }
            }
        }

        static bool IsWired(Type _type)
        {
            if (_type.IsAbstract || !typeof(Component).IsAssignableFrom(_type))
            {
                return false;
            }
            if (_type.Namespace == "UnityEngine.UI" || _type.Namespace == "uTools")
            {
                return true;
            }
            return typeof(UIDlgBase).IsAssignableFrom(_type) || typeof(UIMainDlg) == _type || typeof(UIPlayDlg) == _type;
        }

        static GameObject Child(Component _parent, string _name)
        {
            GameObject obj = new GameObject(_name);
            obj.transform.SetParent(_parent.transform);
            return obj;
        }
    }
}
