// Does the host's part (Unity's player): builds each scene's root objects, runs frames, takes commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Start()
    {
        // Build is hooked in before the first LoadScene, so Intro, like every later scene, can get
        // its objects from it.
        Player.onLoadScene = Build;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
        Player.Frame();
    }

    #region Scenes

    /// <summary>
    /// Builds the root objects a scene needs and sets the fields its scene script reads. An unknown
    /// name builds nothing beyond the logged line.
    /// </summary>
    static void Build(string scene)
    {
        Console.WriteLine("Scene " + scene);
        switch (scene)
        {
            case "Intro":
                {
                    // The root stays inactive until every field is set. By Unity's rules, the
                    // scene script's Awake and OnEnable then run only at SetActive(true), when its
                    // fields are already in place.
                    GameObject root = UIRootNode();
                    PSceneIntro intro = Node(root, "Intro").AddComponent<PSceneIntro>();
                    intro.goButtons = Node(intro.gameObject, "Buttons");
                    intro.goButtons.SetActive(false);
                    Button(intro.goButtons, "Button (Start)", intro.gameObject, "OnClickStart");
                    Button(intro.goButtons, "Button (Language)", intro.gameObject, "OnChangeLang");
                    intro.animatorButton = intro.goButtons.AddComponent<Animator>();
                    intro.uiLabelDesc = Node(intro.gameObject, "Label (Desc)").AddComponent<UILabel>();
                    intro.uiLabelVer = Node(intro.gameObject, "Label (Version)").AddComponent<UILabel>();
                    intro.goWaiting = Node(intro.gameObject, "Waiting");
                    intro.goWaiting.SetActive(false);
                    intro._LoadingBar = Node(intro.gameObject, "Loading Bar").AddComponent<UIProgressBar>();
                    intro.animatorProgress = intro._LoadingBar.gameObject.AddComponent<Animator>();
                    root.SetActive(true);
                }
                break;

            case "Map":
                {
                    GameObject root = UIRootNode();
                    GameObject drag = Node(root, "Drag region (Map)");
                    // Makes two drag regions, named "Drag Scroll View-0" and "Drag Scroll View-1".
                    for (int i = 0; i < 2; ++i) Node(drag, "Drag Scroll View-" + i).AddComponent<UIDragScrollView>();
                    PSceneWorldMap map = Node(root, "WorldMap").AddComponent<PSceneWorldMap>();
                    map.rightHudGrid = Node(map.gameObject, "Right Hud Grid");
                    // The grid is added switched off, so it lays nothing out until something
                    // enables it.
                    map.rightHudGrid.AddComponent<UIGrid>().enabled = false;
                    root.SetActive(true);
                }
                break;

            case "Level":
                {
                    GameObject root = UIRootNode();
                    Node(root, "Play").AddComponent<PScenePlay>();
                    root.SetActive(true);
                }
                break;

            case "Admob":
                new GameObject("Admob").AddComponent<PSceneAdmob>();
                break;
        }
    }

    /// <summary>
    /// Returns an inactive root holding a UIRoot and a camera node with Camera and UICamera. The
    /// caller must activate it once it is filled.
    /// </summary>
    static GameObject UIRootNode()
    {
        GameObject root = new GameObject("UI Root (2D)");
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        GameObject cam = Node(root, "Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
        return root;
    }

    static GameObject Node(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new node at zero local position, identity rotation and unit
        // scale under its parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Adds a child whose UIButtonMessage, as in NGUI, calls function on target when the child is
    /// clicked.
    /// </summary>
    static void Button(GameObject parent, string name, GameObject target, string function)
    {
        UIButtonMessage msg = Node(parent, name).AddComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function;
    }

    #endregion

    #region Commands

    /// <summary>
    /// Runs one typed command. Blank lines and lines starting with '#' are ignored. Commands that
    /// act on the game are followed by one Player.Frame, while wait, show, quit and unknown words
    /// return without it.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ');
        if (0 == words[0].Length || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            // Invariant culture makes "0.5" parse the same way on any locale.
            case "wait": Player.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); return;
            // click looks only at active objects; call, open and close find inactive ones too.
            case "click": Tap(FindActive(ref rest), rest); break;
            case "call": Send(FindAny(ref rest), rest); break;
            case "open": SetActive(FindAny(ref rest), true); break;
            case "close": SetActive(FindAny(ref rest), false); break;
            case "key": Player.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            case "type":
                {
                    GameObject go = FindActive(ref rest);
                    if (null != go) go.GetComponent<UIInput>().value = rest;
                }
                break;
            case "show":
                // With no argument every root is printed; otherwise only the found object is
                // printed, and nothing if it isn't found.
                foreach (GameObject go in 0 == rest.Length ? Player.Roots().ToArray() : new[] { FindAny(ref rest) })
                {
                    if (null != go) Show(go.transform, 0);
                }
                return;
            case "offline": Player.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Player.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "quit": Player.Quit(); return;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Player.Frame();
    }

    // The longest leading part of the words that names an object is its path; the rest are the method and its arguments.
    static GameObject FindActive(ref string rest)
    {
        return Find(ref rest, path => Walk(path, true));
    }

    static GameObject FindAny(ref string rest)
    {
        return Find(ref rest, path => Walk(path, false));
    }

    // Names joined by '/', as GameObject.Find takes them, roots first; "name#2" is the second of the objects of
    // that name (list nodes share theirs).
    static GameObject Walk(string path, bool active)
    {
        // The loop appends children as it goes, so level ends up holding every object under the
        // roots in breadth-first order. The first part can therefore match at any depth, with
        // shallower matches first.
        List<Transform> level = Player.Roots().Select(go => go.transform).ToList();
        for (int i = 0; i < level.Count; ++i) level.AddRange(level[i].Cast<Transform>());
        List<Transform> named = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int nth = 0, hash = part.LastIndexOf('#');
            // A suffix is read only after a '#' that isn't the first character, and only if it is
            // a number. "Item#2" gives the name "Item" and nth 2, while "Item#x" stays a literal
            // name.
            if (0 < hash && int.TryParse(part.Substring(hash + 1), out nth)) name = part.Substring(0, hash);
            named = level.Where(t => t.name == name && (!active || t.gameObject.activeInHierarchy)).ToList();
            // nth 2 keeps only the second match. A number larger than the count of matches leaves
            // none, and Walk returns null.
            if (0 < nth) named = named.Skip(nth - 1).Take(1).ToList();
            // The next part is looked for among the children of all matches, not just the first.
            level = named.SelectMany(t => t.Cast<Transform>()).ToList();
        }
        return 0 < named.Count ? named[0].gameObject : null;
    }

    /// <summary>
    /// Tries the longest run of leading words first, since names can hold spaces. For
    /// "Intro/Buttons/Button (Start) OnClick", all three words fail, the first two name the button,
    /// and rest becomes "OnClick". If nothing matches, rest stays as it is and null is returned.
    /// </summary>
    static GameObject Find(ref string rest, Func<string, GameObject> find)
    {
        string[] words = rest.Split(' ');
        for (int n = words.Length; n > 0; --n)
        {
            GameObject go = find(string.Join(" ", words, 0, n));
            if (null != go)
            {
                rest = string.Join(" ", words, n, words.Length - n);
                return go;
            }
        }
        Console.WriteLine("not found: " + rest);
        return null;
    }

    static void SetActive(GameObject go, bool active)
    {
        if (null != go) go.SetActive(active);
    }

    // NGUI's camera delivers no tap to an object whose collider is off
    static void Tap(GameObject go, string rest)
    {
        Collider collider = null == go ? null : go.GetComponent<Collider>();
        if (null != collider && !collider.enabled) Console.WriteLine(go.name + " can't be clicked: its collider is off");
        else Send(go, rest);
    }

    static void Send(GameObject go, string rest)
    {
        if (null == go) return;
        // An empty rest gives no words, so the method defaults to OnClick with no arguments.
        string[] words = 0 == rest.Length ? new string[0] : rest.Split(' ');
        string method = 0 == words.Length ? "OnClick" : words[0];
        string[] args = words.Skip(1).ToArray();
        bool sent = false;
        // Every component with a method of that name and argument count is called, each with the
        // first such method reflection lists. Arguments are converted to its parameter types:
        // enums by name, the rest with invariant culture.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo mi = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (null == mi) continue;
            ParameterInfo[] ps = mi.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; ++i)
            {
                Type t = ps[i].ParameterType;
                values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : Convert.ChangeType(args[i], t, System.Globalization.CultureInfo.InvariantCulture);
            }
            try { mi.Invoke(mb, values); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            sent = true;
        }
        if (!sent) Console.WriteLine("no " + method + " on " + go.name);
    }

    /// <summary>
    /// Prints the tree two spaces deeper per level, skipping objects that are switched off
    /// themselves along with all their children. A progress bar of 0.333 shows as "(0.33)".
    /// </summary>
    static void Show(Transform tm, int depth)
    {
        if (!tm.gameObject.activeSelf) return;
        string text = "";
        UILabel label = tm.GetComponent<UILabel>();
        if (null != label) text += " \"" + label.text + "\"";
        UISprite sprite = tm.GetComponent<UISprite>();
        if (null != sprite && !string.IsNullOrEmpty(sprite.spriteName)) text += " [" + sprite.spriteName + "]";
        UIToggle toggle = tm.GetComponent<UIToggle>();
        if (null != toggle) text += toggle.value ? " (on)" : " (off)";
        UIProgressBar bar = tm.GetComponent<UIProgressBar>();
        if (null != bar) text += string.Format(" ({0:0.##})", bar.value);
        Console.WriteLine(new string(' ', depth * 2) + tm.name + text);
        for (int i = 0; i < tm.childCount; ++i) Show(tm.GetChild(i), depth + 1);
    }

    #endregion
}
