// Does Unity's part for the editor scripts on the stand-ins in stubs/: builds the editor scene, runs
// its frames, and delivers the mouse and NGUI's events, read as lines from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the built scene's manager and the inventory items that have sprites. Build makes it, Run
/// applies one input line to it, and Print writes what it shows.
/// </summary>
public class EditorScene
{
    public EditorModeManager Manager;
    public List<EditorItem> Items = new List<EditorItem>();

    // The fields are set while the scene is inactive, so that Awake sees them, as a Unity scene holds
    // them; one frame then runs Start.
    public static EditorScene Build()
    {
        var scene = new EditorScene();
        var root = new GameObject("scene");
        root.SetActive(false);
        Add<Camera>("camera", root.transform);
        var atlas = new UIAtlas();
        foreach (string sprite in new[] { "tree_01", "tree-2", "rock_1", "house" })
            atlas.spriteList.Add(new UISpriteData { name = sprite });

        EditorBoard template = Add<EditorBoard>("board", root.transform);
        template.gameObject.SetActive(false);
        // Each image is a separate child of the template, so Instantiate's remapping gives every
        // copy references to its own children rather than the template's.
        for (int i = 0; i < template.ItemImage.Length; i++)
            template.ItemImage[i] = Add<UISprite>("item image", template.transform);

        scene.Manager = Add<EditorModeManager>("manager", root.transform);
        scene.Manager.EditorMap = Add<EditorMap>("map", root.transform);
        scene.Manager.EditorMap.CreateBoard = template;
        scene.Manager.Inventory = Add<InventoryPopup>("popup", root.transform);
        // The three empty names make quick slots. For i = 4 the item goes to QuickSlot at local
        // (400, -300) with its image hidden, while i = 1 gives the rock_1 item at (100, -100).
        string[] sprites = { "tree_01", "rock_1", "house", "", "", "" };
        for (int i = 0; i < sprites.Length; i++)
        {
            EditorItem item = Add<EditorItem>("item", scene.Manager.Inventory.transform);
            item.isQuickSlot = sprites[i] == "";
            item.transform.localPosition = new Vector3(i * 100, item.isQuickSlot ? -300 : -100);
            item.data = new EditorItemData { StackIndex = i };
            item.MainSprite = Add<UISprite>("image", item.transform);
            item.MainSprite.atlas = atlas;
            item.MainSprite.spriteName = sprites[i];
            item.MainSprite.gameObject.SetActive(!item.isQuickSlot);
            (item.isQuickSlot ? scene.Manager.Inventory.QuickSlot : scene.Items).Add(item);
        }
        // Activating the root sends Awake and OnEnable down the hierarchy, with every field
        // already set; the step then runs Start and a first Update with a delta of 0.1.
        root.SetActive(true);
        PlayerLoop.Step(0.1f);
        return scene;
    }

    /// <summary>
    /// The parent is set before the component is added, so under the inactive root the component's
    /// Awake waits for the root's activation; a new top-level object is active and would wake at
    /// once.
    /// </summary>
    private static T Add<T>(string name, Transform parent) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    // Items are named by their sprite, quick slots slot0, slot1, ..., boards x,y, the popup popup.
    public object Find(string name)
    {
        // For example "4,5" gives Boards[4][5] and "slot2" gives QuickSlot[2]; an unknown sprite
        // name makes First throw and a bad number makes int.Parse throw, both reported by
        // Program.Run.
        string[] xy = name.Split(',');
        if (xy.Length == 2)
            return Manager.EditorMap.Boards[int.Parse(xy[0])][int.Parse(xy[1])];
        if (name.StartsWith("slot"))
            return Manager.Inventory.QuickSlot[int.Parse(name.Substring(4))];
        return name == "popup" ? Manager.Inventory : Items.First(item => item.MainSprite.spriteName == name);
    }

    public void Run(string line)
    {
        // An empty or blank line leaves no words, so words[0] throws and Program.Run reports the
        // line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "mouse":
                // For example, mouse 300 200 1 moves the pointer to (300, 200) with the left
                // button held.
                Input.SetMouse(float.Parse(words[1]), float.Parse(words[2]), Flag(words[3], "1", "0"));
                break;
            case "frame":
                // frame 3 runs three 0.1-second steps; frame alone runs one.
                for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
                    PlayerLoop.Step(0.1f);
                break;
            case "popup":
                Manager.Inventory.gameObject.SetActive(Flag(words[1], "on", "off"));
                break;
            default:
                // As NGUI's event trigger: the target's public method, with the named argument.
                object target = Find(words[1]);
                // For example, OnSelect 4,5 calls Boards[4][5].OnSelect() and InsertItem 4,5
                // rock_1 passes the rock item; an unknown method name makes GetMethod return null,
                // and Invoke wraps what the method throws.
                target.GetType().GetMethod(words[0]).Invoke(target, words.Skip(2).Select(Find).ToArray());
                break;
        }
    }

    private static bool Flag(string word, string on, string off)
    {
        return word == on || (word == off ? false : throw new FormatException(word + " is neither " + on + " nor " + off));
    }

    // Each quick slot's sprite, or hidden.
    public string[] QuickSlots()
    {
        return Manager.Inventory.QuickSlot.Select(slot => slot.GetImageActive() ? slot.MainSprite.spriteName : "hidden").ToArray();
    }

    // What the screen would show.
    public void Print(TextWriter output)
    {
        InventoryPopup popup = Manager.Inventory;
        EditorBoard[][] boards = Manager.EditorMap.Boards;
        string target = "none";
        var shown = new List<string>();
        for (int x = 0; x < boards.Length; x++)
        {
            for (int y = 0; y < boards[x].Length; y++)
            {
                if (boards[x][y] == EditorMap.TargetBoard)
                    target = x + "," + y;
                for (int i = 0; i < boards[x][y].ItemImage.Length; i++)
                {
                    // Only image slots with a sprite name are listed; null or empty ones are left
                    // out.
                    if (!string.IsNullOrEmpty(boards[x][y].ItemImage[i].spriteName))
                        shown.Add($"board {x},{y} slot {i}: {boards[x][y].ItemImage[i].spriteName}");
                }
            }
        }
        output.WriteLine("quick slots: " + string.Join(" ", QuickSlots()));
        output.WriteLine("popup y: " + popup.transform.localPosition.y);
        output.WriteLine($"selected item: {EditorMap.SelectItem?.MainSprite.spriteName ?? "none"}, target board: {target}");
        if (InventoryPopup.DropItem != null)
            output.WriteLine($"dragged {InventoryPopup.DropItem.MainSprite.spriteName} at {InventoryPopup.DropItem.MainSprite.transform.position}");
        shown.ForEach(output.WriteLine);
    }
}

public static class Program
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        EditorScene scene = EditorScene.Build();
        scene.Print(output);
        // The screen is printed once before any input and again after every line, whether the line
        // failed or not.
        for (string line; (line = input.ReadLine()) != null;)
        {
            try
            {
                scene.Run(line);
            }
            catch (Exception e)
            {
                // Exceptions from a method called through reflection come wrapped, so the inner
                // one's message is shown.
                output.WriteLine($"can't read '{line}': {(e.InnerException ?? e).Message}");
            }
            scene.Print(output);
        }
    }
}
