// The example host: does Unity's part for scene "game" on the engine stand-in. It loads the scene,
// then reads typed commands, one a line, until the end of its input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Output is UTF-8 so that non-ASCII label text prints intact. Each line read is executed and
    /// its reply written, until ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Execute(line));
    }

    public static void Start()
    {
        // Register must come before LoadScene, because it is what makes the "game" scene known.
        GameScene.Register();
        SceneManager.LoadScene("game");
        Engine.Frame();
    }

    // A scene path: the first name is an active object, the rest are children.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = GameObject.Find(parts[0]);
        if (root == null || parts.Length == 1)
            return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    public static string Execute(string line)
    {
        // Words are split on single spaces, and rest is everything after the first word. So "drag
        // UI/RoleView/Scroll View -200" keeps the path whole by joining the middle words and takes
        // -200 from the last word.
        string[] w = line.Trim().Split(' ');
        string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length + 1) : "";
        switch (w[0])
        {
            case "click":
                return Click(rest);
            case "key" when w.Length == 3 && w[1] == "S":
                Input.SetKey(KeyCode.S, w[2] == "down");
                return "";
            case "touch" when w.Length == 2:
                // "none" clears the touch. Any other word is parsed as a TouchPhase ignoring case,
                // and a word that names no phase throws.
                Input.SetTouch(w[1] == "none" ? (TouchPhase?)null : Enum.Parse<TouchPhase>(w[1], true));
                return "";
            case "wait" when w.Length == 2:
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return "";
            case "drag" when w.Length >= 3:
                return Drag(string.Join(" ", w.Skip(1).Take(w.Length - 2)), float.Parse(w[^1], CultureInfo.InvariantCulture));
            case "send" when w.Length >= 3:
                // send takes a plain object name, not a path, and passes at most one word as the
                // message argument.
                GameObject target = GameObject.Find(w[1]);
                if (target == null)
                    return "no active object " + w[1] + "\n";
                target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                return "";
            case "show":
                return Show(rest);
            case "":
                return "";
            default:
                return "unknown command: " + line + "\n";
        }
    }

    /// <summary>
    /// Checks run in order: a Button at the path, the object active, the Button enabled, and then
    /// only the nearest Canvas above it enabled. The first check that fails names the reason.
    /// </summary>
    static string Click(string path)
    {
        GameObject go = Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
            return "no button at " + path + "\n";
        if (!go.activeInHierarchy)
            return path + " is not active\n";
        if (!button.enabled)
            return path + " is disabled\n";
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && canvas != null)
            {
                if (!canvas.enabled)
                    return path + ": its canvas is off\n";
                break;
            }
        button.onClick.Invoke();
        return "clicked " + path + "\n";
    }

    // Moves the scroll view's Grid by dx, then ends the drag.
    static string Drag(string path, float dx)
    {
        GameObject go = Find(path);
        Transform grid = go == null ? null : go.transform.Find("Grid");
        if (grid == null)
            return "no scroll view at " + path + "\n";
        Vector3 p = grid.localPosition;
        p.x += dx;
        grid.localPosition = p;
        // The end of the drag goes to the scroll view's IEndDragHandler, which in this scene is
        // CenterOnChild_UGUI, and that snaps to the nearest role.
        go.GetComponent<IEndDragHandler>()?.OnEndDrag(new PointerEventData());
        return "dragged " + path + "\n";
    }

    static string Show(string path)
    {
        var sb = new StringBuilder();
        // With no path, every active root is listed. Each line gives the object's path, its world
        // position and, for a Text, its quoted text; inactive children are skipped along with
        // their subtrees.
        GameObject[] roots = path == "" ? Engine.Roots.ToArray() : new[] { Find(path) };
        foreach (GameObject root in roots.Where(r => r != null && r.activeInHierarchy))
            Show(root.transform, path == "" ? root.name : path, sb);
        return sb.Length == 0 ? "nothing active at " + path + "\n" : sb.ToString();
    }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        Text text = t.GetComponent<Text>();
        sb.Append(path).Append(' ').Append(t.position).Append(text == null ? "" : " \"" + text.text + "\"").Append('\n');
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Show(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
    }
}
