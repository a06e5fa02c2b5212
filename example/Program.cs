// The start: does the host's (Unity's) part. It builds the scene, runs its frames, and reads commands from
// standard input in place of taps. Settings: API_URL, PERSISTENT_DATA_PATH, WEBCAM_IMAGE.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Frames run after loading and after every command, so taps, coroutines and Invoke calls get 3
    /// frames (0.15 s of game time at the 0.05 s step) to act before the next command.
    /// </summary>
    const int FramesPerCommand = 3;

    public static void Main()
    {
        // Load builds the scene and wakes its behaviours; the first frames then run Start and
        // Update before any command is read.
        Engine.Load(SceneBuilder.Build);
        Engine.Frames(FramesPerCommand);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>Runs one command, then a few frames; gives what it prints.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string output = "";
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        if (words[0] == "wait" && words.Length > 1)
        {
            // Seconds become frames, rounded up: "wait 0.12" at 0.05 s per frame gives ceil(2.4) =
            // 3 frames, plus the usual 3 at the end. Text that is not a number throws out of Run.
            Engine.Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime));
        }
        else if (words[0] == "show" && words.Length == 1)
        {
            var all = new StringBuilder();
            // A bare show prints each root in turn into one buffer; inactive roots add nothing.
            foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0, all);
            output = all.ToString();
        }
        else if (!new[] { "click", "type", "call", "show" }.Contains(words[0]) || words.Length < 2 || (words[0] == "call" && words.Length < 3))
        {
            // Reached for an unknown verb, a verb with no path (including a bare wait), or call
            // without a method name; no frames run.
            return "unknown command: " + line.Trim() + "\n";
        }
        else if (target == null)
        {
            return "no object at " + words[1] + "\n";
        }
        else if (words[0] == "show")
        {
            // Only the target's subtree is printed; an inactive target prints nothing.
            output = Show(target, 0, new StringBuilder()).ToString();
        }
        else if (words[0] == "click")
        {
            // A target without a Button does nothing, but frames still run.
            Tap(() => target.GetComponent<Button>()?.onClick.Invoke());
        }
        else if (words[0] == "type")
        {
            // The text is everything after the path, inner spaces kept: "type Search/InputField
            // Veg Biryani" sets "Veg Biryani", and with no text the field is emptied.
            target.GetComponent<InputField>().text = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? "";
        }
        else
        {
            var args = words.Skip(3).ToArray();
            // The GameObject is searched first, then its components in order (Transform first),
            // for a public method with that name and argument count. The first match wins, so
            // overloads with equal counts are not told apart, and no match leaves a default pair
            // whose m is null.
            var call = new object[] { target }.Concat(target.GetComponents<Component>())
                .SelectMany(o => o.GetType().GetMethods().Where(m => m.Name == words[2] && m.GetParameters().Length == args.Length).Select(m => (o, m)))
                .FirstOrDefault();
            if (call.m == null) return "no method " + words[2] + " on " + words[1] + "\n";
            // Each word is converted to its parameter's type with the invariant culture: for (int,
            // float), "call X M 3 0.5" passes 3 and 0.5f. A failed conversion throws here, outside
            // Tap.
            var values = call.m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // Reflection wraps the method's exception in TargetInvocationException, and Tap logs
            // the inner one.
            Tap(() => call.m.Invoke(call.o, values));
        }
        // show builds its output before these frames, so it reflects the state left by the
        // previous command.
        Engine.Frames(FramesPerCommand);
        return output;
    }

    /// <summary>A tap's exception is logged, as Unity does, and the loop goes on.</summary>
    static void Tap(Action tap)
    {
        try { tap(); }
        catch (Exception e) { Debug.LogException(e.InnerException ?? e); }
    }

    /// <summary>The object at a path of names or child indices ("Accordion/0/1"); its first name is looked up in the whole scene.</summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        // The first name matches an object at any depth, active or not, in depth-first order from
        // the roots; each later part then steps down one level.
        var found = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Descendants).FirstOrDefault(g => g.name == parts[0]);
        foreach (var part in parts.Skip(1))
        {
            if (found == null) return null;
            var children = found.transform.Cast<Transform>().ToList();
            // A number below the child count picks that child by index, otherwise the part is
            // taken as a name: "Accordion/0/1" is the first child's second child.
            found = (int.TryParse(part, out int i) && i < children.Count ? children[i] : children.FirstOrDefault(c => c.name == part))?.gameObject;
        }
        return found;
    }

    static System.Collections.Generic.IEnumerable<GameObject> Descendants(GameObject g) =>
        new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(c => Descendants(c.gameObject)));

    /// <summary>The active hierarchy: names, Texts, InputFields, textures on RawImages and Renderers, Image fill.</summary>
    static StringBuilder Show(GameObject g, int depth, StringBuilder output)
    {
        // Only the object's own flag is checked, and an inactive object hides its whole subtree.
        if (!g.activeSelf) return output;
        output.Append(' ', depth * 2).Append(g.name);
        var text = g.GetComponent<Text>();
        if (text) output.Append(" \"").Append(text.text).Append('"');
        var input = g.GetComponent<InputField>();
        if (input) output.Append(" [").Append(input.text).Append(']');
        var raw = g.GetComponent<RawImage>();
        if (raw) output.Append(Describe(raw.texture));
        var renderer = g.GetComponent<Renderer>();
        // For a Renderer, the texture shown is its material's main texture.
        if (renderer) output.Append(Describe(renderer.material.mainTexture));
        var image = g.GetComponent<Image>();
        if (image) output.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        output.AppendLine();
        foreach (Transform child in g.transform) Show(child.gameObject, depth + 1, output);
        return output;
    }

    static string Describe(Texture texture) =>
        texture == null ? " <none>" : " <" + (texture.name ?? texture.width + "x" + texture.height) + ">";
}
