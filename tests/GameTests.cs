// One short test a job, on the example's scene, driven through the engine stand-in's frames, keys and clicks.
// Wandering is random: each test asserts only what holds for any outcome.
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
/// </summary>
public class GameTests
{
    private readonly GameObject player, ada, bo, cy;

    public GameTests()
    {
        GameScene.Build();
        // One frame first, so that each behaviour's Start has run before a test acts.
        GameScene.Play("");
        (player, ada, bo, cy) = (GameScene.player, GameScene.characters[0], GameScene.characters[1], GameScene.characters[2]);
    }

    // Puts who at distance from to along x, on the side of the map's middle, so that nothing wraps.
    private static void Near(GameObject who, GameObject to, float distance) =>
        who.transform.position = to.transform.position + new Vector3(to.transform.position.x > 0 ? -distance : distance, 0, 0);

    private static void Shows(DialogueManager dialogue, string name, string line, string buttons)
    {
        Assert.Equal((name, line, buttons), (dialogue.name.text, dialogue.dialogueText.text, GameScene.Buttons(dialogue)));
    }

    [Fact]
    public void WalkingMovesThePlayerAtMoveSpeedAndNoFasterOnADiagonal()
    {
        // From the origin, 30 frames of 1/30 s make one second, so x = 7 checks a speed of 7 units
        // a second.
        GameScene.Play("d 30");
        Assert.Equal(7f, player.transform.position.x, 3);
        Vector3 before = player.transform.position;
        GameScene.Play("w a 15");
        // Half a second with both axes at 1 covers 3.5, the same as walking straight; without
        // scaling it would be about 4.95.
        Assert.Equal(3.5f, Vector3.Distance(before, player.transform.position), 3);
    }

    [Fact]
    public void TheMapEasesTowardThePlayersXAndZAndKeepsItsHeight()
    {
        GameScene.Play("w d");
        Vector3 target = player.transform.position, map = GameScene.map.transform.position;
        // The map starts at x = z = 0, so after one frame at an easing rate of 5 a second it is
        // 5/30 of the way to the player: a player x of 0.165 gives a map x of about 0.0275.
        Assert.Equal(target.x * 5 / 30, map.x, 5);
        Assert.Equal(target.z * 5 / 30, map.z, 5);
        Assert.Equal(-1f, map.y);
    }

    [Fact]
    public void PastACornerThePlayerComesBackAtTheOppositeEdgesInOneFrame()
    {
        // From 14.9, one frame passes the edges at x = 15 and z = 12, and the player must reappear
        // exactly on the opposite ones.
        player.transform.position = new Vector3(14.9f, 0, 11.9f);
        GameScene.Play("w d");
        Assert.Equal((-15f, -12f), (player.transform.position.x, player.transform.position.z));
        player.transform.position = new Vector3(-14.9f, 0, -11.9f);
        GameScene.Play("s a");
        Assert.Equal((15f, 12f), (player.transform.position.x, player.transform.position.z));
    }

    [Fact]
    public void WanderingPicksAPointWithinWanderRadiusAndAnotherOnlyAfterArrivingAndWaiting()
    {
        NavMeshAgent agent = ada.GetComponent<NavMeshAgent>();
        Vector3 goal = agent.destination;
        // Ada starts at (6, 0, 4); her first goal must lie within 10 of that and on y = 0.
        Assert.InRange(Vector3.Distance(new Vector3(6, 0, 4), goal), 0f, 10f);
        Assert.Equal(0f, goal.y);
        // With NPCStop off and speed 0, Ada stays 5 from her goal, and 200 frames, about 6.7 s,
        // must not change it.
        ada.GetComponent<NPCStop>().enabled = false;
        agent.speed = 0;
        ada.transform.position = goal + new Vector3(goal.x > 0 ? -5 : 5, 0, 0);
        GameScene.Play("200");
        Assert.Equal(goal, agent.destination);
        // At 1000 she arrives in the first frame; the goal must hold for 140 frames (4.7 s) and
        // change by frame 160 (5.3 s), so the wait lies between.
        agent.speed = 1000;
        GameScene.Play("140");
        Assert.Equal(goal, agent.destination);
        GameScene.Play("20");
        Assert.NotEqual(goal, agent.destination);
    }

    [Fact]
    public void TheAgentStopsWhileThePlayerIsWithinInteractionRangeAndResumesAfter()
    {
        NavMeshAgent agent = ada.GetComponent<NavMeshAgent>();
        // 2.5 stops the agent and 3.5 lets it go, so the interaction range lies between them.
        Near(player, ada, 2.5f);
        GameScene.Play("");
        Assert.True(agent.isStopped);
        Near(player, ada, 3.5f);
        GameScene.Play("");
        Assert.False(agent.isStopped);
    }

    [Fact]
    public void EachFSwitchesEveryCharacterBetweenWanderAndFollowAndTogglesTheFollowVfx()
    {
        // Two F presses: the first switches to follow, the second back to wander.
        foreach (bool following in new[] { true, false })
        {
            GameScene.Play("f");
            Assert.All(GameScene.characters, c => Assert.Equal((following, !following),
                (c.GetComponent<NPCFollow>().enabled, c.GetComponent<NPCMovement>().enabled)));
            Assert.Equal(following, GameScene.followVFX.activeSelf);
        }
    }

