// Code2Learn.exe, the player: the one short example that does the engine's part. Scenes are not written: its table
// names the scripts on each scene, and a field that a scene leaves empty gets a new object named after the field.
// It loads a scene (splash unless one is named), runs frames and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each entry builds one scene's objects when that scene loads. Open copies all of them into
    /// Engine.Scenes. "loading" gets its private speed field set to 50 by reflection before the
    /// field fill in Add. "survival_mode_level" builds nothing. Both leaderboard scenes build the
    /// same LeaderBoardManager.
    /// </summary>
    static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        ["splash"] = () => Add<splash>(),
        ["loading"] = () => Add<loading>(s => typeof(loading).GetField("speed", Private).SetValue(s, 50f)),
        ["main_menu"] = () => Add<main_menu>(),
        ["settings"] = () => Add<settings>(),
        ["login"] = () => Add<login>(),
        ["join_group"] = () => Add<Extlogin>(),
        ["register_User"] = () => Add<register_User>(),
        ["code2learn"] = () => Add<mcq_provider>(),
        ["CheckActivity"] = () => Add<CheckActivity>(),
        ["Quiz"] = () => Add<FillIntheBlankCustom>(Letters),
        ["Quiz2"] = () => Add<QuestionMaker>(),
        ["Quiz3"] = () => Add<FillMaker>(),
        ["Result"] = () => Add<Result>(),
        ["OfflineQuiz"] = () => Add<FillIntheBlankCustom2>(Letters),
        ["OfflineMCQ"] = () => Add<QuestionMaker2>(),
        ["OfflineFill"] = () => Add<FillMaker2>(),
        ["Result2"] = () => Add<Result2>(),
        ["leaderboards"] = () => Add<LeaderBoardManager>(),
        ["leaderboardsSurvival"] = () => Add<LeaderBoardManager>(),
        ["free_final"] = () => { Add<ChooseLevel>(); Levels(); },
        ["sur_final"] = () => { Add<sur_final>(); Add<ChooseLevel>(); Levels(); },
        ["survival_mode_level"] = () => { },
        ["FillIntheBlank"] = () => Add<FillIntheBlank>(Letters),
        ["FillIntheBlankSurvival"] = () => Add<FillIntheBlankSurvival>(Letters),
        ["CheckCount"] = () => Add<CheckCount>(),
        ["db"] = () => Add<db>(),
        ["sur_bjs"] = () => Add<sur_bjs>(),
        ["sur_dt"] = () => Add<sur_dt>(),
        ["SaveScore"] = () => Add<SaveScore>(),
        ["DisabledButtonWhenClick"] = () => Add<DisabledButtonWhenClick>(),
    };

    /// <summary>
    /// These are the instance non-public flags. Add combines them with Public so that private
    /// [SerializeField] fields are reached as well as public ones.
    /// </summary>
    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    /// <summary>
    /// Add makes an object named name, or the type's name when name is null, and adds T. It runs
    /// set first, so any field set assigns is still non-null when the fill below runs and is kept.
    /// Each public or [SerializeField] field typed as a UnityEngine.Object that is still null then
    /// gets a value from Field under the field's own name. For example, a null public Text field
    /// named score becomes a Text on a new object called score.
    /// </summary>
    static T Add<T>(Action<T> set = null, string name = null) where T : MonoBehaviour
    {
        var script = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        set?.Invoke(script);
        foreach (var field in typeof(T).GetFields(Private | System.Reflection.BindingFlags.Public))
        {
            if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && field.GetValue(script) == null)
            {
                field.SetValue(script, Field(field.Name, field.FieldType));
            }
        }
        return script;
    }

    /// <summary>
    /// Field returns a plain new instance for types that are neither GameObject nor a Component,
    /// such as Sprite or AudioMixer. Anything else gets a new object carrying Text, Image, Button
    /// and InputField. That way, whichever of those four a script asks for, it exists, and the
    /// player's type, click and show commands can reach the object. Field then returns the object
    /// itself, or the requested component, which is added when it is not one of the four.
    /// </summary>
    static object Field(string name, Type type)
    {
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            return Activator.CreateInstance(type);
        }
        var go = new GameObject(name);
        go.AddComponent<Text>();
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<InputField>();
        return type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
    }

    // The letter panel of the word scrambles, 160 wide, and its letter buttons, 40 wide.
    static void Letters(MonoBehaviour script)
    {
        var panel = Add<WrapHorizontalOverflow>(null, "ParentPanel");
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 0);
        // The prefab comes from Field, so it is a GameObject carrying the four UI components.
        var letter = (GameObject)Field("buttonPrefab", typeof(GameObject));
        letter.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 0);
        // GetField with no binding flags finds only public fields, so ParentPanel and buttonPrefab
        // must be public on the script. Because Letters runs as Add's set, the fill that follows
        // leaves these two values in place.
        script.GetType().GetField("ParentPanel").SetValue(script, panel.transform);
        script.GetType().GetField("buttonPrefab").SetValue(script, letter);
    }

    static void Levels()
    {
        foreach (var level in new[] { 1, 2, 3 })
        {
            // Each level gets its own object, Level1 to Level3, with asLevel set to its number and
            // a Button added, so "click Level2" finds it.
            Add<CheckLevel>(s => { s.asLevel = level; s.gameObject.AddComponent<Button>(); }, "Level" + level);
        }
    }

    public static void Open(string scene)
    {
        // Same-named entries already in Engine.Scenes are overwritten. A scene that is not in the
        // table prints a message in Engine.Load and builds nothing.
        foreach (var entry in Table)
        {
            Engine.Scenes[entry.Key] = entry.Value;
        }
        Engine.Load(scene);
    }

    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "splash");
        // Commands are read until standard input ends, so piping a file of commands runs it line
        // by line.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Do(line);
        }
    }

    // wait SECONDS, key KEY, type NAME TEXT, click NAME, call METHOD [ARGS], load SCENE, dialog BUTTON, show.
    // Each but wait and show is followed by one frame.
    public static void Do(string line)
    {
        // Split(' ') keeps empty words, so "type a  b" gives an empty word between a and b, and
        // the rejoin below puts the double space back.
        var words = line.Trim().Split(' ');
        var arg = words.Length > 1 ? words[1] : "";
        // The lookup happens for every command, including ones that do not use it. Find returns
        // only active objects, so an inactive input or button is reported as missing.
        var target = GameObject.Find(arg);
        switch (words[0])
        {
            case "":
                return;
            case "wait":
                // The seconds are converted at 60 frames a second and rounded, so "wait 0.5" runs
                // 30 frames and "wait 0" runs none. The number is read with the invariant culture,
                // so it takes 0.5, not 0,5.
                for (int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
                {
                    Engine.Frame();
                }
                return;
            case "key":
                // The name must match a KeyCode member, as in "key Escape". Engine.Frame clears
                // the key after one frame, so Input.GetKeyDown sees it for exactly the frame that
                // follows.
                Engine.key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
                break;
            case "type":
                var text = string.Join(" ", words.Skip(2));
                // A Dropdown is checked first and takes an item index. Otherwise the InputField
                // text is set, and its setter also copies the text into the object's Text, which
                // is what show prints.
                if (target?.GetComponent<Dropdown>() != null)
                {
                    target.GetComponent<Dropdown>().value = int.Parse(text);
                }
                else if (target?.GetComponent<InputField>() != null)
                {
                    target.GetComponent<InputField>().text = text;
                }
                else
                {
                    Console.WriteLine("No active input named " + arg);
                }
                break;
            case "click":
                var button = target?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("No active button named " + arg);
                }
                else if (button.interactable)
                {
                    Engine.Run(button.onClick.Invoke);
                }
                break;
            case "call":
                // GetMethod with no flags finds public methods only. The first active script that
                // has one wins.
                var script = Engine.Behaviours.FirstOrDefault(b => b.GetType().GetMethod(arg) != null);
                if (script == null)
                {
                    Console.WriteLine("No script of this scene has a method " + arg);
                    return;
                }
                var method = script.GetType().GetMethod(arg);
                Engine.Run(() => method.Invoke(script, method.GetParameters()
                    .Select((p, i) => i + 2 < words.Length ? Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture) : null).ToArray()));
                break;
            case "load":
                // This only records the scene as pending; the frame that follows loads it at its
                // end.
                SceneManager.LoadScene(arg);
                break;
            case "dialog":
                // The dialog is pressed by the label of one of its two buttons.
                Engine.Run(() => AndroidJavaObject.Press(arg));
                break;
            case "show":
                // Only active objects are listed. Newlines in a Text are escaped so each object
                // stays on one line, and no frame follows.
                foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
                {
                    var shown = go.GetComponent<Text>();
                    var input = go.GetComponent<InputField>();
                    var pressable = go.GetComponent<Button>();
                    Console.WriteLine("  " + go.name + (shown != null ? " text \"" + shown.text?.Replace("\n", "\\n") + "\"" : "")
                        + (input != null ? " input \"" + input.text + "\"" : "") + (pressable == null ? "" : pressable.interactable ? " button on" : " button off"));
                }
                return;
            default:
                Console.WriteLine("Unknown command: " + line);
                return;
        }
        // A single frame lets Update, coroutines and any pending scene load react to the command.
        Engine.Frame();
    }
}
