// The start: puts the scene together in code, as the engine's scene file would, and plays it on
// the engine's stand-in (stubs/UnityEngine), a line of standard input at a time. Art and sound
// are blank placeholders: textures named after their colour, silent clips named after their use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build must run before Play. Scene is not a UnityEngine.Object subclass, so Engine.NewScene
/// leaves its statics alone, and Build resets frame and effectsShown itself.
/// </summary>
public static class Scene
{
    // The dish's paddles in ColourDish's order: tertiaries, secondaries, primaries.
    static readonly string[] paddleColours = { "turquoise", "cobalt", "violet", "crimson", "orange", "lime", "cyan", "magenta", "yellow", "red", "blue", "green" };

    /// <summary>
    /// The live player object. It is also given to References as playerHandle and to every paddle's
    /// LookAtTarget.
    /// </summary>
    public static GameObject player;
    /// <summary>
    /// One array shared by reference with every ColourChanger made through Painted. It must be
    /// filled before the first Painted call.
    /// </summary>
    static Texture[] textures;
    /// <summary>
    /// Frames played since the last Build. Play adds one per Engine.Frame and prints the total.
    /// </summary>
    static int frame;
    /// <summary>
    /// Effect clones already reported, so each clone is listed only in the report of the line
    /// during which it appeared.
    /// </summary>
    static readonly HashSet<GameObject> effectsShown = new HashSet<GameObject>();

