// The start: does the engine editor's part. It builds the game's scene in code, reads typed lines
// (w a s d to walk, f, q, laugh, nothing, continue, and a number of frames), runs the frames at 30 a
// second and prints what the screen would show.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Keeps the built scene in static fields that Play, Screen and the tests read; Build has to run
/// first, and each Build replaces the whole scene.
/// </summary>
public static class GameScene
{
    public static GameObject player, map, followVFX;
    public static GameObject[] characters;

    public static void Build()
    {
        // Empties the engine's object list, so a second Build, as each test makes, leaves no old
        // objects to be updated or found by tag.
        Engine.Clear();
        // GameObject.FindGameObjectWithTag matches on this tag.
        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerMovement>();
        player.AddComponent<WrapAround>();
        player.AddComponent<Talking>();
        Matching matching = player.AddComponent<Matching>();
        // Starts inactive; the tests expect the first F press to turn it on.
        followVFX = Child("FollowVFX", player, false);
        player.AddComponent<Fpressed>().vfx = followVFX;

        map = new GameObject("Map");
        // The tests check that the map's y stays at -1 while its x and z ease toward the player.
        map.transform.position = new Vector3(0, -1, 0);
        map.AddComponent<MapScrolling>().player = player.transform;

        // A character's matchId is the id of its partner: Ada (id 1) names 2 and Bo (id 2) names
        // 1, so the two match each other, while Cy's 0 names no one and Cy also gets no lines.
        characters = new[]
        {
            Character(1, "Ada", new Vector3(6, 0, 4), 2,
                new[] { "Hi Ada, heard a good one?", "Why did the scarecrow win a prize? He was outstanding in his field.",
                        "Ha! And how was your day?", "My goldfish ran away." },
                new[] { false, true, false, false }),
            Character(2, "Bo", new Vector3(-6, 0, 4), 1,
                new[] { "Hey Bo.", "I only know jokes about paper. They're tearable." }, new[] { false, true }),
            Character(3, "Cy", new Vector3(0, 0, -8), 0, new string[0], new bool[0]),
        };
        // Listed in character order, so Ada, Bo and Cy sit at 0, 1 and 2, which is id - 1, as in
        // matches.
        matching.Characters = characters.Select(Dialogue).ToArray();
    }

    static GameObject Character(int id, string name, Vector3 place, int matchId, string[] lines, bool[] likes)
    {
        DialogueData data = ScriptableObject.CreateInstance<DialogueData>();
        data.name = name;
        data.id = id;
        data.didLaugh = name + " grins: glad you laughed.";
        data.didntLaugh = name + " sighs: not even a smile?";
        data.laughter = new AudioClip { name = name + "'s laughter" };
        data.dialogueLines = lines;
        data.dialogueLikes = likes;
        // matches is indexed by partner id - 1: Ada's matchId 2 sets matches[1], and a matchId of
        // 0 sets nothing.
        if (matchId > 0) data.matches[matchId - 1] = true;

        GameObject character = new GameObject(name);
        character.transform.position = place;
        character.AddComponent<NavMeshAgent>();
        character.AddComponent<AudioSource>();
        character.AddComponent<NPCMovement>();
        character.AddComponent<NPCStop>();
        character.AddComponent<NPCFollow>().id = id;
        character.AddComponent<NPCController>();
        character.AddComponent<WrapAround>();
        NPCInteraction interaction = character.AddComponent<NPCInteraction>();

        // The canvas must be the character's first child and the name label the canvas's first
        // child, since Label reads GetChild(0).GetChild(0).
        GameObject canvas = Child("Canvas", character);
        GameObject label = Child("Name", canvas);
        DisplayName displayName = label.AddComponent<DisplayName>();
        displayName.legacyTextComponent = label.AddComponent<Text>();
        displayName.dialogueData = data;

        // NPCInteraction is given the panel, not the DialogueManager, and Dialogue goes back from
        // the panel to the component.
        GameObject panel = Child("Dialogue", canvas);
        DialogueManager dialogue = panel.AddComponent<DialogueManager>();
        dialogue.dialogueData = data;
        dialogue.dialogueText = Child("Line", panel).AddComponent<Text>();
        // The speaker label, which Screen prints before the line.
        dialogue.name = Child("Speaker", panel).AddComponent<Text>();
        dialogue.laughButton = Child("Laugh", panel).AddComponent<Button>();
        dialogue.doNothingButton = Child("DoNothing", panel).AddComponent<Button>();
        dialogue.continueButton = Child("Continue", panel).AddComponent<Button>();
        // Child order matters: Buttons takes index 2, FinishLabel, as the sign that continue now
        // finishes, so no new child may go before it.
        Child("Arrow", dialogue.continueButton.gameObject);
        Child("ContinueLabel", dialogue.continueButton.gameObject);
        Child("FinishLabel", dialogue.continueButton.gameObject, false);
        // The tests expect it on only once this character is matched.
        dialogue.matchVFX = Child("MatchVFX", panel, false);
        dialogue.laughterSource = panel.AddComponent<AudioSource>();
        // Each character gets its own two clips; the tests only check that the one played is among
        // them.
        dialogue.laughterClips = new[] { new AudioClip { name = "giggle" }, new AudioClip { name = "guffaw" } };
        interaction.dialogueManager = panel;
        return character;
    }

