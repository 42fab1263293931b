/*
 * Sets up a match. It reads the mode from PlayerPrefs, configures and builds the maze, spawns each
 * player prefab at a random free position with its key bindings, then asks ItemsManager to place
 * objectives. During play it breaks walls for PlayerManager and tallies scores, and it loads
 * EndMenu when a player reaches maxScore. Other scripts reach it through the lazily cached
 * Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    static GameManager _instance;

    public int nb_objective_items;
    public MazeManager mazeManager;
    public List<GameObject> players;
    public int maxScore = 3;
    public float hitDistance;
    public List<List<Vector3>> freePositionsForObjectivesOrPlayers;
    public List<int> scores;
    public int mode;

    // Start is called before the first frame update
    void Start()
    {
        freePositionsForObjectivesOrPlayers = new List<List<Vector3>>();
        // Each player adds two empty position lists and a zero score; player i later spawns from
        // list i.
        for (int i = 0; i < players.Count; i++)
        {
            freePositionsForObjectivesOrPlayers.Add(new List<Vector3>());
            freePositionsForObjectivesOrPlayers.Add(new List<Vector3>());
            scores.Add(0);
        }

        mode = PlayerPrefs.GetInt("mode");
     
        // Mode 0 sets a 20 by 20 grid and mode 1 sets only size to 10; any other value leaves the
        // maze settings untouched.
        if(mode == 0)
        {
           mazeManager.mode = 0;
           mazeManager.height = 20;
           mazeManager.width = 20;
        }
        if (mode == 1)
        {
            mazeManager.mode = 1;
            mazeManager.size = 10;
        }
        
        mazeManager.initialize();
        mazeManager.placeTiles();
        
        for (int i = 0; i < players.Count; i++)
        {
            // List i must be non-empty here, because Random.Range(0, 0) returns 0 and indexing an
            // empty list throws. The clone replaces the prefab in players, so later code works
            // with the live objects.
            GameObject player = Instantiate(players[i], freePositionsForObjectivesOrPlayers[i][UnityEngine.Random.Range(0, freePositionsForObjectivesOrPlayers[i].Count)], Quaternion.identity);
            players[i] = player;
            Debug.Log(player.transform.rotation);
            PlayerManager playerManager = player.GetComponent<PlayerManager>();
            playerManager.gameManagerObject = gameObject;
            // Each player owns five consecutive keys in the order up, left, right, down,
            // build_wall; player index 1 reads Command5 to Command9, matching StartMenu's layout.
            int cmdoffset = i * 5;
            playerManager.up = (KeyCode)PlayerPrefs.GetInt("Command" + cmdoffset);
            playerManager.left = (KeyCode)PlayerPrefs.GetInt("Command" + (cmdoffset + 1));
            playerManager.right = (KeyCode)PlayerPrefs.GetInt("Command" + (cmdoffset + 2));
            playerManager.down = (KeyCode)PlayerPrefs.GetInt("Command" + (cmdoffset + 3));
            playerManager.build_wall = (KeyCode)PlayerPrefs.GetInt("Command" + (cmdoffset + 4));
        }

        ItemsManager.Instance.SpawnObjectives();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }


    public bool isWhite(Vector3 pos)
    {
        return false;
    }
    public void RemoveWall(Vector3 origin, Vector3 direction, int playerId)
    {
        RaycastHit2D hit;

        // The mask drops layers 0 to 8 and layer playerId + 8, so the ray for player 2 hits layer
        // 9 and every layer above 10.
        int mask = ~(1 << 0 | 1 << 1 | 1 << 2 | 1 << 3 | 1 << 4 | 1 << 5 | 1 << 6 | 1 << 7 | 1 << 8 | 1 << (playerId + 8));

        hit = Physics2D.Raycast(origin, direction, hitDistance, mask);

        if (hit.collider != null)
        {
          Vector3 wallPosition= hit.collider.gameObject.transform.position;
            // The hit object is swapped for the prefab at index playerId - 1 of the current mode's
            // list, at the same position.
            Destroy(hit.collider.gameObject);
            if (mazeManager.mode == 0)
            {
             Instantiate(mazeManager.casetestsRect[playerId-1], wallPosition, Quaternion.identity);
            }
            if (mazeManager.mode == 1)
            {
                Instantiate(mazeManager.casetestsHexa[playerId-1], wallPosition, Quaternion.identity);
            }
        }
    }
    public void Goal(int id,int score)
    {
        // id is 1-based, while scores and the stored Winner are 0-based; EndMenu adds 1 back.
        scores[id-1] += score;
        Debug.Log(maxScore);
        if(scores[id-1] >= maxScore)
        {
            PlayerPrefs.SetInt("Winner", id-1);
            SceneManager.LoadScene("EndMenu");
        }
    }
}