    public static void Main(string[] args)
    {
        // The first argument is parsed with int.Parse, so a non-number throws. Without one, the
        // tick count seeds Random, and a fixed seed repeats the same draws.
        Build(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        string line;
        // Reads until end of input and writes each line's report at once.
        while ((line = Console.ReadLine()) != null)
            Console.Write(Play(line));
    }

    public static void Build(int seed)
    {
        // NewScene must come first: it clears Engine.objects, so any object made before it would
        // be dropped from the scene.
        Engine.NewScene(seed);
        frame = 0;
        effectsShown.Clear();
        // ColourChanger's 13 textures, in alphabetical order.
        textures = paddleColours.Concat(new[] { "white" }).OrderBy(c => c, StringComparer.Ordinal).Select(c => new Texture(c, 64, 64)).ToArray();

        // The sorted textures run blue, cobalt, crimson, cyan, green, lime, magenta, orange, red,
        // turquoise, violet, white, yellow. From here, laser, droplet, walker and sound effect are
        // templates: Engine.Prefab later takes them and their children out of Engine.objects, so
        // only their Instantiate copies get Start and frame calls.
        GameObject laser = new GameObject("laser");
        laser.AddComponent<Laser_S>();
        laser.AddComponent<LineRenderer>();

        GameObject droplet = new GameObject("droplet");
        droplet.AddComponent<CharacterController>().radius = 8;
        droplet.AddComponent<AudioSource>();
        Droplet_S drop = droplet.AddComponent<Droplet_S>();
        drop.jump = new AudioClip("jump");
        drop.death = new AudioClip("death");
        Painted(Child("body", droplet, Vector3.zero));

        GameObject walker = new GameObject("walker");
        walker.AddComponent<CharacterController>().radius = 6;
        Walker_S walk = walker.AddComponent<Walker_S>();
        walk.damageClip = new AudioClip("damage");
        // The eyes sit at x -3 and +3, 2 up and 7 ahead of the walker. Because owner, LeftEye and
        // RightEye point inside the walker, Instantiate points them at the copy's own eyes.
        walk.LeftEye = Eye(walk, -3);
        walk.RightEye = Eye(walk, 3);

        GameObject soundEffect = new GameObject("sound effect");
        soundEffect.AddComponent<SoundEffect_S>();
        soundEffect.AddComponent<AudioSource>();

        GameObject flower = new GameObject("flower");
        Flower_S bloom = flower.AddComponent<Flower_S>();
        bloom.smallHit = new AudioClip("small hit");
        bloom.bigHit = new AudioClip("big hit");
        flower.AddComponent<AudioSource>();
        // The flower is never passed to Prefab, so it plays from the first frame with a trigger of
        // radius 30.
        Trigger(flower, 30);

        player = new GameObject("player");
        player.transform.position = new Vector3(0, 5, -20);
        player.AddComponent<SphereCollider>().radius = 5;
        // The body takes the MouseX axis and the camera child takes MouseY.
        player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
        GameObject cam = Child("camera", player, new Vector3(0, 3, 0));
        cam.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
        // This is the only AudioListener built, and AudioSource.Play records a clip only while a
        // listener is in the scene.
        AudioListener ears = cam.AddComponent<AudioListener>();
        PlayerCannon cannon = player.AddComponent<PlayerCannon>();
        cannon.hand = Child("hand", cam, new Vector3(1, -1, 1));
        cannon.cam = cam;
        cannon.laserclip = new AudioClip("laser");
        player.AddComponent<AudioSource>();
        PlayerDetector detector = player.AddComponent<PlayerDetector>();
        detector.cam = cam;
        GameObject touch = Child("touch", player, Vector3.zero);
        // A trigger of radius 12 around the player, wider than the player's own sphere of radius
        // 5.
        Trigger(touch, 12);
        detector.touch = touch.AddComponent<PlayerTouch_S>();

        GameObject game = new GameObject("game");
        References refs = game.AddComponent<References>();
        // Prefab returns the same object, so each handle keeps the removed original for
        // Instantiate to copy.
        refs.laserHandle = Engine.Prefab(laser);
        refs.dropletHandle = Engine.Prefab(droplet);
        refs.walkerHandle = Engine.Prefab(walker);
        refs.soundEffectHandle = Engine.Prefab(soundEffect);
        // The die and jump effects are empty objects; Play counts their clones by name.
        refs.dieEffectHandle = Engine.Prefab(new GameObject("die effect"));
        refs.jumpEffectHandle = Engine.Prefab(new GameObject("jump effect"));
        refs.playerHandle = player;
        game.AddComponent<AIDirector>();
        GUIScript gui = game.AddComponent<GUIScript>();
        gui.blackk = new Texture("black", 900, 700);
        gui.killMe = ears;

        // The dish rides in front of the player; each paddle at its group's resting scale.
        GameObject dish = Child("dish", player, new Vector3(0, -2, 6));
        ColourDish colourDish = dish.AddComponent<ColourDish>();
        colourDish.colours = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Paddles sit 0.5 apart, centred on the dish: i = 0 gives x = -2.75 and i = 11 gives
            // 2.75.
            GameObject paddle = Child(paddleColours[i], dish, new Vector3((i - 5.5f) * 0.5f, 0, 0));
            // Indices 9 to 11 (primaries) and 6 to 8 (secondaries) get larger scales; the six
            // tertiaries stay at 1.
            paddle.transform.localScale = Vector3.one * (i >= 9 ? 1.293497f : i >= 6 ? 1.108284f : 1);
            // Play lists as the dish's state the paddles whose animation is "highlight".
            paddle.AddComponent<Animation>().Play("idle");
            paddle.AddComponent<LookAtTarget>().target = player;
            colourDish.colours[i] = paddle;
        }

        // The bar names match the keys that scripts pass to References.Set, such as "player
        // health" in PlayerTouch_S. Each bar's own object is the one scaled.
        foreach (string health in new[] { "flower health", "player health" })
        {
            VariableScale bar = new GameObject(health + " bar").AddComponent<VariableScale>();
            bar.variable = health;
            bar.max = 100;
            bar.scaled = bar.gameObject;
        }
    }

    /// <summary>
    /// The parent is set before localPosition. Setting parent keeps the world pose, so the offset
    /// given here ends up relative to the parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static void Trigger(GameObject o, float radius)
    {
        SphereCollider area = o.AddComponent<SphereCollider>();
        area.radius = radius;
        area.isTrigger = true;
    }

