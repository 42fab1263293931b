// The start: does the host's part, opening a scene and playing the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // With no argument build index 0 opens, which is StartMenu as Scenes registers it. An
        // argument that parses as an int is a build index, so "2" opens EndMenu. Any other
        // argument is taken as a scene name, which is how MazeManager2, left out of the build
        // order, is reached.
        Host.Load(args.Length == 0 ? 0 : int.TryParse(args[0], out int index) ? index : args[0]);
        // The loop ends at the end of input, or once Application.Quit has set Host.quit.
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one. An empty line leaves no words, so words[0] throws
        // IndexOutOfRangeException and is reported like any other unreadable line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "hold":
                    // Form: hold A,LeftArrow 10. The key names are comma separated and spelled as
                    // KeyCode spells them; an unknown name makes Enum.Parse throw
                    // ArgumentException.
                    Hold(words[1].Split(',').Select(Enum.Parse<KeyCode>).ToArray(), int.Parse(words[2]));
                    break;
                case "wait":
                    // Form: wait 30, which runs thirty frames with every key released.
                    Hold(new KeyCode[0], int.Parse(words[1]));
                    break;
                case "click":
                    // Form: click objectName methodName, with an optional argument after them.
                    Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "scroll":
                    // Sets the first Scrollbar on any scene object, active or not; with none,
                    // First throws InvalidOperationException. The number is read with a point, as
                    // 0.5, whatever the machine's culture.
                    Host.Objects.SelectMany(o => o.components).OfType<Scrollbar>().First().value = float.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    // An unknown command ends in the same report as a badly formed one.
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException)
        {
            // Only these parsing and lookup failures are caught here; an exception of any other
            // type leaves Run and ends the program.
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>
    /// Keys count as down on the first frame only, because Host.Hold puts them in pressed and Frame
    /// clears pressed at its end. Example: hold Space 3 gives GetKeyDown(Space) in frame 1 and
    /// GetKey in frames 1 to 3. The release after the loop means the next hold of Space goes down
    /// again. With 0 frames no frame runs and the keys are released at once.
    /// </summary>
    static void Hold(KeyCode[] keys, int frames)
    {
        Host.Hold(keys);
        for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
        Host.Hold();
    }

    // What a button or a slider does: a public method of a component on an active object, then a frame.
    static void Click(string objectName, string methodName, string argument)
    {
        // Only active objects count, and the first in creation order is taken; no match throws
        // InvalidOperationException, which Run reports.
        GameObject target = Host.Objects.First(o => o.activeInHierarchy && o.name == objectName);
        // Components are tried in order, the Transform first; the first with a fitting public
        // method gets the call and no other.
        foreach (Component component in target.components)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            // The parameter count must match: with no argument only a parameterless method fits,
            // with one argument only a one-parameter method of that name.
            if (method == null || method.GetParameters().Length != (argument == null ? 0 : 1)) continue;
            // The text is converted to the parameter's type with the invariant culture, so "0.25"
            // gives the float 0.25 for a slider's method. Text that does not convert throws
            // FormatException, which Run reports.
            object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                method.Invoke(component, arguments);
            }
            catch (TargetInvocationException e)
            {
                // A failure inside the called method is logged through Debug.LogError, and the
                // frame below still runs.
                Debug.LogError(e.InnerException);
            }
            // One frame after the call lets Update, coroutines and a pending scene load react to
            // it.
            Host.Frame();
            return;
        }
        // No component had a fitting method, so Run prints cannot read.
        throw new ArgumentException(methodName);
    }

    // The board, one character a cell, then the other active objects with their texts, then the audio.
    static void Show()
    {
        // The board is hexagonal when a MazeManager2 is active or the active MazeManager has mode
        // 1. FindObjectOfType sees active objects only.
        bool hexagon = UnityEngine.Object.FindObjectOfType<MazeManager2>() != null || UnityEngine.Object.FindObjectOfType<MazeManager>()?.mode == 1;
        // Hexagon rows lie Sqrt(0.75), about 0.866, apart. A hexagon tile at y 1.732 falls in row
        // 2, while a square tile at y 3 falls in row 3.
        float rowStep = hexagon ? Mathf.Sqrt(0.75f) : 1;
        // Each grid cell keeps only the mark of its highest layer.
        Dictionary<(int row, int column), (int layer, char mark)> cells = new Dictionary<(int, int), (int, char)>();
        foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy))
        {
            (int layer, char mark)? cell = Mark(o);
            if (cell == null)
            {
                // An unmarked object is listed by name, with its TextMeshPro text if it has one.
                // It is skipped when its direct parent is on the board, so a player's lights stay
                // out of the list.
                if (o.transform.parent is null || Mark(o.transform.parent.gameObject) == null)
                {
                    TextMeshProUGUI label = o.GetComponent<TextMeshProUGUI>();
                    Console.WriteLine(label == null ? o.name : o.name + ": " + label.text);
                }
                continue;
            }
            // Half a cell a column, so that hexagon rows sit half a cell apart.
            (int, int) key = ((int)Math.Round(o.transform.position.y / rowStep), (int)Math.Round(o.transform.position.x * 2));
            // A higher or equal layer replaces what is already there, so for equal layers the
            // later object in creation order wins. Example: a player (layer 3) standing on a tile
            // (layer 0) shows its digit.
            if (!cells.TryGetValue(key, out var under) || under.layer <= cell.Value.layer) cells[key] = cell.Value;
        }
        // Menus have no marked objects, so no board is printed for them.
        if (cells.Count > 0)
        {
            Console.WriteLine("board: # border, . player 1's colour, ~ player 2's, 1 2 players, a b their objectives, E enemy, R B red and blue");
            int left = cells.Keys.Min(k => k.column), right = cells.Keys.Max(k => k.column);
            // Rows go from the highest y down, so up on screen is up in the text.
            for (int row = cells.Keys.Max(k => k.row); row >= cells.Keys.Min(k => k.row); row--)
            {
                // Every row spans the board's leftmost to rightmost column, with blanks where no
                // mark stands. Example: columns 0 to 19 give 20 characters.
                char[] text = Enumerable.Repeat(' ', right - left + 1).ToArray();
                foreach (var cell in cells.Where(c => c.Key.row == row)) text[cell.Key.column - left] = cell.Value.mark;
                Console.WriteLine(new string(text).TrimEnd());
            }
        }
        // Audio sources on every scene object are listed, whether the object is active or not.
        foreach (AudioSource source in Host.Objects.SelectMany(o => o.components).OfType<AudioSource>())
        {
            Console.WriteLine(source.gameObject.name + " audio: volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + (source.isPlaying ? ", playing" : ", not playing"));
        }
        // These are the values set through AudioMixer.SetFloat on the shared mixer.
        foreach (var value in Scenes.mixer.floats) Console.WriteLine("mixer " + value.Key + ": " + value.Value.ToString("0.0", CultureInfo.InvariantCulture));
    }

    // What stands on a cell, and above what: tiles, then objectives, the enemy and the players.
    static (int layer, char mark)? Mark(GameObject o)
    {
        // The order of the checks decides the mark. A player or the enemy also has a Collider2D,
        // and an objective has a SpriteRenderer, which would otherwise make them tiles. A player
        // shows its id as a digit, so id 1 shows 1.
        if (o.GetComponent<PlayerManager>() != null) return (3, (char)('0' + o.GetComponent<PlayerManager>().id));
        if (o.GetComponent<Enemy>() != null) return (2, 'E');
        // An objective shows 'a' plus idPlayer, so idPlayer 1 gives b.
        if (o.GetComponent<Objective>() != null) return (1, (char)('a' + o.GetComponent<Objective>().idPlayer));
        // A Renderer tile shows R when its material is exactly red, and B for any other colour.
        if (o.GetComponent<Renderer>() != null) return (0, o.GetComponent<Renderer>().material.color == Color.red ? 'R' : 'B');
        // A collider tile goes by its tag: Wall 1 gives '.', Wall 2 gives '~', and anything else,
        // such as an Untagged border, gives '#'.
        if (o.GetComponent<Collider2D>() != null) return (0, o.tag == "Wall 1" ? '.' : o.tag == "Wall 2" ? '~' : '#');
        return null;
    }
}
