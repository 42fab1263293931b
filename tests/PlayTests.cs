using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Start;

public class PlayTests
{
    [Fact]
    public void EachPlayerStartsOnItsColourWithItsKeysAndThreeObjectivesAndTheCameraFramesTheBoard()
    {
        Game();
        KeyCode[][] keys = { new[] { KeyCode.Z, KeyCode.Q, KeyCode.D, KeyCode.S, KeyCode.E }, new[] { KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.RightShift } };
        foreach (PlayerManager player in All<PlayerManager>())
        {
            Assert.Equal("Wall " + player.id, TileAt(player.transform.position.x, player.transform.position.y).tag);
            Assert.Equal(keys[player.id - 1], new[] { player.up, player.left, player.right, player.down, player.build_wall });
            var objectives = All<Objective>().Where(o => o.idPlayer == player.id - 1);
            Assert.Equal(new[] { 1, 2, 3 }, objectives.Select(o => o.type).OrderBy(t => t));
            Assert.All(objectives, o => Assert.Equal("Wall " + player.id, TileAt(o.transform.position.x, o.transform.position.y).tag));
        }
        Assert.Equal(2, All<PlayerManager>().Count());
        Assert.Equal(12, Find<Camera>().orthographicSize);
    }

    [Fact]
    public void HeldKeysMoveAndTurnAPlayerOverItsOwnColourButNotIntoTheOtherOrTheBorder()
    {
        Game();
        MazeManager maze = Find<MazeManager>();
        PlayerManager player = Player(1);

        Vector3 open = Cell((i, j) => j < 18 && maze.Maze[i, j + 1] == 0);
        player.transform.position = open;
        Run("hold Z 1");
        Assert.Equal(open.y + 50 / 60f, player.transform.position.y, 3);
        Assert.True(player.transform.GetChild(0).GetComponent<Light>().enabled && !player.transform.GetChild(1).GetComponent<Light>().enabled);
        Assert.Equal(50, player.GetComponent<Animator>().floats["speed"]);

        foreach (Vector3 walled in new[] { Cell((i, j) => j < 18 && maze.Maze[i, j + 1] == 1), Cell((i, j) => j == 18) })
        {
            player.transform.position = walled;
            Run("hold Z 1");
            Assert.Equal(walled, player.transform.position);
        }

        Run("hold Z,D 1");
        Vector3 facing = player.transform.rotation * new Vector3(0, 1, 0);
        Assert.Equal(Mathf.Sqrt(0.5f), facing.x, 3);
        Assert.Equal(Mathf.Sqrt(0.5f), facing.y, 3);
    }

    [Fact]
    public void TheWallKeyTurnsTheFacedWallIntoTheOwnColourOncePerCooldown()
    {
        Game();
        PlayerManager player = Player(1);
        TextMeshProUGUI cooldown = Find<Game>().cd1;
        Vector3 facingWall = Cell((i, j) => j < 18 && TileAt(i, j + 1).tag == "Wall 2");

        player.transform.position = facingWall;
        Run("hold E 1");
        Assert.Equal("Wall 1", TileAt(facingWall.x, facingWall.y + 1).tag);
        Assert.Equal("9", cooldown.text);

        Vector3 next = Cell((i, j) => j < 18 && TileAt(i, j + 1).tag == "Wall 2");
        player.transform.position = next;
        Run("hold E 1");
        Assert.Equal("Wall 2", TileAt(next.x, next.y + 1).tag);

        Run("wait 600");
        Assert.Equal("Wall break available", cooldown.text);
        Vector3 underBorder = Cell((i, j) => j == 18);
        player.transform.position = underBorder;
        Run("hold E 1");
        Assert.Equal("Border(Clone)", TileAt(underBorder.x, 19).name);
    }

    [Fact]
    public void WalkingOntoOwnObjectivesScoresAppliesTheirEffectsAndTheThirdWins()
    {
        Game();
        PlayerManager player = Player(1);
        Game game = Find<Game>();
        GameManager manager = Find<GameManager>();
        AudioSource pickUp = Find<MusicClass>().GetComponents<AudioSource>()[2];

        Objective theirs = All<Objective>().First(o => o.idPlayer == 1);
        player.transform.position = theirs.transform.position;
        Run("wait 1");
        Assert.True(theirs != null);
        Assert.Equal(0, manager.scores[0]);

        Objective[] mine = All<Objective>().Where(o => o.idPlayer == 0).OrderBy(o => o.type).ToArray();
        player.transform.position = mine[0].transform.position;
        Run("wait 1");
        Assert.True(mine[0] == null && pickUp.isPlaying);
        Assert.Equal(new[] { 1, 0 }, manager.scores);
        Assert.Equal(75, player.speed);
        Assert.Equal("Item 1 1/1", game.p1Item1.text);

        player.transform.position = mine[1].transform.position;
        Run("wait 1");
        Assert.Equal(70, player.transform.GetChild(0).GetComponent<Light>().spotAngle);
        Assert.Equal("Item 2 1/1", game.p1Item3.text);

        player.transform.position = mine[2].transform.position;
        Run("wait 1");
        Assert.Equal(8, player.build_cd);
        Assert.Equal("Item 3 1/1", game.p1Item2.text);
        Assert.Equal("Player 1 won the game", Find<EndMenu>().winText.text);
    }

    [Fact]
    public void TheEnemyChasesPlayer1ThenTheLeaderOrTheNearestAndItsTouchKills()
    {
        Game();
        Transform enemy = Find<Enemy>().transform;
        PlayerManager one = Player(1), two = Player(2);
        GameManager manager = Find<GameManager>();

        enemy.position = one.transform.position + new Vector3(3, 4, 0);
        Run("wait 10");
        Assert.Equal(4.5f, Vector3.Distance(enemy.position, one.transform.position), 3);

        manager.scores[1] = 2;
        enemy.position = two.transform.position + new Vector3(3, 4, 0);
        Run("wait 10");
        Assert.Equal(4.5f, Vector3.Distance(enemy.position, two.transform.position), 3);

        // The leader, though player 1 is nearer; a tie, the nearest player.
        manager.scores[0] = 2;
        manager.scores[1] = 3;
        two.transform.position = one.transform.position + new Vector3(4, 0, 0);
        enemy.position = one.transform.position + new Vector3(1, 0, 0);
        Run("wait 10");
        Assert.Equal(2.5f, Vector3.Distance(enemy.position, two.transform.position), 3);
        manager.scores[1] = 2;
        enemy.position = one.transform.position + new Vector3(3, 0, 0);
        Run("wait 10");
        Assert.Equal(0.5f, Vector3.Distance(enemy.position, two.transform.position), 3);

        manager.scores[0] = 0;
        manager.scores[1] = 2;
        two.isAlive = true;
        enemy.position = two.transform.position + new Vector3(2, 0, 0);
        Run("wait 30");
        Assert.False(two.isAlive);
    }
}
