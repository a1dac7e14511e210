// The start: plays the Unity engine's part for the gameplay scene on a console. It builds the
// scene, wires GamePlayManager as the Inspector would and feeds typed commands, a frame each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes is the build order handed to Application.Play, so a load by index and loadedLevelName
/// both resolve through it; index 1 is the gameplay scene.
/// </summary>
public static class Program {
    public static readonly string[] Scenes = { "MainMenuScene", "GamePlayScene", "GameOverScene" };

    public static int Main(string[] args) {
        // Invariant culture makes the float in "wait 1.5", the timeScale and the fuel figure on
        // the screen use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int level = 0, texture = 0;
        // The level must be 1 to 10 and the optional texture 0 or 1; anything else, including text
        // that is not a whole number, prints usage and exits with 2, e.g. "3 2" fails on the
        // texture.
        if (args.Length < 1 || !int.TryParse(args[0], out level) || level < 1 || level > 10
            || args.Length > 1 && (!int.TryParse(args[1], out texture) || texture < 0 || texture > 1)) {
            Console.WriteLine("usage: dotnet run --project example -- LEVEL(1-10) [TEXTURE(0-1)]");
            return 2;
        }
        var manager = Open(level, texture);
        Console.WriteLine(Screen(manager));
        string line;
        // Reads until end of input; each accepted command has already run at least one frame, and
        // a scene load it caused comes back through loaded.
        while ((line = Console.ReadLine()) != null) {
            if (!Command(manager, line.Split(' ', StringSplitOptions.RemoveEmptyEntries), out string loaded)) {
                Console.WriteLine("not a command, or a bad number: " + line);
                continue;
            }
            // A restart has cleared the scene, so the old manager's objects are gone: a fresh
            // scene is built and one frame runs its Start before the screen is printed. LevelID
            // and VehicleTexture stay in PlayerPrefs, so the same level and car come back.
            if (loaded == "GamePlayScene") {
                manager = BuildScene();
                Application.RunFrame();
            } else if (loaded != null) {
                Console.WriteLine("scene " + loaded + ", GameOver: " + PlayerPrefs.GetString("GameOver"));
                return 0;
            }
            Console.WriteLine(Screen(manager));
        }
        return 0;
    }

    /// <summary>
    /// Saves the level and car texture as the level-select and garage screens do, starts the
    /// gameplay scene and runs its first frame (Start).
    /// </summary>
    public static GamePlayManager Open(int level, int texture) {
        // Both prefs are in place before the scene is built and its Start runs, so the first
        // screen already reflects this level and car texture.
        PlayerPrefs.SetInt("LevelID", level);
        PlayerPrefs.SetInt("VehicleTexture", texture);
        // Play sets the build order and clears any earlier scene, so objects from a previous Open
        // are not run again.
        Application.Play(Scenes, "GamePlayScene");
        var manager = BuildScene();
        Application.RunFrame();
        return manager;
    }

    static GameObject Blank(string name, Transform parent = null) {
        var obj = new GameObject(name);
        if (parent != null) {
            obj.transform.SetParent(parent);
        }
        // Placeholders start hidden, unlike the GameObject fields wired in BuildScene, which the
        // constructor leaves active; the screen counts only what the game turns on.
        obj.SetActive(false);
        return obj;
    }

    /// <summary>The gameplay scene, with blank placeholder art that starts hidden, and GamePlayManager added (Awake runs) and wired.</summary>
    public static GamePlayManager BuildScene() {
        // AddComponent calls Awake at once, before the loop below wires any field, so Awake cannot
        // rely on these references; they are all set by the time Start runs in the next frame.
        var manager = new GameObject("GamePlayManager").AddComponent<GamePlayManager>();
        // Each public GameObject, Text and Sprite field gets its own object named after the field,
        // which is how Hints and Goals later report by name; array and other fields are filled by
        // hand below.
        foreach (var field in typeof(GamePlayManager).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            if (field.FieldType == typeof(GameObject)) {
                field.SetValue(manager, new GameObject(field.Name));
            } else if (field.FieldType == typeof(Text)) {
                field.SetValue(manager, new GameObject(field.Name).AddComponent<Text>());
            } else if (field.FieldType == typeof(Sprite)) {
                field.SetValue(manager, new Sprite { name = field.Name });
            }
        }
        // Seven goal slots, each hidden with a hidden child; Goals reports only the slots the game
        // both enables and shows.
        manager.objectiveImage = Enumerable.Range(0, 7).Select(slot => {
            var image = Blank("objectiveImage" + slot).AddComponent<Image>();
            Blank("done", image.transform);
            return image;
        }).ToArray();
        manager.mainTexture = new[] { new Texture { name = "carTexture0" }, new Texture { name = "carTexture1" } };
        manager.carBodyrender = new GameObject("carBody").AddComponent<Renderer>();
        manager.clickSound = new AudioClip { name = "click" };
        manager.levelNoManagerObj = new GameObject("LevelNoManager").AddComponent<LevelNoManager>();
        // Ten entries, level N at index N - 1, each with seven hidden children, so StuntsDone can
        // read children 0 to 6 without going out of range.
        manager.levelNoManagerObj.levelNo = Enumerable.Range(1, 10).Select(level => {
            var entry = new GameObject("level" + level);
            for (int child = 0; child < 7; child++) {
                Blank("stunt done " + child, entry.transform);
            }
            return entry;
        }).ToArray();
        // Camera.main finds the first object in the scene with a Camera; the AudioSource sits on
        // that same object.
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
        return manager;
    }