    [Fact]
    public void AFollowerInRangeHeadsForThePlayerAndIsMarkedFollowingUntilOutOfRange()
    {
        // Index 0 is Ada's, whose id is 1.
        bool[] following = player.GetComponent<Matching>().following;
        GameScene.Play("f");
        // 4 keeps Ada in follow range, and 6 takes her out of it.
        Near(player, ada, 4);
        GameScene.Play("");
        Assert.Equal(player.transform.position, ada.GetComponent<NavMeshAgent>().destination);
        Assert.True(following[0]);
        GameScene.Play("f");
        Assert.False(following[0]);
        GameScene.Play("f 2");
        Assert.True(following[0]);
        Near(player, ada, 6);
        GameScene.Play("");
        Assert.False(following[0]);
    }

    [Fact]
    public void TwoCompatibleFollowersAreMatchedAndNoThirdOne()
    {
        // Index 2 is Cy (id 3), so Ada is compatible with both Bo and Cy, yet she must end up
        // paired with Bo alone.
        GameScene.Dialogue(ada).dialogueData.matches[2] = true;
        GameScene.Play("f");
        // With the player at the origin, Bo and Cy start 4 away and Ada 8; moving Ada to 4 brings
        // her in one frame later.
        ada.transform.position = new Vector3(8, 0, 0);
        bo.transform.position = new Vector3(-4, 0, 0);
        cy.transform.position = new Vector3(0, 0, 4);
        GameScene.Play("");
        ada.transform.position = new Vector3(4, 0, 0);
        GameScene.Play("");
        foreach (GameObject matched in new[] { ada, bo })
        {
            Assert.All(new Behaviour[] { matched.GetComponent<NavMeshAgent>(), matched.GetComponent<NPCMovement>(),
                matched.GetComponent<NPCStop>(), matched.GetComponent<WrapAround>(), matched.GetComponent<NPCFollow>(),
                matched.GetComponent<NPCController>() }, b => Assert.False(b.enabled));
            Assert.True(GameScene.Dialogue(matched).matchVFX.activeSelf);
        }
        // Cy stays an unmatched follower, agent on, and shows no match VFX.
        Assert.True(cy.GetComponent<NavMeshAgent>().enabled && cy.GetComponent<NPCFollow>().enabled);
        Assert.False(GameScene.Dialogue(cy).matchVFX.activeSelf);
    }

    [Fact]
    public void QOpensADialogueOnlyInRangeAndWithNoOtherOpenAndWalkingAwayClosesIt()
    {
        Talking talking = player.GetComponent<Talking>();
        // Far from everyone, Q opens nothing.
        GameScene.Play("q");
        Assert.All(GameScene.characters, c => Assert.False(GameScene.Dialogue(c).gameObject.activeSelf));
        Near(player, ada, 2);
        GameScene.Play("q");
        Assert.True(GameScene.Dialogue(ada).gameObject.activeSelf && talking.talking);
        AudioSource laughter = ada.GetComponent<AudioSource>();
        // Opening starts the character's own laughter clip on its AudioSource.
        Assert.Equal(("Ada's laughter", true), (laughter.clip.name, laughter.isPlaying));
        // Bo stands 1 from the player, within range, yet Q must not open a second dialogue.
        Near(bo, player, 1);
        GameScene.Play("q");
        Assert.False(GameScene.Dialogue(bo).gameObject.activeSelf);
        // At 4 the player is out of range, and the open dialogue closes.
        Near(player, ada, 4);
        GameScene.Play("");
        Assert.False(GameScene.Dialogue(ada).gameObject.activeSelf || talking.talking);
    }

    [Fact]
    public void TheRightChoiceAdvancesTheLinesAndAWrongOneEndsTheDialogue()
    {
        DialogueManager dialogue = GameScene.Dialogue(ada);
        DialogueData data = dialogue.dialogueData;
        Near(player, ada, 2);
        GameScene.Play("q");
        // Lines alternate between the player, shown as me, and Ada, starting with the player.
        Shows(dialogue, "me", data.dialogueLines[0], "[continue]");
        GameScene.Play("continue");
        Shows(dialogue, "Ada", data.dialogueLines[1], "[laugh] [nothing]");
        GameScene.Play("laugh");
        Shows(dialogue, "me", data.dialogueLines[2], "[continue]");
        Assert.True(dialogue.laughterSource.isPlaying);
        Assert.Contains(dialogue.laughterSource.clip, dialogue.laughterClips);
        GameScene.Play("continue");
        GameScene.Play("laugh");
        Shows(dialogue, "Ada", data.didLaugh, "[finish]");
        GameScene.Play("continue");
        Assert.False(dialogue.gameObject.activeSelf || player.GetComponent<Talking>().talking);

        // Q reopens at the first line, so a finished dialogue starts over.
        GameScene.Play("q");
        Shows(dialogue, "me", data.dialogueLines[0], "[continue]");
        GameScene.Play("continue");
        GameScene.Play("nothing");
        Shows(dialogue, "Ada", data.didntLaugh, "[finish]");
    }

    [Fact]
    public void WithNoLinesTheFallbackEndsTheDialogueOnAnyChoice()
    {
        // Cy has no lines, so after continue either choice leaves only finish; the closing
        // continue lets the next loop's Q open the dialogue again.
        DialogueManager dialogue = GameScene.Dialogue(cy);
        Near(player, cy, 2);
        foreach (string choice in new[] { "laugh", "nothing" })
        {
            GameScene.Play("q");
            GameScene.Play("continue");
            GameScene.Play(choice);
            Assert.Equal("[finish]", GameScene.Buttons(dialogue));
            GameScene.Play("continue");
        }
    }

    [Fact]
    public void TheNameLabelShowsTheDataName()
    {
        // The label is already filled from the DialogueData name after the constructor's one
        // frame.
        Assert.Equal("Ada", GameScene.Label(ada).text);
    }
}
