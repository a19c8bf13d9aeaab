/*
 * Prints a text picture of the game state for the show command. Print finds the listed screens,
 * keeps those that are Visible, then lists each one's on-screen buttons and visible labels,
 * followed by the level grid, the board's blocks, the music, the tile count and a few sprites.
 * Button and Level turn one object into a short description. Visibility is judged the way Scene
 * hides things: by widget alpha along the parent chain and by being active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the player sees: the current scene, the screens showing, their labels, the level grid,
/// the board's blocks and any hint or score-card sprites.
/// </summary>
public static class Show
{
    static readonly string[] Screens = { "MainMenu", "ModeScreen", "OptionsScreen", "HTPScreen", "CreditContent", "StatsScreen",
        "PopUpSceen", "LevelSelect", "GamePlay", "HintsScreen", "ScoreCardNGUI", "TutorialContainer" };

    /// <summary>
    /// An object is hidden if it or any ancestor has a UIWidget with alpha at or below zero, so a
    /// label under a hidden screen is hidden even when its own alpha is 1.
    /// </summary>
    static bool Visible(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            if (w != null && w.alpha <= 0) return false;
        }
        return g.activeInHierarchy;
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        yield return g;
        // Depth-first, each object before its children.
        foreach (Transform c in g.transform) foreach (GameObject d in Tree(c.gameObject)) yield return d;
    }

    public static void Print()
    {
        Console.WriteLine("scene: " + ControlCenter.Instance.currentScene);
        List<GameObject> showing = Screens.Select(GameObject.Find).Where(g => g != null && Visible(g)).ToList();
        Console.WriteLine("showing: " + string.Join(", ", showing.Select(g => g.name).ToArray()));
        // Only direct children of UI Root, such as BoardDifficultyLabel; screen labels follow
        // below.
        foreach (Transform t in GameObject.Find("UI Root").transform)
        {
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0 && Visible(t.gameObject)) Console.WriteLine(t.name + ": " + label.text);
        }
        float halfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        foreach (GameObject screen in showing)
        {
            // Buttons count when active even if faded, but not when they lie more than halfWidth
            // from the centre or inside Table. With orthographicSize 12.7 and aspect 0.5625,
            // halfWidth is about 7.1, so the difficulty buttons at about 20.4 are left out.
            List<string> buttons = Tree(screen).Where(g => g.activeInHierarchy && g.GetComponent<UIButton>() != null && g.transform.parent.name != "Table"
                && Math.Abs(g.transform.position.x) <= halfWidth).Select(Button).ToList();
            if (buttons.Count > 0) Console.WriteLine("  buttons: " + string.Join(" ", buttons.ToArray()));
            // Skips objects named Label, as in each puzzle icon.
            foreach (GameObject g in Tree(screen).Where(x => x.GetComponent<UILabel>() != null && x.name != "Label" && Visible(x)))
                Console.WriteLine("  " + g.name + ": " + g.GetComponent<UILabel>().text);
        }
        GameObject table = GameObject.Find("Table");
        // While the grid is hidden, only the pooled icon names are printed.
        if (table == null || !Visible(table))
            Console.WriteLine("level grid: " + string.Join(" ", LevelGridDisplay.pooledObjs.Select(g => g.name).ToArray()));
        else
        {
            Console.WriteLine("levels: " + string.Join(" | ", LevelGridDisplay.pooledObjs.Select(Level).ToArray()));
            Console.WriteLine("arrows:" + (GameObject.Find("ArrowUp") != null ? " up" : "") + (GameObject.Find("ArrowDown") != null ? " down" : ""));
        }
        List<GameObject> blocks = GameObject.FindGameObjectsWithTag("Block").Where(b => b.GetComponent<BlockController>() != null).ToList();
        if (blocks.Count > 0)
            Console.WriteLine("blocks: " + string.Join(" ", blocks.Select(b =>
            {
                Block d = b.GetComponent<BlockController>().blockData;
                return b.name + "@" + d.y + "," + d.x;
            }).ToArray()));
        Console.WriteLine("music: " + (GameObject.Find("AmbientSound").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped"));
        int tiles = GameObject.FindGameObjectsWithTag("Tiles").Length;
        if (tiles > 0) Console.WriteLine("tiles: " + tiles);
        List<string> sprites = Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<SpriteRenderer>() != null
            && g.GetComponent<SpriteRenderer>().color.a > 0 && g.GetComponent<BlockController>() == null
            && (g.name == "Arrow" || g.name == "Shadow" || g.transform.parent != null && g.transform.parent.name == "ScoreCard"))
            .Select(g => g.name + (g.name == "Arrow" ? "(" + g.GetComponent<SpriteRenderer>().sprite.name + " on " + g.transform.parent.name + ")" : "")).ToList();
        if (sprites.Count > 0) Console.WriteLine("sprites: " + string.Join(", ", sprites.ToArray()));
        foreach (string glow in new[] { "HintGlow", "CloudPopUpForHint" })
        {
            GameObject g = GameObject.Find(glow);
            if (g != null && g.GetComponent<UIWidget>().alpha > 0) Console.WriteLine(glow + ": shown");
        }
    }

    static string Button(GameObject g)
    {
        UIButton b = g.GetComponent<UIButton>();
        // The normal sprite names the button's look; the tutorial toggle has none, so its state
        // comes from the Toggle's x instead.
        string sprite = b.normalSprite.Length > 0 ? b.normalSprite : g.name == "TutorialOnOff" ? (GameObject.Find("Toggle").transform.localPosition.x > 0 ? "on" : "off") : "";
        return g.name + (sprite.Length > 0 ? "(" + sprite + ")" : "") + (b.isEnabled ? "" : "[disabled]");
    }

    static string Level(GameObject g)
    {
        string stars = new string('*', new[] { "Perfect1", "Perfect2", "Perfect3" }.Count(p => g.transform.FindChild(p).GetComponent<UISprite>().alpha > 0));
        string pulse = g.transform.FindChild("HighLight").GetComponent<UISprite>().alpha > 0 || g.GetComponent<Dragging>().isHighLighted ? " pulse" : "";
        // The look is the sprite name without Unblock_Level_Button and without leading or trailing
        // underscores, shown as bright when nothing is left; a sprite named
        // Unblock_Level_Button_Dim would give Dim.
        string look = g.GetComponent<UIButton>().normalSprite.Replace("Unblock_Level_Button", "").Trim('_');
        return g.GetComponentInChildren<UILabel>().text + " " + (look.Length == 0 ? "bright" : look) + (stars.Length > 0 ? " " + stars : "") + pulse;
    }
}