    /// <summary>Runs frames for that much game time, 50 a second; returns the scene a load brought in, or null.</summary>
    public static string Wait(float seconds) {
        string loaded = null;
        // Each frame is a 0.02 s fixed step, so Wait(1) runs 50 frames; at timeScale 0 the frames
        // still run but the scaled clock and waiting coroutines stand still. The loop stops at the
        // frame whose load came through, so no frames run in the new scene.
        for (int frame = 0; frame < seconds * 50 && loaded == null; frame++) {
            loaded = Application.RunFrame();
        }
        return loaded;
    }

    /// <summary>
    /// Accepts "wait S", "coin N", "stunt FIELD N", or the name of a public method declared on
    /// GamePlayManager followed by as many words as it has parameters, passed as strings, e.g.
    /// "RewardedVideoLoad rewarded-video". Every form but wait then runs one frame; false means
    /// nothing ran.
    /// </summary>
    static bool Command(GamePlayManager manager, string[] words, out string loaded) {
        loaded = null;
        if (words.Length == 0) {
            return false;
        }
        // The last word is read as the count for coin and stunt; other commands ignore it.
        bool numbered = int.TryParse(words[^1], out int number);
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) {
            loaded = Wait(seconds);
            return true;
        }
        if (words[0] == "coin" && words.Length == 2 && numbered) {
            // SetCountText refreshes the coin label at once; a reached coin target is then seen in
            // the frame below.
            manager.coinScore += number;
            manager.SetCountText();
        } else if (words[0] == "stunt" && words.Length == 3 && numbered
            && typeof(TriggerCheck).GetField(words[1], BindingFlags.Public | BindingFlags.Static) is FieldInfo counter) {
            // Adds to the named static counter in TriggerCheck, e.g. "stunt level1stunt6 3" raises
            // level1stunt6 by 3, as passing its trigger three times would.
            counter.SetValue(null, (int)counter.GetValue(null) + number);
        } else if (typeof(GamePlayManager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is MethodInfo call
            && call.GetParameters().Length == words.Length - 1) {
            call.Invoke(manager, words.Skip(1).ToArray());
        } else {
            return false;
        }
        // One frame applies the command: Update sees the change, and a load it asks for takes
        // effect at the end of that frame.
        loaded = Application.RunFrame();
        return true;
    }

    static string Shown(GameObject obj, string details = "") {
        // The details are shown only while the object is active.
        return obj.activeSelf ? "open" + details : "closed";
    }

    /// <summary>The stunt hints shown.</summary>
    public static string[] Hints(GamePlayManager manager) {
        // Only GameObject fields count, so Sprite fields whose names also end in Image are left to
        // Goals.
        return typeof(GamePlayManager).GetFields().Where(field => field.Name.EndsWith("Image") && field.FieldType == typeof(GameObject))
            .Where(field => ((GameObject)field.GetValue(manager)).activeSelf).Select(field => field.Name).ToArray();
    }

    /// <summary>The goal panel: the sprites of the enabled slots in order.</summary>
    public static string[] Goals(GamePlayManager manager) {
        // Slots are reported in array order, and only those both enabled and active.
        return manager.objectiveImage.Where(slot => slot.enabled && slot.gameObject.activeSelf).Select(slot => slot.sprite.name).ToArray();
    }

    /// <summary>The children of this level's levelNo entry that are on.</summary>
    public static int[] StuntsDone(GamePlayManager manager) {
        var level = manager.levelNoManagerObj.levelNo[PlayerPrefs.GetInt("LevelID") - 1].transform;
        return Enumerable.Range(0, 7).Where(child => level.GetChild(child).gameObject.activeSelf).ToArray();
    }

    /// <summary>What the screen shows.</summary>
    public static string Screen(GamePlayManager manager) {
        return string.Join(Environment.NewLine,
            "scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", " + manager.coinCollectionText.text,
            "objective dialog: " + Shown(manager.gameObjectiveDialog, ", \"" + manager.coinTextonObjectiveDialog.text + "\""
                + (manager.okBtn.activeSelf ? ", OK" : "") + (manager.playContinueBtn.activeSelf ? ", Continue" : "")),
            "pause dialog: " + Shown(manager.pauseGameDialogueBg),
            "video dialog: " + Shown(manager.rewardedVideoDialog, ", countdown \"" + manager.rewardedVideoTime.text + "\""),
            "stunt hints: " + string.Join(" ", Hints(manager)),
            "goals: " + string.Join(" ", Goals(manager)),
            "stunts done (levelNo children on): " + string.Join(" ", StuntsDone(manager)),
            "fuel " + manager.redHealthBar.transform.localScale.x.ToString("0.000") + ", car " + manager.carBodyrender.material.mainTexture.name
                + ", GameOver: " + PlayerPrefs.GetString("GameOver"),
            "");
    }
}
