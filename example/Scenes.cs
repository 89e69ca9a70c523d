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
        public const string MainScene = "Main";

        /// <summary>
        /// Registers the main scene, one stage scene for each map record and the prefabs.
        /// </summary>
        public static void RegisterAll()
        {
            UnityHost.RegisterScene(MainScene, BuildMain);
            foreach (KeyValuePair<int, MapRecord> map in XcSingleton<TableMgr>.Instance.mapTable.getRecordList)
            {
                UnityHost.RegisterScene(map.Value.strPath, BuildStage);
            }

            UnityHost.RegisterPrefab("UI/MsgBox", BuildMsgBox);
            UnityHost.RegisterPrefab("UI/LoadingImg", () => new GameObject("LoadingImg"));
        }

        static void BuildMain()
        {
            BuildCommon();
        }

        static void BuildStage()
        {
            GameObject root = BuildCommon();
            root.SetActive(false);

            Add<GameLogic>("GameLogic");
            SpawnManager spawn = Add<SpawnManager>("SpawnManager");
            spawn.playerAroundSpawn = spawn.gameObject.AddComponent<SpawnPlayerAround>();
            Add<TerrainMgr>("TerrainMgr");
            Add<CameraMgr>("CameraMgr");

            GameObject panelRoot = new GameObject("UIPanelMgr");
            panelRoot.SetActive(false);
            UIPanelMgr panel = panelRoot.AddComponent<UIPanelMgr>();
            panel.uiCamera = Camera.main;
            panel.pannel = Prefab("Pannel");
            panel.damage = Prefab("DamageText");
            panel.heal = Prefab("HealText");
            panelRoot.SetActive(true);

            root.SetActive(true);
        }

        /// <summary>
        /// The part every scene holds: the main camera, the UI root and GameBaseSystem with its dialogs.
        /// </summary>
        static GameObject BuildCommon()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            Camera camera = cam.AddComponent<Camera>();
            camera.orthographic = true;

            GameObject uiRoot = new GameObject("UIRoot");
            uiRoot.tag = "AttachUI";

            GameObject root = new GameObject("GameBaseSystem");
            root.SetActive(false);
            root.transform.SetParent(uiRoot.transform);
            GameBaseSystem system = root.AddComponent<GameBaseSystem>();
            Wire(system, camera);

            // A dialog starts closed; GameBaseSystem opens the one its state asks for.
            system.mainDlg.gameObject.SetActive(false);
            system.playDlg.gameObject.SetActive(false);
            system.userShopDlg.gameObject.SetActive(false);
            system.playDlg.joystick.gameObject.SetActive(false);
            root.SetActive(true);
            return root;
        }

        static T Add<T>(string _name) where T : Component
        {
            GameObject obj = new GameObject(_name);
            obj.SetActive(false);
            T comp = obj.AddComponent<T>();
            obj.SetActive(true);
            return comp;
        }

        static GameObject Prefab(string _name)
        {
            GameObject obj = new GameObject(_name);
            obj.SetActive(false);
            obj.AddComponent<Text>();
            return obj;
        }

        static GameObject BuildMsgBox()
        {
            GameObject obj = new GameObject("MsgBox");
            obj.SetActive(false);
            Wire(obj.AddComponent<UIMsgBox>(), Camera.main);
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
