// The host: does Unity's part for the game. It registers the scenes, loads scene 0, runs frames in simulated
// time and reads typed commands (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Reset(Application.persistentDataPath);
            Scenes.Register();
            Engine.LoadNow(0);
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " (type commands; 'show' prints the screen, 'quit' ends)");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                try { Console.WriteLine(Command(words)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            foreach (GameObject go in Engine.SceneObjects())
                go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Applies one typed command, runs the frames it takes and says what happened.</summary>
        public static string Command(string[] w)
        {
            switch (w[0])
            {
                case "click":
                    GameObject target = Find(w[1]);
                    if (target.GetComponent<Button>() != null) target.GetComponent<Button>().onClick.Invoke();
                    else target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
                    break;
                case "select": Find(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]); break;
                case "type": Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : ""; break;
                case "tap":
                    Input.mousePosition = Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
                    Input.SetMouseButton(0, true);
                    Engine.Frame();
                    Input.SetMouseButton(0, false);
                    break;
                case "mouse":
                    string[] xy = w[2].Split(' ');
                    Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
                    if (w[1] != "move") Input.SetMouseButton(0, w[1] == "down");
                    break;
                case "drag":
                    // The panel's event trigger: a drag by the pointer's delta, then its end.
                    NewBBCrapsControllerMultiplayer craps = UnityEngine.Object.FindObjectOfType<NewBBCrapsControllerMultiplayer>() ?? throw new ArgumentException("no table here");
                    craps.OnDrag(new PointerEventData { delta = new Vector2(float.Parse(w[1]), float.Parse(w[2])) });
                    craps.OnEndDrag(new PointerEventData());
                    break;
                case "axis": Input.SetAxis(w[1], float.Parse(w[2])); break;
                case "button": Input.SetButton(w[1], w[2] == "down"); break;
                case "screen": Screen.SetResolution(int.Parse(w[1]), int.Parse(w[2]), false); break;
                case "wait": Engine.Run(float.Parse(w[1])); return "scene " + SceneManager.GetActiveScene().name;
                case "show": return Show();
                default: return "unknown command " + w[0];
            }
            Engine.Frame();
            return "ok";
        }

        static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
        }

        /// <summary>The scene's name, every active text, what the renderer would draw, and the controls that can be clicked.</summary>
        public static string Show()
        {
            var all = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            var lines = all.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text.Length > 0 && t.name != "ResultValue").Select(t => "  " + t.name + ": " + t.text).ToList();
            lines.Insert(0, "scene " + SceneManager.GetActiveScene().name);
            if (Camera.main) lines.Add("  [camera] " + Camera.main.transform.position + " fov " + Camera.main.fieldOfView);
            string[] images = all.Select(g => g.GetComponent<Image>()).Where(i => i != null && i.enabled && i.sprite != null).Select(i => i.name + "=" + i.sprite.name)
                .Concat(all.Select(g => g.GetComponent<RawImage>()).Where(i => i != null && i.enabled && i.texture != null).Select(i => i.name + "=" + i.texture.name)).ToArray();
            if (images.Length > 0) lines.Add("  [images] " + string.Join(" ", images));
            BBSinglePlayerCharacterController player = UnityEngine.Object.FindObjectOfType<BBSinglePlayerCharacterController>();
            if (player)
            {
                Animator animator = player.GetComponent<Animator>();
                lines.Add("  [character] " + player.name + string.Concat(new[] { "Hi", "dance", "Jump" }.Select(b => " " + b + "=" + animator.GetBool(b)))
                    + string.Concat(new[] { "Speed", "Direction" }.Select(f => " " + f + "=" + animator.GetFloat(f).ToString("0.##"))));
            }
            BBNewDiceSP[] dice = all.Select(g => g.GetComponent<BBNewDiceSP>()).Where(d => d != null).ToArray();
            if (dice.Length > 0) lines.Add("  [dice] " + string.Join(" ", dice.Select(d => d.name + "=" + d.GetDiceCount())));
            GameObject[] chips = GameObject.FindGameObjectsWithTag("betChip").Concat(GameObject.FindGameObjectsWithTag("payChip")).ToArray();
            if (chips.Length > 0) lines.Add("  [chips] " + string.Join(" ", chips.Select(c => c.name + "=" + c.GetComponent<BBChipDataMultiplayer>().betValue)));
            GameObject puck = GameObject.Find("_indicator_ON_OFF");
            if (puck) lines.Add("  [puck] " + (all.FirstOrDefault(g => g.name.StartsWith("CASINOPOS_") && Vector3.Distance(g.transform.position, puck.transform.position) < 0.01f)?.name ?? "moving"));
            NewBBCrapsControllerMultiplayer table = UnityEngine.Object.FindObjectOfType<NewBBCrapsControllerMultiplayer>();
            if (table) lines.Add("  [panel] " + table.rectToDrag.name + " " + table.rectToDrag.position);
            lines.Add("  [buttons] " + string.Join(" ", all.Where(g => g.GetComponent<Button>() != null).Select(g => g.name)));
            lines.Add("  [toggles] " + string.Join(" ", all.Where(g => g.GetComponent<Toggle>() != null).Select(g => g.name + (g.GetComponent<Toggle>().isOn ? "(on)" : "(off)"))));
            lines.Add("  [dropdowns] " + string.Join(" ", all.Where(g => g.GetComponent<Dropdown>() != null).Select(g => g.name + "=" + g.GetComponent<Dropdown>().value)));
            return string.Join(Environment.NewLine, lines);
        }
    }
}