    /// <summary>
    /// The Renderer is added before the ColourChanger, and all changers share the one textures
    /// array.
    /// </summary>
    static ColourChanger Painted(GameObject o)
    {
        o.AddComponent<Renderer>();
        ColourChanger changer = o.AddComponent<ColourChanger>();
        changer.tex = textures;
        return changer;
    }

    static GameObject Eye(Walker_S owner, float x)
    {
        GameObject eye = Child("eye", owner.gameObject, new Vector3(x, 2, 7));
        eye.AddComponent<SphereCollider>().radius = 3.5f;
        WalkerEye script = eye.AddComponent<WalkerEye>();
        script.owner = owner;
        script.ColorSwapper = Painted(eye);
        return eye;
    }

    /// <summary>
    /// Plays one line of input, `frames [keys held] [MouseX=v] [MouseY=v]`, and tells what the
    /// screen shows then; a blank or # line plays nothing.
    /// </summary>
    public static string Play(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank or # line returns "" with no frames played and the held input left unchanged.
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        // The last name=value word wins, and a missing one gives 0. Values parse with the
        // invariant culture, so "MouseX=1 MouseX=-0.5" gives -0.5.
        Func<string, float> axis = name => words.Where(w => w.StartsWith(name + "=")).Select(w => float.Parse(w.Substring(name.Length + 1), CultureInfo.InvariantCulture)).LastOrDefault();
        // Every word after the count without "=" is a held key. Hold replaces the previous set, so
        // a key not repeated on this line is released.
        Input.Hold(words.Skip(1).Where(w => !w.Contains("=")).ToArray(), axis("MouseX"), axis("MouseY"));
        // Cleared here so the report lists only this line's sounds.
        Engine.sounds.Clear();
        // A count of 0 or less plays no frame but still reports.
        for (int i = int.Parse(words[0]); i > 0; i--, frame++)
            Engine.Frame();

        List<string> shown = new List<string> { "frame " + frame };
        shown.AddRange(GUI.labels.Select(label => "gui: " + label));
        foreach (Droplet_S d in Object.FindObjectsOfType<Droplet_S>())
            shown.Add("droplet " + d.GetColour().GetColourAsString() + " at " + d.transform.position);
        // "-" marks an eye that is null or destroyed, since the implicit bool is then false.
        foreach (Walker_S w in Object.FindObjectsOfType<Walker_S>())
            shown.Add("walker " + (w.LeftEye ? w.LeftEye.name : "-") + "/" + (w.RightEye ? w.RightEye.name : "-") + " at " + w.transform.position);
        // A laser whose colours were never set has alpha 0 and is skipped.
        foreach (LineRenderer beam in Object.FindObjectsOfType<LineRenderer>().Where(l => l.startColor.a > 0))
            shown.Add("beam " + (beam.GetComponent(typeof(Laser_S)) as Laser_S).GetCol().GetColourAsString() + " " + beam.start + " -> " + beam.end);
        shown.Add("bars: " + string.Join(", ", Object.FindObjectsOfType<VariableScale>().Select(v => v.variable + " " + v.scaled.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture))));
        shown.Add("dish: " + string.Join(", ", Object.FindObjectsOfType<Animation>().Where(a => a.playing == "highlight").Select(a => a.name)));
        // HashSet.Add returns false for a clone already seen, and it runs only for matching names.
        List<GameObject> effects = Engine.objects.Where(o => (o.name == "die effect(Clone)" || o.name == "jump effect(Clone)") && effectsShown.Add(o)).ToList();
        shown.Add("sounds: " + Counted(Engine.sounds));
        shown.Add("effects: " + Counted(effects.Select(o => o.name.Replace("(Clone)", ""))));
        // A blank line separates one report from the next.
        return string.Join("\n", shown) + "\n\n";
    }

    static string Counted(IEnumerable<string> names)
    {
        // Groups keep first-appearance order: jump, jump, death gives "jump x2, death".
        return string.Join(", ", names.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
    }
}
