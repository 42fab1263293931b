/*
 * Places each player's objectives on free maze positions that are away from all players, and keeps
 * pools of bonus and objective objects. GetBonus reuses a pooled bonus when one exists and
 * otherwise instantiates an inactive one, then sets its type and sprite. ReturnObject deactivates
 * an object and files it by tag. Positions come from GameManager's per-player lists and are
 * sampled until one is far enough from every player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemsManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private List<Transform> players;

    [SerializeField] private float minLabyrinth;
    [SerializeField] private float maxLabyrinth;
    [SerializeField] private float minSpawnDistance;
    [SerializeField] private int maxObjectivesOnMap;

    private Queue<GameObject> bonuses;
    private Queue<GameObject> objectives;

    [SerializeField]
    public List<ListSprite> spritesObjectives;
    [SerializeField]
    public List<ListSprite> spritesBonuses;

    [SerializeField]
    private List<GOArray> prefabsObjectives;
    [SerializeField]
    private List<GOArray> prefabsBonuses;
    [System.Serializable]
    public struct GOArray
    {
        public List<GameObject> gameObjects;
    }

    [System.Serializable]
    public struct ListSprite
    {
        public List<Sprite> sprites;
    }
    private static ItemsManager _instance;
    public static ItemsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsManager>();
            }
            return _instance;
        }
    }


    private void Awake()
    {
        bonuses = new Queue<GameObject>();
        objectives = new Queue<GameObject>();
    }

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < gameManager.players.Count; i++)
        {
            // Copies the transforms of whatever objects GameManager.players holds at the moment
            // this Start runs.
            players.Add(gameManager.players[i].transform);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private GameObject GetBonus(int id)
    {
        // Picks one of five bonus kinds, 0 to 4; the same index selects both the prefab and the
        // sprite.
        int bonusId = UnityEngine.Random.Range(0, 5);

        GameObject gameObject;
        if (bonuses.Count == 0)
        {
            gameObject = Instantiate(prefabsBonuses[id].gameObjects[bonusId]);
            gameObject.SetActive(false);
        }
        else
        {
            // A pooled object keeps the prefab it was created from; only its Bonus.type and its
            // sprite are reset below.
            gameObject = bonuses.Dequeue();
        }

        gameObject.GetComponent<Bonus>().type = bonusId;
        gameObject.GetComponent<SpriteRenderer>().sprite = spritesBonuses[id].sprites[bonusId];
        return gameObject;
    }

    public void SpawnObjectives()
    {
        // for each player
        for(int j = 0;j < spritesObjectives.Count; j++)
        {
            // The count comes from the first player's sprite list minus one. With 4 sprites, each
            // player gets 3 objectives, made from prefabs 0 to 2 of that player's own list.
            for(int i = 0; i < spritesObjectives[0].sprites.Count - 1; i++)
            {
                GameObject gameObject = Instantiate(prefabsObjectives[j].gameObjects[i], GetLocation(j), Quaternion.Euler(0, 0, 180));
                // idPlayer is 0-based; PlayerManager compares idPlayer + 1 with its own id.
                gameObject.GetComponent<Objective>().idPlayer = j;
            }
        }

    }


    public void ReturnObject(GameObject go)
    {
        go.SetActive(false);
        // Objects tagged anything other than Bonus or Objective are deactivated but not pooled.
        switch (go.tag)
        {
            case ("Bonus"):
                bonuses.Enqueue(go);
                break;
            case ("Objective"):
                objectives.Enqueue(go);
                break;
            default:
                break;
        }
    }


    private Vector3 GetLocation(int playerId)
    {
        Vector3 target = new Vector3();
        bool check = false;
        do
        {
            // Keeps redrawing until the position is farther than minSpawnDistance from every
            // player. At least one free position must meet that, or the loop never ends.
            check = false;
            target = gameManager.freePositionsForObjectivesOrPlayers[playerId][UnityEngine.Random.Range(0, gameManager.freePositionsForObjectivesOrPlayers[playerId].Count)];
             for (int i = 0; i < players.Count; i++)
            {
                check |= ( (Vector3.Distance(target, players[i].position) <= minSpawnDistance));
             
            }
        } while (check);
        return target;
    }

}
