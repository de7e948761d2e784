/*
 * Lets a typed text line act on the running UI, and reports what is on screen. Execute splits a
 * line into a verb, a target and the rest, then resolves the target among visible objects through
 * Find. It then raises pointer events, sets a field, toggle, joystick or input axis, or runs
 * frames through the run callback it is given. Show builds a text snapshot: Print walks each
 * root's tree and Describe turns an object into one line. While a GameLogic instance exists, the
 * players, other live objects and items follow. Find and Show both walk the objects under
 * EngineLoop.Roots.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's hands and eyes: click, type, toggle, joystick, keyboard axes, wait, show, quit.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Returned for any first word that no case handles, so an unknown verb answers with this list.
    /// </summary>
    public const string Help = "commands: click NAME | hold NAME SECONDS | drag NAME TARGET|away | type NAME TEXT | toggle NAME on|off | joy NAME X Y | release NAME | key AXIS VALUE | wait SECONDS | show | quit";

    /// <summary>
    /// Carries out one typed line; run advances the frames for a wait. Returns what to tell the
    /// player, or null.
    /// </summary>
    public static string Execute(string line, Action<float> run)
    {
        // Splits into at most three parts, so the last part keeps its inner spaces. For example,
        // "type NameField hello world" gives type, NameField and "hello world", and "joy MoveStick
        // 0.5 -1" leaves "0.5 -1" for joy to split again.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        GameObject target = null, handler;
        PointerEventData data;
        // key and wait take an axis or a number, not an object, so only the other verbs resolve
        // their second word. A name with no visible match ends the command before the switch.
        if (words.Length > 1 && words[0] != "key" && words[0] != "wait")
        {
            target = Find(words[1]);
            if (target == null)
                return "nothing visible is named " + words[1];
        }
        switch (words[0])
        {
            case "click":
            case "hold":
                // A hold is pressed for a while (what shows meanwhile is told), then let go.
                handler = Handler(target);
                if (handler == null)
                    return words[1] + (words[0] == "click" ? " does not take clicks" : " does not take presses");
                // One PointerEventData serves the whole press, so down, up and click all receive
                // the same event object.
                data = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerDownHandler);
                string held = null;
                if (words[0] == "hold")
                {
                    // A hold runs frames for the given seconds, one by default, and captures Show
                    // while the control is still pressed. For example, "hold ItemSlot1 2" presses,
                    // runs 2 seconds, records the screen, then releases.
                    run(words.Length > 2 ? Number(words[2]) : 1f);
                    held = Show();
                }
                // Up and then click follow every press, so a hold also ends in a click event.
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerClickHandler);
                return held;
            case "drag":
                // Pressed, dragged off and let go over the target, or away from every control.
                handler = Handler(target);
                // A third word other than away must name a visible object, or the usage text is
                // returned; away, or no third word, leaves over null.
                GameObject over = words.Length > 2 && words[2] != "away" ? Find(words[2]) : null;
                if (handler == null || (words.Length > 2 && words[2] != "away" && over == null))
                    return "drag NAME TARGET|away, from a control";
                data = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerDownHandler);
                // The events go down, drag, exit on the pressed control, enter on the target if
                // there is one, and up again on the pressed control; the target receives only the
                // enter.
                ExecuteEvents.Execute(handler, data, ExecuteEvents.dragHandler);
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerExitHandler);
                if (over != null)
                    ExecuteEvents.Execute(over, data, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerUpHandler);
                return null;
            case "type":
                InputField field = target.GetComponent<InputField>();
                if (field == null)
                    return words[1] + " is not a text field";
                // The field is cleared, then grown one character at a time through the text
                // setter; with no third word it stays empty.
                field.text = "";
                foreach (char c in words.Length > 2 ? words[2] : "")
                    field.text += c;
                return null;
            case "toggle":
                Toggle toggle = target.GetComponent<Toggle>();
                if (toggle == null)
                    return words[1] + " is not a toggle";
                // Anything but off, including no third word, turns the toggle on.
                toggle.isOn = words.Length < 3 || words[2] != "off";
                return null;
            case "joy":
                // The rest must split on single spaces into exactly two values.
                string[] xy = words.Length > 2 ? words[2].Split(' ') : new string[0];
                if (target.GetComponent<ETCJoystick>() == null || xy.Length != 2)
                    return "joy NAME X Y, on a joystick";
                target.GetComponent<ETCJoystick>().Move(Number(xy[0]), Number(xy[1]));
                return null;
            case "release":
                if (target.GetComponent<ETCJoystick>() == null)
                    return words[1] + " is not a joystick";
                target.GetComponent<ETCJoystick>().Release();
                return null;
            case "key":
                if (words.Length < 3)
                    return "key AXIS VALUE";
                // Sets the named axis directly to the parsed value, for example "key Horizontal
                // 1".
                Input.SetAxis(words[1], Number(words[2]));
                return null;
            case "wait":
                // wait with no number runs one second.
                run(words.Length > 1 ? Number(words[1]) : 1f);
                return null;
            case "show":
                return null;
            case "quit":
                Application.Quit();
                return null;
        }
        return Help;
    }

    static float Number(string s)
    {
        // InvariantCulture reads 0.5 as one half whatever the system locale; text that is not a
        // number makes float.Parse throw FormatException.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Shown: active, and no CanvasGroup above it hides it.
    /// </summary>
    public static bool Visible(GameObject go)
    {
        // Unlike Shown, a CanvasGroup that blocks no raycasts also hides here. So a panel hidden
        // by Build.Hide, with alpha 0 and raycasts off, hides everything under it from Find.
        if (!go.activeInHierarchy)
            return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && (group.alpha <= 0 || !group.blocksRaycasts))
                return false;
        }
        return true;
    }

    /// <summary>
    /// A visible object by name, or by the end of its path ("Config_Menu/Button_Back"); NAME#N
    /// is the N-th of several, in the order show prints them.
    /// </summary>
    public static GameObject Find(string name)
    {
        int nth = 1, n;
        // A trailing #N picks the N-th match; mark > 0 keeps a name that starts with # whole, and
        // a suffix that is not a number stays part of the name. Button_Ok#2 returns the second
        // visible Button_Ok, while #0 sets nth to 0, so the decrement never reaches zero and
        // nothing is found.
        int mark = name.LastIndexOf('#');
        if (mark > 0 && int.TryParse(name.Substring(mark + 1), out n))
        {
            nth = n;
            name = name.Substring(0, mark);
        }
        foreach (GameObject root in EngineLoop.Roots())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                if (Visible(t.gameObject) && ("/" + Path(t)).EndsWith("/" + name) && --nth == 0)
                    return t.gameObject;
        return null;
    }

    static string Path(Transform t)
    {
        // Builds the path from the root down by recursing to the parent first.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    static GameObject Handler(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponents<IEventSystemHandler>().Length > 0)
                return t.gameObject;
        return null;
    }

    /// <summary>
    /// Every visible panel with its texts, controls and fields, indented by nesting.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        // The header line carries the active scene's name, and each root's UI tree follows.
        sb.AppendLine("== " + SceneManager.GetActiveScene().name + " ==");
        foreach (GameObject root in EngineLoop.Roots())
            Print(root, 0, sb);
        if (OMH2.GameLogic.Instance != null)
        {
            sb.AppendLine("World:");
            foreach (OMH2.Character c in OMH2.GameLogic.Instance.allPlayer.Values)
                sb.AppendLine("  " + c.GetGameObject().name + (c.isLocalPlayer ? " (you)" : "") + " at " + c.GetTransform().position
                    + " hp " + c.hp + "/" + c.hpMax + " shield " + c.shieldValue + (c.Alive() ? "" : " dead")
                    + (c.GetGameObject().GetComponentsInChildren<Renderer>(true).Any(r => !r.enabled) ? " hidden" : ""));
            foreach (GameObject root in EngineLoop.Roots())
            {
                // Only root objects are checked for an OMH2BindObject; characters are already
                // listed above, and objects that are not alive are left out.
                OMH2.OMH2BindObject bind = root.GetComponent<OMH2.OMH2BindObject>();
                OMH2.OMH2ActiveObject thing = bind != null ? bind.GetObject() : null;
                if (thing != null && !(thing is OMH2.Character) && thing.Alive())
                    sb.AppendLine("  " + thing.objectType.ToString().ToLower() + " at " + root.transform.position + " hp " + thing.hp);
            }
            // Active children of the item root are listed as items, and those of the object root
            // as weapons.
            foreach (Transform item in OMH2.BattleBufferManager.s_itemRoot.transform)
                if (item.gameObject.activeSelf)
                    sb.AppendLine("  item " + item.name + " at " + item.position);
            foreach (Transform item in OMH2.BattleBufferManager.s_objectRoot.transform)
                if (item.gameObject.activeSelf)
                    sb.AppendLine("  weapon " + item.name + " at " + item.position);
        }
        // TrimEnd drops the newline that AppendLine left after the last line.
        return sb.ToString().TrimEnd();
    }

    static void Print(GameObject go, int depth, StringBuilder sb)
    {
        // Inactive objects and CanvasGroups at alpha 0 cut off their whole subtree; unlike
        // Visible, blocksRaycasts is not checked here.
        if (!go.activeSelf)
            return;
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null && group.alpha <= 0)
            return;
        string line = Describe(go);
        // Objects that Describe has nothing to say about add no line and do not deepen the indent,
        // so their children print at the same depth.
        if (line != null)
            sb.Append(' ', depth * 2).AppendLine(line);
        // A control with no controls of its own has already folded its texts into its line, so its
        // children are skipped; a nested control such as a list row keeps going.
        if (line != null && line.StartsWith("<") && !Nested(go))
            return;
        foreach (Transform child in go.transform)
            Print(child.gameObject, line != null ? depth + 1 : depth, sb);
    }

    static bool Clickable(GameObject go)
    {
        return go.GetComponents<IEventSystemHandler>().Length > 0;
    }

    /// <summary>
    /// Holds controls of its own, as a list row does.
    /// </summary>
    static bool Nested(GameObject go)
    {
        // Inactive descendants count too, since GetComponentsInChildren is asked to include them.
        return go.GetComponentsInChildren<Transform>(true).Any(t => t.gameObject != go && Clickable(t.gameObject));
    }

    static string Describe(GameObject go)
    {
        // A CanvasGroup without a handler marks a panel, printed as [name].
        if (go.GetComponent<CanvasGroup>() != null && go.GetComponent<IEventSystemHandler>() == null)
            return "[" + go.name + "]";
        if (Clickable(go))
        {
            if (Nested(go))
                return "<" + go.name + ">";
            Toggle toggle = go.GetComponent<Toggle>();
            Image image = go.GetComponent<Image>();
            // The shown, non-empty texts of the control and its children are joined with spaces,
            // led by the sprite name when the Image has one.
            string texts = string.Join(" ", go.GetComponentsInChildren<Text>().Where(t => Shown(t.gameObject) && t.text != "").Select(t => t.text));
            if (image != null && image.sprite != null)
                texts = (image.sprite.name + " " + texts).Trim();
            // Toggles add (on) or (off), and a Button that is not active and enabled adds (off).
            return "<" + go.name + ">" + (toggle != null ? (toggle.isOn ? " (on)" : " (off)") : "")
                + (go.GetComponent<Button>() != null && !go.GetComponent<Button>().isActiveAndEnabled ? " (off)" : "") + (texts != "" ? " " + texts : "");
        }
        if (go.GetComponent<InputField>() != null)
            return go.name + ": [" + go.GetComponent<InputField>().text + "]";
        if (go.GetComponent<ETCJoystick>() != null)
            return "<" + go.name + "> (joystick)";
        // Values round to whole numbers: a slider at 42.6 of 100 prints 43/100.
        if (go.GetComponent<Slider>() != null)
            return go.name + ": " + go.GetComponent<Slider>().value.ToString("0") + "/" + go.GetComponent<Slider>().maxValue.ToString("0");
        Text text = go.GetComponent<Text>();
        if (text != null && text.text != "")
            return go.name + ": " + text.text + (text.color == Color.white ? "" : " (" + ((Color32)text.color).ToString() + ")");
        return null;
    }

    /// <summary>
    /// Active, and no CanvasGroup above it has faded it out.
    /// </summary>
    static bool Shown(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        // Only fading counts here: an opaque CanvasGroup that blocks no raycasts still lets its
        // texts appear in a control's line.
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() != null && t.GetComponent<CanvasGroup>().alpha <= 0)
                return false;
        return true;
    }
}
