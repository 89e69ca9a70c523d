using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: does the host's part of Unity (bakes the sheets, registers the scene and prefab
    /// builders, loads the main scene) and then reads typed commands, one a line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Each simulated frame advances time by about 0.033 s, so 30 frames make one second of
        /// game time.
        /// </summary>
        const float Step = 1f / 30f;

        public static int Main(string[] args)
        {
            // A relative path such as the default "save" resolves against the current directory,
            // so each run with the same working folder reuses the same saves.
            Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
            Directory.CreateDirectory(Application.persistentDataPath);
            Start();
            Console.WriteLine("main scene loaded; commands: frames N, click NAME, toggle NAME on|off, key NAME, drag DX DY N, show, quit");

            string line;
            // ReadLine returns null at end of input, which ends the loop as "quit" does.
            while (null != (line = Console.ReadLine()))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                // A missing argument or a bad number throws inside Run; the error is printed and
                // the loop reads the next line.
                try
                {
                    Console.WriteLine(Run(words));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e);
                }
            }
            return 0;
        }

        /// <summary>
        /// Bakes the tables as the editor does before Play, then opens the game.
        /// </summary>
        public static void Start()
        {
            // Tables are baked before Open because Scenes.RegisterAll builds a MapTable from
            // "Table/map" to register one stage scene per map.
            TableMaker.BakeAll();
            Open();
        }

        /// <summary>
        /// Registers the builders and opens the main scene, whose GameBaseSystem loads the tables.
        /// </summary>
        public static void Open()
        {
            Scenes.RegisterAll();
            GameBaseMgr.Instance.OpenMainScene();
            // Two frames run before the first command is read.
            UnityHost.Frames(2, Step);
        }

        public static string Run(string[] w)
        {
            switch (w[0])
            {
                case "frames":
                    UnityHost.Frames(int.Parse(w[1]), Step);
                    return "ran " + w[1] + " frames";
                case "click":
                    return Click(w[1]);
                case "toggle":
                    // Any third word other than "on", or no third word, switches the toggle off.
                    return SetToggle(w[1], w.Length > 2 && w[2] == "on");
                case "key":
                    KeyCode key;
                    // The key name is matched case-insensitively, so "escape" and "Escape" give
                    // the same KeyCode.
                    if (!Enum.TryParse(w[1], true, out key))
                    {
                        return "unknown key " + w[1];
                    }
                    Input.SetKeyDown(key);
                    // One frame runs so the key-down is seen by the code that polls input.
                    UnityHost.Frame(Step);
                    return "key " + w[1];
                case "drag":
                    return Drag(float.Parse(w[1]), float.Parse(w[2]), int.Parse(w[3]));
                case "show":
                    return Show();
            }
            return "unknown command " + w[0];
        }

        /// <summary>
        /// Invokes the onClick of the active Button whose object is _name, as the event system does.
        /// </summary>
        public static string Click(string _name)
        {
            // Only interactable buttons on active objects match; when several share the name, the
            // first in the host's object order is clicked.
            Button button = Active<Button>().FirstOrDefault(b => b.gameObject.name == _name && b.interactable);
            if (null == button)
            {
                return "no active button " + _name;
            }
            button.onClick.Invoke();
            // A frame runs after the click so its effects show in the next command's output.
            UnityHost.Frame(Step);
            return "clicked " + _name;
        }

        static string SetToggle(string _name, bool _on)
        {
            Toggle toggle = Active<Toggle>().FirstOrDefault(t => t.gameObject.name == _name);
            if (null == toggle)
            {
                return "no active toggle " + _name;
            }
            toggle.isOn = _on;
            UnityHost.Frame(Step);
            return _name + " " + (_on ? "on" : "off");
        }

        /// <summary>
        /// Presses at the screen centre, moves by (dx, dy) pixels, holds for n frames and releases.
        /// </summary>
        public static string Drag(float _dx, float _dy, int _frames)
        {
            // For an 800x600 screen the press lands at (400, 300), and "drag 50 0 10" holds at
            // (450, 300) for 10 frames.
            Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Input.SetMousePosition(centre);
            Input.SetMouseButton(0, true);
            UnityHost.Frame(Step);
            Input.SetMousePosition(centre + new Vector3(_dx, _dy, 0f));
            UnityHost.Frames(_frames, Step);
            Input.SetMouseButton(0, false);
            // The joystick closes 0.15 s after the release.
            UnityHost.Frames(5, Step);
            return "dragged " + _dx + "," + _dy + " for " + _frames + " frames";
        }

        /// <summary>
        /// Objects inactive in the hierarchy are skipped, and only the first T component on each
        /// object is returned; the scan is lazy, so it runs again each time it is enumerated.
        /// </summary>
        static IEnumerable<T> Active<T>() where T : Component
        {
            foreach (GameObject obj in UnityHost.AllObjects())
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                T comp = obj.GetComponent<T>();
                if (null != comp)
                {
                    yield return comp;
                }
            }
        }

        /// <summary>
        /// What a player would see: states, open dialogs with their texts, the player and the stage.
        /// </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("state: " + XcSingleton<GameSystemMgr>.Instance.getState
                + "  scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            GameLogicMgr logic = XcSingleton<GameLogicMgr>.Instance;
            // The logic line is printed only during play and only when both the logic manager and
            // the map record exist, since it reads from both.
            if (null != logic.getLogicMgr && null != logic.getMapRecord && XcSingleton<GameSystemMgr>.Instance.getState == GameSystemMgr.eSTATE.play)
            {
                sb.AppendLine("logic: " + logic.getLogicMgr.getCurState + "  map: " + logic.getMapRecord.index
                    + "  wave: " + logic.getWaveIdx + "  camera: " + (null == Camera.main ? "none" : Camera.main.orthographicSize
                    + string.Format(" at ({0:0.0}, {1:0.0})", Camera.main.transform.position.x, Camera.main.transform.position.z))
                    + (logic.isPause ? "  (paused)" : ""));
            }

            foreach (MonoBehaviour dlg in Active<MonoBehaviour>().Where(IsDialog))
            {
                List<string> texts = new List<string>();
                foreach (Text text in dlg.GetComponentsInChildren<Text>())
                {
                    // A text counts for this dialog only if no nearer dialog encloses it, so
                    // nested dialogs do not list each other's texts; empty texts are skipped.
                    if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text) && text.GetComponentInParentDialog() == dlg)
                    {
                        texts.Add(text.gameObject.name + "=" + text.text);
                    }
                }
                List<string> buttons = dlg.GetComponentsInChildren<Button>()
                    .Where(b => b.gameObject.activeInHierarchy && b.GetComponentInParentDialog() == dlg)
                    .Select(b => b.gameObject.name).ToList();
                sb.AppendLine("dialog " + dlg.GetType().Name + ": " + string.Join(" ", texts)
                    + (buttons.Count > 0 ? "  buttons: " + string.Join(" ", buttons) : ""));
            }

            UserEntity player = logic.getPlayer;
            // The player line is skipped when there is no living player, such as on the main
            // screen.
            if (EntityBase.IsLife(player))
            {
                Vector3 pos = player.getMover.getPos;
                sb.AppendLine(string.Format("player: level {0} size {1:0.00} pos ({2:0.0}, {3:0.0}) exp {4:0}",
                    player.getUserData.expData.getLevel, player.getModel.getSize, pos.x, pos.z, player.getUserData.expData.getExp));
            }
            GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
            sb.AppendLine(string.Format("score {0} best {1} gold {2} run gold {3}", info.gameData.getScore,
                info.gameData.getBestScore, info.gameData.getGold, logic.getGold));
            GPLeaderBoard board = GooglePlayManager.Instance.GetLeaderBoard(info.GetLeaderboard());
            // The cloud score shows "none" when the leaderboard is missing or has no score for the
            // current player.
            GPScore cloud = null == board ? null : board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
            sb.AppendLine("banner " + (AndroidAdMobController.Instance.IsBannerOnScreen ? "shown" : "hidden")
                + "  cloud score " + (null == cloud ? "none" : cloud.LongScore.ToString()));
            sb.AppendLine(string.Format("monsters {0} objects {1} mini map markers {2}", XcSingleton<EntityMgr>.Instance.getMonsterList.Count,
                XcSingleton<EntityMgr>.Instance.getObjectList.Count, UnityHost.AllObjects().Count(o => o.name == "miniMob(Clone)" && o.activeInHierarchy)));
            // TrimEnd drops the newline that the last AppendLine leaves.
            return sb.ToString().TrimEnd();
        }

        static bool IsDialog(MonoBehaviour _comp)
        {
            // Subclasses of UIDlgBase count through "is", while the other three types are matched
            // with their own subclasses too.
            return _comp is UIDlgBase || _comp is UIMainDlg || _comp is UIPlayDlg || _comp is UIMsgBox;
        }

        static MonoBehaviour GetComponentInParentDialog(this Component _comp)
        {
            // The walk starts at the component's own object, so a dialog is its own nearest
            // dialog; it climbs to the root and returns null if no dialog is found.
            for (Transform t = _comp.transform; null != t; t = t.parent)
            {
                foreach (MonoBehaviour m in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (IsDialog(m))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}
