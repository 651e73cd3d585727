// The Unity player's part: registers the scenes and prefabs, loads the DirectorScene, runs frames and carries out
// the commands a person would give (README, "Commands").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Text commands drive the game through this class. Each command acts on the loaded scenes and then
/// usually runs at least one Player frame, so its effect has taken hold before the answer is
/// written. Answers start with "ok" or "error", except "screen", which writes the multi-line dump.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Every answer goes to this writer. In Program it is Console.Out, one answer per input line.
    /// </summary>
    private readonly TextWriter output;

    public GameHost(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Scenes.Register runs before the first LoadScene, which asks for "DirectorScene" by one of
    /// the registered names. The single Player.Frame afterwards lets that scene come up before the
    /// first command is read.
    /// </summary>
    public void Start()
    {
        LocalServer.Start();
        Scenes.Register();
        SceneManager.LoadScene("DirectorScene");
        Player.Frame();
    }

    public void Execute(string line)
    {
        // Runs of spaces collapse, so "  wait   2 " gives the words "wait" and "2". A blank line
        // writes nothing at all. A missing argument, as in a bare "wait", throws
        // IndexOutOfRangeException, which the catch below reports as an error line.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse the same under any system locale.
                    // The reply shows Time.unscaledTime to one decimal place.
                    Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    output.WriteLine("ok, time " + Time.unscaledTime.ToString("0.0", CultureInfo.InvariantCulture) + " s");
                    break;
                case "tap":
                    Tap(words[1], words.Skip(2).ToArray());
                    break;
                case "hold":
                    // Hold and release go straight to the first enabled ButtonWithPressedState,
                    // and each is followed by one frame so the game sees the press.
                    BlowButton().OnPointerDown(new PointerEventData(EventSystem.current));
                    Player.Frame();
                    output.WriteLine("ok, holding");
                    break;
                case "release":
                    BlowButton().OnPointerUp(new PointerEventData(EventSystem.current));
                    Player.Frame();
                    output.WriteLine("ok, released");
                    break;
                case "mic":
                    // No frame runs here, so the new level only reaches the game when a later
                    // command runs frames.
                    Player.MicrophoneLevel = float.Parse(words[1], CultureInfo.InvariantCulture);
                    output.WriteLine("ok, microphone level " + Player.MicrophoneLevel.ToString(CultureInfo.InvariantCulture));
                    break;
                case "back":
                    Player.PressKey(KeyCode.Escape);
                    Player.Frame();
                    output.WriteLine("ok, back");
                    break;
                case "screen":
                    output.Write(Screen());
                    break;
                case "pause":
                    // Pausing runs no frame. Resuming runs one, so the unpaused state is visible
                    // in the reply.
                    Player.SetPaused(true);
                    output.WriteLine("ok, paused");
                    break;
                case "resume":
                    Player.SetPaused(false);
                    Player.Frame();
                    output.WriteLine("ok, resumed");
                    break;
                case "quit":
                    Player.QuitApplication();
                    output.WriteLine("ok, quit");
                    break;
                default:
                    output.WriteLine("error: unknown command '" + words[0] + "'");
                    break;
            }
        }
        catch (Exception exception)
        {
            // Tap calls through MethodInfo.Invoke, which wraps whatever the called method throws
            // in a TargetInvocationException. Unwrapping it reports the game's own exception type
            // and message instead.
            if (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            output.WriteLine("error: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    /// <summary>
    /// Takes the first match in ActiveComponents order: loaded scenes in order, then each hierarchy
    /// depth first. The exception ends up as an "error:" line in Execute.
    /// </summary>
    private ButtonWithPressedState BlowButton()
    {
        ButtonWithPressedState button = ActiveComponents(typeof(ButtonWithPressedState)).Cast<ButtonWithPressedState>().FirstOrDefault();
        if (button == null)
        {
            throw new InvalidOperationException("no blow button on the screen");
        }
        return button;
    }

    private void Tap(string target, string[] arguments)
    {
        // The accepted forms are "Type.Method" and "Type[n].Method". Splitting at the last dot
        // keeps any earlier dots in the type part, but the type lookup below compares simple names
        // only.
        int dot = target.LastIndexOf('.');
        if (dot < 0)
        {
            output.WriteLine("error: write tap Type.Method");
            return;
        }
        string typeName = target.Substring(0, dot);
        string methodName = target.Substring(dot + 1);
        if (methodName.EndsWith("_DEBUG"))
        {
            output.WriteLine("error: " + methodName + " is a debug method, no button calls it");
            return;
        }
        int index = 0;
        int bracket = typeName.IndexOf('[');
        if (bracket >= 0)
        {
            // This assumes ']' is the last character. For "TimedButton[1]", bracket is 11 and the
            // length is 14, so Substring(12, 1) gives "1" and the index is 1.
            index = int.Parse(typeName.Substring(bracket + 1, typeName.Length - bracket - 2));
            typeName = typeName.Substring(0, bracket);
        }
        // The game's assembly (the one holding ScenesDirector) is searched before the UI assembly,
        // so a game type with the same simple name as a UI type wins.
        Type type = typeof(ScenesDirector).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName)
            ?? typeof(Button).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
        if (type == null)
        {
            output.WriteLine("error: no type " + typeName);
            return;
        }
        // The index counts matches in ActiveComponents order, so [1] means the second enabled
        // match in scene, hierarchy and component order.
        List<Component> components = ActiveComponents(type);
        if (components.Count <= index)
        {
            output.WriteLine("error: no active " + typeName + (index > 0 ? "[" + index + "]" : ""));
            return;
        }
        // Only the name and argument count are matched. If overloads share both, the first one
        // GetMethods returns is used.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
        if (method == null)
        {
            output.WriteLine("error: no public method " + typeName + "." + methodName + " with " + arguments.Length + " argument(s)");
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[arguments.Length];
        for (int i = 0; i < arguments.Length; i++)
        {
            Type parameterType = parameters[i].ParameterType;
            // Enum arguments parse by member name, ignoring case. Everything else goes through
            // Convert.ChangeType with the invariant culture, so "3" becomes an int and "true" a
            // bool. A bad value throws, and Execute reports the error.
            values[i] = parameterType.IsEnum
                ? Enum.Parse(parameterType, arguments[i], true)
                : Convert.ChangeType(arguments[i], parameterType, CultureInfo.InvariantCulture);
        }
        // The frame after the call lets what the method started run once before the reply. A
        // non-void result is printed by string concatenation, so null prints as nothing.
        object result = method.Invoke(components[index], values);
        Player.Frame();
        output.WriteLine("ok, " + typeName + "." + methodName + (method.ReturnType == typeof(void) ? "" : " returned " + result));
    }

    private static List<Component> ActiveComponents(Type type)
    {
        var found = new List<Component>();
        foreach (GameObject gameObject in ActiveObjects())
        {
            foreach (Component component in gameObject.GetComponents(type))
            {
                // Behaviours count only while enabled. Other components, such as Transform, count
                // whenever their object is active.
                if (!(component is Behaviour behaviour) || behaviour.enabled)
                {
                    found.Add(component);
                }
            }
        }
        return found;
    }

    private static IEnumerable<GameObject> ActiveObjects()
    {
        foreach (Scene scene in Player.LoadedScenes)
        {
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                foreach (GameObject gameObject in ActiveTree(root))
                {
                    yield return gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Checking activeSelf while descending from each root prunes whole subtrees, so an object
    /// under an inactive parent is never yielded even if it is active itself.
    /// </summary>
    private static IEnumerable<GameObject> ActiveTree(GameObject gameObject)
    {
        if (!gameObject.activeSelf)
        {
            yield break;
        }
        yield return gameObject;
        foreach (Transform child in gameObject.transform)
        {
            foreach (GameObject descendant in ActiveTree(child.gameObject))
            {
                yield return descendant;
            }
        }
    }

    /// <summary>What a person would see: the loaded scenes and, for each active object, what it shows.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        foreach (Scene scene in Player.LoadedScenes)
        {
            // Each scene gets a bracketed header line. Roots start at depth 1, which is two spaces
            // of indent, and each level below adds two more.
            text.AppendLine("[" + scene.name + "]");
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                Describe(root, 1, text);
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// Inactive subtrees are pruned just as in ActiveTree. Component parts follow the order of the
    /// components on the object. The switch takes the first matching case, so Toggle and Slider are
    /// caught before the Selectable case and their interactable state is not shown. A fill amount
    /// appears only below 1, and audio appears only while playing a clip. An inactive button at
    /// depth 2 would therefore print as "    VideoButton: not interactable".
    /// </summary>
    private static void Describe(GameObject gameObject, int depth, StringBuilder text)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        var parts = new List<string>();
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case TMP_Text label: parts.Add("\"" + label.text + "\""); break;
                case Image image:
                    if (image.sprite != null) parts.Add("sprite " + image.sprite.name);
                    if (image.fillAmount < 1f) parts.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case Toggle toggle: parts.Add(toggle.isOn ? "on" : "off"); break;
                case Slider slider: parts.Add("value " + slider.value.ToString("0.00", CultureInfo.InvariantCulture)); break;
                case Selectable selectable: if (!selectable.interactable) parts.Add("not interactable"); break;
                case AudioSource audio: if (audio.isPlaying && audio.clip != null) parts.Add("playing " + audio.clip.name + (audio.mute || audio.volume == 0f ? " (muted)" : "")); break;
            }
        }
        text.Append(new string(' ', depth * 2)).Append(gameObject.name);
        if (parts.Count > 0)
        {
            text.Append(": ").Append(string.Join(", ", parts));
        }
        text.AppendLine();
        foreach (Transform child in gameObject.transform)
        {
            Describe(child.gameObject, depth + 1, text);
        }
    }
}
