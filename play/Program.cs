using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene and plays it from commands on standard input, one frame after each.
/// wait S, click NAME, drag FROM TO, key escape, show. NAME is an active object's name or the end of
/// its path, e.g. Bubble1/Primary.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        PlayerLoop.Frame();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "click":
                    Click(words[1]);
                    break;
                case "drag":
                    Drag(words[1], words[2]);
                    break;
                case "key" when words[1] == "escape":
                    Input.PressKey(KeyCode.Escape);
                    break;
                case "show":
                    Show(Scene.Root.transform, 0);
                    break;
                default:
                    Console.WriteLine("commands: wait S, click NAME, drag FROM TO, key escape, show");
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        PlayerLoop.Frame();
    }

    // The first active object, in the scene's order, whose name or path ends with name and that has a
    // component T, e.g. a Button for a click.
    public static GameObject Find<T>(string name)
    {
        return Find<T>(Scene.Root.transform, "", name);
    }

    static GameObject Find<T>(Transform t, string path, string name)
    {
        if (!t.gameObject.activeSelf)
            return null;
        path = path + "/" + t.gameObject.name;
        if (path.EndsWith("/" + name) && t.gameObject.GetComponent<T>() != null)
            return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find<T>(t.GetChild(i), path, name);
            if (found != null)
                return found;
        }
        return null;
    }

    static void Click(string name)
    {
        GameObject target = Find<Button>(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null)
            Console.WriteLine("no button " + name);
        else if (!button.interactable)
            Console.WriteLine(name + " is off");
        else
            button.onClick.Invoke();
    }

    // Begins and drags on FROM's handlers, drops on TO's first drop handler (itself, its children,
    // then its parents) and ends the drag on FROM, as Unity's event system would.
    static void Drag(string from, string to)
    {
        GameObject source = Find<IBeginDragHandler>(from);
        GameObject target = Find<Transform>(to);
        Image image = source == null ? null : source.GetComponent<Image>();
        if (source == null || target == null || (image != null && !image.raycastTarget))
        {
            Console.WriteLine("cannot drag " + from + " to " + to);
            return;
        }
        PointerEventData eventData = new PointerEventData();
        Input.mousePosition = source.transform.position;
        foreach (IBeginDragHandler handler in Active(source.GetComponents<IBeginDragHandler>()))
            Send(() => handler.OnBeginDrag(eventData));
        Input.mousePosition = target.transform.position;
        foreach (IDragHandler handler in Active(source.GetComponents<IDragHandler>()))
            Send(() => handler.OnDrag(eventData));
        IDropHandler drop = DropHandlerIn(target.transform);
        for (Transform t = target.transform.parent; drop == null && t != null; t = t.parent)
            drop = Active(t.gameObject.GetComponents<IDropHandler>()).Find(h => true);
        if (drop != null)
            Send(() => drop.OnDrop(eventData));
        foreach (IEndDragHandler handler in Active(source.GetComponents<IEndDragHandler>()))
            Send(() => handler.OnEndDrag(eventData));
    }

    // As Unity's event system does, an exception in one handler is logged and the others still run.
    static void Send(Action call)
    {
        try
        {
            call();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    static IDropHandler DropHandlerIn(Transform t)
    {
        if (!t.gameObject.activeInHierarchy)
            return null;
        IDropHandler drop = Active(t.gameObject.GetComponents<IDropHandler>()).Find(h => true);
        for (int i = 0; drop == null && i < t.childCount; i++)
            drop = DropHandlerIn(t.GetChild(i));
        return drop;
    }

    // Unity sends pointer events only to active and enabled components.
    static List<T> Active<T>(List<T> handlers)
    {
        return handlers.FindAll(h => ((Behaviour)(object)h).isActiveAndEnabled);
    }

    static void Show(Transform t, int depth)
    {
        GameObject gameObject = t.gameObject;
        if (!gameObject.activeSelf)
            return;
        string line = new string(' ', depth * 2) + gameObject.name;
        Text text = gameObject.GetComponent<Text>();
        TextMeshProUGUI textMesh = gameObject.GetComponent<TextMeshProUGUI>();
        string shown = text != null ? text.text : textMesh != null ? textMesh.text : "";
        if (shown != "")
            line += " \"" + shown.Replace("\n", "\\n") + "\"";
        Image image = gameObject.GetComponent<Image>();
        if (image != null && (!image.enabled || image.color.a == 0))
            line += " (hidden image)";
        else if (image != null && image.sprite != null)
            line += " [" + image.sprite.name + "]";
        if (image != null && image.fillAmount < 1)
            line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        Button button = gameObject.GetComponent<Button>();
        if (button != null && !button.interactable)
            line += " (button off)";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1);
    }
}
