/*
 * Drives the game from text. Main prepares the data folder and the scenes, then reads standard
 * input a line at a time. Each non-blank line is echoed with "> " and run, and one Engine.Frame
 * follows unless the game has quit. Run treats the first word as a command, and treats any unknown
 * word as "Object.Method", which Call invokes by reflection. Failures print a message and the loop
 * goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, then runs one command from standard input and one
/// frame at a time until the game quits or the input ends.
/// </summary>
public static class Program
{
    /// <summary>
    /// Last touch position. Release carries no coordinates, so it ends the touch where the latest
    /// touch or drag left it.
    /// </summary>
    static Vector2 finger;

    public static void Main()
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA");
        // An unset or empty GAME_DATA falls back to a "game-data" folder under the system temp
        // path.
        Application.persistentDataPath = string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "game-data") : data;
        // Created before any scene loads because the Login builder lists the files in this folder;
        // an existing folder is left as it is.
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.version = "1.0.0";
        Application.installerName = Environment.GetEnvironmentVariable("INSTALLER") ?? "";
        Scenes.Register();
        SceneManager.LoadScene("Update");
        Engine.Run(0.1f);
        string line;
        // Stops when the game asks to quit or when standard input ends, where ReadLine returns
        // null.
        while (!Application.QuitCalled && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (TargetInvocationException e)
            {
                // method.Invoke in Call wraps whatever the script threw; the inner exception is
                // the script's own and goes to the log.
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                // Unknown commands, missing objects and unparsable numbers land here; the message
                // is printed and the next line is read.
                Console.WriteLine("error: " + e.Message);
            }
            if (!Application.QuitCalled)
            {
                Engine.Frame();
            }
        }
    }

    static void Run(string line)
    {
        // Splits into at most two parts: "touch 10 20" gives "touch" and "10 20". The line is
        // already trimmed and non-blank, so words[0] exists.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "type":
                // "type Name hello world" sets the InputField on the active object "Name" to
                // "hello world"; with no text after the name the field is emptied.
                string[] parts = rest.Split(' ', 2);
                Find(parts[0]).GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
                break;
            case "touch":
                Touch(rest, TouchPhase.Began);
                break;
            case "drag":
                Touch(rest, TouchPhase.Moved);
                break;
            case "release":
                Input.SetTouch(0, finger, TouchPhase.Ended);
                break;
            case "enter":
                // Every collider in the active player's hierarchy, on active objects only, is
                // paired with the named object's first Collider2D.
                foreach (Collider2D collider in ActivePlayer().GetComponentsInChildren<Collider2D>())
                {
                    Engine.TriggerEnter(collider, Find(rest).GetComponent<Collider2D>());
                }
                break;
            case "exit":
                // Unlike enter, colliders on inactive objects are included, so an exit is still
                // reported for parts that were switched off.
                foreach (Collider2D collider in ActivePlayer().GetComponentsInChildren<Collider2D>(true))
                {
                    Engine.TriggerExit(collider, Find(rest).GetComponent<Collider2D>());
                }
                break;
            case "join":
                // The room name is registered as a level scene before loading, so any room name,
                // not only one from Scenes.LevelNames, builds a level.
                if (PhotonNetwork.JoinOrCreateRoom(rest))
                {
                    Scenes.AddLevel(rest);
                    SceneManager.LoadScene(rest);
                }
                break;
            case "remote":
                Player player = PhotonNetwork.AddRemotePlayer(rest);
                // The remote player's character uses the first prefab id, "Character0", placed at
                // the active StartPoint.
                PhotonNetwork.InstantiateFor(player, Scenes.CharacterIds[0], Find("StartPoint").transform.position, Quaternion.identity);
                break;
            case "disconnect":
                PhotonNetwork.Disconnect();
                break;
            case "wait":
                // Seconds, parsed with the invariant culture so "0.5" reads the same under every
                // locale.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(FindAny(rest), "");
                break;
            default:
                Call(words[0], rest);
                break;
        }
    }

    /// <summary>
    /// A button's OnClick: the public method of that name on one of the object's scripts, with an
    /// int, a string, or for a component parameter the name of the object that holds it.
    /// </summary>
    static void Call(string target, string arg)
    {
        // The last dot splits object from method, so object names may hold dots: "A.B.Click 3"
        // calls Click on "A.B" with "3". No dot, or a dot first, is an unknown command.
        int dot = target.LastIndexOf('.');
        if (dot <= 0)
        {
            throw new ArgumentException("unknown command " + target);
        }
        GameObject go = Find(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        // Scripts are tried in component order and methods in reflection order; the first method
        // that can take the argument runs, and nothing else is called.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = method.GetParameters();
                if (method.Name != name || ps.Length > 1 || (ps.Length == 0 && arg != ""))
                {
                    continue;
                }
                // No parameter gives no arguments. An empty argument with an optional parameter
                // passes its default. An empty argument for a required parameter gives null, and
                // the method is skipped. Otherwise the text is converted, so "3" for an int
                // parameter becomes 3.
                object[] args = ps.Length == 0 ? new object[0] : arg == "" && ps[0].IsOptional ? new[] { ps[0].DefaultValue } : arg == "" ? null : new[] { Argument(arg, ps[0].ParameterType) };
                if (args != null)
                {
                    method.Invoke(script, args);
                    return;
                }
            }
        }
        // No script had a matching method; the message repeats the call, e.g. "Menu has no public
        // method Open(3)".
        throw new ArgumentException(go.name + " has no public method " + name + (arg == "" ? "()" : "(" + arg + ")"));
    }

    static object Argument(string arg, Type type)
    {
        if (typeof(Component).IsAssignableFrom(type))
        {
            // For a component parameter the argument names an active object, and its first
            // component of that type is passed; First throws if it has none.
            return Find(arg).GetComponents<Component>().First(type.IsInstanceOfType);
        }
        if (type == typeof(GameObject))
        {
            return Find(arg);
        }
        // Other types convert from text with the invariant culture, e.g. "1.5" to float 1.5.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void Touch(string position, TouchPhase phase)
    {
        // Expects "x y" with extra spaces ignored; fewer than two numbers throws, and Main prints
        // that as an error.
        string[] xy = position.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        finger = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        Input.SetTouch(0, finger, phase);
    }

    static PlayerController ActivePlayer()
    {
        UIManager ui = Find("GameManager").GetComponent<UIManager>();
        return ui.FirstPlayer.Is_Actived ? ui.FirstPlayer : ui.SecondPlayer;
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return go;
    }

    static GameObject FindAny(string name)
    {
        // Searches active objects first, then each root in Scenes.Roots depth-first with inactive
        // ones included. Destroyed roots are skipped, and the first hit wins.
        GameObject go = GameObject.Find(name) ?? Scenes.Roots.Where(root => root).Select(root => Below(root.transform, name)).FirstOrDefault(found => found);
        if (go == null)
        {
            throw new ArgumentException("no object " + name);
        }
        return go;
    }

    static GameObject Below(Transform t, string name)
    {
        if (t.name == name)
        {
            return t.gameObject;
        }
        foreach (Transform child in t)
        {
            GameObject found = Below(child, name);
            if (found)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// One line per object: name, on the first line its position, "(inactive)" when off, "(hidden)"
    /// when its renderer is off, the clip its Animation plays, its line's two points, and its text
    /// or a player's state; an inactive object's children are left out.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<InputField>()?.text;
        PlayerController player = go.GetComponent<PlayerController>();
        if (player)
        {
            // A player's line shows its state instead of any text; a negative x scale means it
            // faces left.
            text = player.My_Character + ", hook " + player.Mygouzi_Status + ", velocity " + player.GetComponent<Rigidbody2D>().velocity + ", facing " + (go.transform.localScale.x < 0 ? "left" : "right");
        }
        Renderer renderer = go.GetComponent<Renderer>();
        LineRenderer line = go.GetComponent<LineRenderer>();
        Animation animation = go.GetComponent<Animation>();
        AnimationState clip = animation ? animation.Cast<AnimationState>().FirstOrDefault(state => animation.IsPlaying(state.name)) : null;
        // Only the top-level object gets its position, cast to Vector2 so z is dropped. Newlines
        // in text print as \n, so each object stays on one line.
        Console.WriteLine(indent + go.name + (indent == "" ? " at " + (Vector2)go.transform.position : "") + (go.activeSelf ? "" : " (inactive)")
            + (renderer && !renderer.enabled ? " (hidden)" : "") + (clip != null ? ", playing " + clip.name : "")
            + (line && line.enabled ? ", line " + (Vector2)line.GetPosition(0) + " to " + (Vector2)line.GetPosition(1) : "")
            + (string.IsNullOrEmpty(text) ? "" : ": " + text.Replace("\n", "\\n")));
        if (go.activeSelf)
        {
            foreach (Transform child in go.transform)
            {
                Show(child.gameObject, indent + "  ");
            }
        }
    }
}
