// The start: does the engine's part for the game's scripts. It launches the game with the scene
// that holds StartupLoader, builds each scene the scripts load (Scenes), runs the frames, and
// turns typed commands into taps, swipes, Back presses and button presses.
using System.Linq;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string usage = "commands: tap NAME | swipe up|down|left|right [NAME] | back | click NAME | alert LABEL | wait SECONDS | show [NAME] | quit";

    public static void Main() {
        Boot();
        System.Console.WriteLine(usage);
        string line;
        while((line = System.Console.ReadLine()) != null) {
            try {
                if(!Run(line)) {
                    break;
                }
            } catch(System.Exception e) {
                System.Console.WriteLine("Error: " + e);
            }
        }
    }

    /// <summary>
    /// A launch: the startup scene, then frames until the scene it loads has started.
    /// </summary>
    public static void Boot() {
        Engine.Restart();
        Engine.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("Startup");
        Wait(0.1f);
    }

    /// <summary>
    /// Carries out one typed command, then runs two frames, so that a scene it loads has started;
    /// false once the game is to end.
    /// </summary>
    public static bool Run(string line) {
        var words = line.Trim().Split(new[] {' '}, 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch(words[0]) {
            case "tap":
                Tap(arg);
                break;
            case "swipe":
                Swipe(arg);
                break;
            case "back":
                // The phone's Back key, held for three frames.
                Input.Press(KeyCode.Escape, 3);
                Wait(3 * Engine.frameSeconds);
                break;
            case "click":
                Click(arg);
                break;
            case "alert":
                if(!Alert.Press(arg)) {
                    System.Console.WriteLine("No alert button " + arg);
                }
                break;
            case "wait":
                Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(arg);
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                System.Console.WriteLine(usage);
                break;
        }
        Engine.Step();
        Engine.Step();
        return !Application.quitRequested;
    }

    public static void Wait(float seconds) {
        for(var i = 0; i < System.Math.Round(seconds / Engine.frameSeconds); i++) {
            Engine.Step();
        }
    }

    /// <summary>
    /// The object a finger lands on, if it takes touches: active, and no disabled collider.
    /// </summary>
    static GameObject Target(string name, out GameObject picked) {
        var target = GameObject.Find(name);
        var collider = target == null ? null : target.GetComponent<Collider>();
        picked = target != null && (collider == null || collider.enabled) ? target : null;
        if(target == null) {
            System.Console.WriteLine("Nothing called " + name + " here");
        }
        return target;
    }

    static Vector2 ScreenPoint(GameObject target) {
        return Camera.main.WorldToScreenPoint(target.transform.position);
    }

    static void Tap(string name) {
        GameObject picked;
        var target = Target(name, out picked);
        if(target == null) {
            return;
        }
        if(picked == null) {
            System.Console.WriteLine(name + " takes no touch now");
        } else {
            picked.SendMessage("OnMouseDown");
        }
        EasyTouch.Touch(picked, ScreenPoint(target), ScreenPoint(target));
    }

    /// <summary>
    /// A 300 pixel swipe from the screen's centre, or from the named object.
    /// </summary>
    static void Swipe(string arg) {
        var words = arg.Split(new[] {' '}, 2);
        var directions = new[] {"up", "down", "left", "right"};
        var index = System.Array.IndexOf(directions, words[0]);
        if(index < 0) {
            System.Console.WriteLine(usage);
            return;
        }
        var direction = new[] {new Vector2(0f, 1f), new Vector2(0f, -1f), new Vector2(-1f, 0f), new Vector2(1f, 0f)}[index];
        GameObject picked = null;
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        if(words.Length > 1) {
            var target = Target(words[1], out picked);
            if(target == null) {
                return;
            }
            start = ScreenPoint(target);
        }
        EasyTouch.Touch(picked, start, start + direction * 300f);
    }

    static void Click(string name) {
        var target = GameObject.Find(name);
        var button = target == null ? null : target.GetComponent<Button>();
        if(button == null) {
            System.Console.WriteLine("No button " + name + " here");
        } else if(!button.interactable) {
            System.Console.WriteLine(name + " is locked");
        } else {
            button.onClick();
        }
    }

    /// <summary>
    /// The scene's active objects as a tree, or one object's state.
    /// </summary>
    static void Show(string name) {
        if(name == "") {
            foreach(var root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) {
                ShowTree(root, "");
            }
            return;
        }
        var target = GameObject.Find(name);
        if(target == null) {
            System.Console.WriteLine("Nothing called " + name + " here");
            return;
        }
        System.Console.WriteLine(name + " at " + target.transform.position);
        var station = target.GetComponent<ATStation>();
        if(station != null) {
            System.Console.WriteLine("  passengers: " + string.Join(", ", station.passengers));
        }
        var animator = target.GetComponent<Animator>();
        if(animator != null) {
            System.Console.WriteLine("  animation: " + animator.state + string.Concat(animator.bools.Select(b => ", " + b.Key + " " + b.Value)));
        }
        var text = target.GetComponentInChildren<TMPro.TMP_Text>();
        if(text != null) {
            System.Console.WriteLine("  text: " + text.text + " " + text.color);
        }
        var image = target.GetComponent<Image>();
        if(image != null) {
            System.Console.WriteLine("  image: " + image.color);
        }
        var button = target.GetComponent<Button>();
        if(button != null) {
            System.Console.WriteLine("  button: " + (button.interactable ? "open" : "locked"));
        }
        var collider = target.GetComponent<Collider>();
        if(collider != null) {
            System.Console.WriteLine("  collider: " + (collider.enabled ? "on" : "off"));
        }
    }

    static void ShowTree(Transform t, string indent) {
        System.Console.WriteLine(indent + t.gameObject.name);
        foreach(var child in Object.FindObjectsOfType<Transform>().Where(c => c.parent == t)) {
            ShowTree(child, indent + "  ");
        }
    }
}