    /// <summary>
    /// A hidden child hides its whole subtree, because activeInHierarchy checks every parent;
    /// children are indexed in the order they are added.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Goes through NPCInteraction.dialogueManager, the panel that Character set.
    /// </summary>
    public static DialogueManager Dialogue(GameObject character) =>
        character.GetComponent<NPCInteraction>().dialogueManager.GetComponent<DialogueManager>();

    public static Text Label(GameObject character) => character.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();

    // One typed line: its keys and clicks, then its frames.
    public static void Play(string line)
    {
        // An empty line runs one frame with no input; a number replaces the count, so d 30 holds
        // right for 30 frames.
        int frames = 1;
        float horizontal = 0, vertical = 0;
        bool f = false, q = false;
        // Clicks take effect as their words are read, before any frame of the line runs; keys and
        // axes act only in the frames.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // w and s share the vertical axis and the later word wins; w with d gives a diagonal
            // with both axes at 1.
            if (word == "w" || word == "s") vertical = word == "w" ? 1 : -1;
            else if (word == "d" || word == "a") horizontal = word == "d" ? 1 : -1;
            else if (word == "f") f = true;
            else if (word == "q") q = true;
            else if (word == "laugh" || word == "nothing" || word == "continue") Click(word);
            else if (!int.TryParse(word, out frames)) Console.WriteLine("? " + word);
        }
        for (int frame = 0; frame < frames; frame++)
        {
            // Keys count only in the first frame, because the engine clears pressed keys after
            // every frame.
            if (frame == 0 && f) Input.Press(KeyCode.F);
            if (frame == 0 && q) Input.Press(KeyCode.Q);
            // Axes are cleared after each frame too, so they are held again in every frame.
            Input.Hold("Horizontal", horizontal);
            Input.Hold("Vertical", vertical);
            // At 1/30 s a frame, 30 frames make one second.
            Engine.RunFrame(1 / 30f);
        }
    }

    static void Click(string word)
    {
        // Clicks go to the first dialogue whose panel is active; with none open, button stays
        // null.
        DialogueManager open = characters.Select(Dialogue).FirstOrDefault(d => d.gameObject.activeSelf);
        // First cannot fail, since only the three words in ButtonsOf reach Click.
        Button button = open == null ? null : ButtonsOf(open).First(b => b.word == word).button;
        // A button whose object is hidden counts as not shown; Invoke calls the listeners
        // directly.
        if (button != null && button.gameObject.activeSelf) button.onClick.Invoke();
        else Console.WriteLine("no " + word + " button is shown");
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine($"player {player.transform.position}  map {map.transform.position}  follow VFX {OnOff(followVFX)}  " +
                          $"talking {player.GetComponent<Talking>().talking}");
        foreach (GameObject character in characters)
        {
            NavMeshAgent agent = character.GetComponent<NavMeshAgent>();
            DialogueManager dialogue = Dialogue(character);
            // A disabled agent reads as matched, else an enabled NPCFollow as follow, otherwise
            // wander; stopped is added from isStopped.
            string mode = !agent.enabled ? "matched" : character.GetComponent<NPCFollow>().enabled ? "follow" : "wander";
            screen.AppendLine($"  [{Label(character).text}] {character.transform.position} {mode}" +
                              $"{(agent.isStopped ? " stopped" : "")}  match VFX {OnOff(dialogue.matchVFX)}");
            // Only an open dialogue prints its line, buttons and sounds.
            if (!dialogue.gameObject.activeSelf) continue;
            // Names the clips still playing on the character's source and on the panel's laughter
            // source.
            string sounds = string.Join(", ", new[] { character.GetComponent<AudioSource>(), dialogue.laughterSource }
                .Where(s => s.isPlaying).Select(s => s.clip.name));
            screen.AppendLine($"    {dialogue.name.text}: \"{dialogue.dialogueText.text}\"  {Buttons(dialogue)}" +
                              (sounds == "" ? "" : "  sound: " + sounds));
        }
        return screen.ToString();
    }

    /// <summary>
    /// The words are the ones Play accepts as clicks.
    /// </summary>
    static (string word, Button button)[] ButtonsOf(DialogueManager dialogue) =>
        new[] { ("laugh", dialogue.laughButton), ("nothing", dialogue.doNothingButton), ("continue", dialogue.continueButton) };

    // The buttons a dialogue shows, the continue button as "finish" once its finish label is on.
    public static string Buttons(DialogueManager dialogue) =>
        string.Join(" ", ButtonsOf(dialogue).Where(b => b.button.gameObject.activeSelf).Select(b =>
            b.word == "continue" && b.button.transform.GetChild(2).gameObject.activeSelf ? "[finish]" : $"[{b.word}]"));

    static string OnOff(GameObject vfx) => vfx.activeSelf ? "on" : "off";
}

public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        // One empty frame sends Start to every behaviour before the first screen.
        GameScene.Play("");
        Console.Write(GameScene.Screen());
        // Stops at the end of input, when ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            GameScene.Play(line);
            Console.Write(GameScene.Screen());
        }
    }
}
