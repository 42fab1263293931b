/*
 * Runs the in-game UI. Escape toggles the options panel and lowers or restores the music. setText
 * and setCD, called by PlayerManager, fill each player's item labels and wall-break cooldown
 * labels. Instance is found lazily and cached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


public class Game : MonoBehaviour
{
    private static Game _instance;
    public TextMeshProUGUI p1Item1, p1Item2, p1Item3, p2Item1, p2Item2, p2Item3, cd1, cd2;
    public GameObject optionsPanel;

    public static Game Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene search runs only until a Game is found; after that the cached
                // reference is returned.
                _instance = FindObjectOfType<Game>();
            }
            return _instance;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!optionsPanel.activeSelf)
            {
                Options();
            }
            else
            {
                CloseOptions();
            }
        }
    }
    private void Options()
    {
        // The music object is looked up by the "Music" tag on every call; its volume ramps down to
        // a fifth while the panel is open.
        GameObject.FindGameObjectWithTag("Music").GetComponent<MusicClass>().DiminueVolume();
        optionsPanel.SetActive(true);
    }
    public void CloseOptions()
    {
       GameObject.FindGameObjectWithTag("Music").GetComponent<MusicClass>().RestoreVolume();
        optionsPanel.SetActive(false);
    }
    public void MainScreen()
    {
        // Volume is restored before the menu loads because the music object persists across scene
        // loads and would otherwise stay lowered.
        GameObject.FindGameObjectWithTag("Music").GetComponent<MusicClass>().RestoreVolume();
        SceneManager.LoadScene(0);
    }
    public void Exitgame()
    {
        Application.Quit();

    }

    /// <summary>
    /// Maps an item type and a player id (1 or 2) to one label: type 1 fills the first slot, type 2
    /// the third and type 3 the second. Other combinations change nothing.
    /// </summary>
    public void setText(int type,int id)
    {
        // player 1
        if(type == 1 && id == 1)
        {
            p1Item1.SetText("Item 1 1/1");
            return;
        }
        if(type == 2 && id == 1)
        {
            p1Item3.SetText("Item 2 1/1");
            return;
        }
        if (type == 3 && id == 1)
        {
            p1Item2.SetText("Item 3 1/1");
            return;
        }

        // player 2
        if (type == 1 && id == 2)
        {
            p2Item1.SetText("Item 1 1/1");
            return;
        }
        if (type == 2 && id == 2)
        {
            p2Item3.SetText("Item 2 1/1");
            return;
        }
        if (type == 3 && id == 2)
        {
            p2Item2.SetText("Item 3 1/1");
            return;
        }

    }

    public void setCD(int cd,int id)
    {

        if (id == 1)
        {
            // cd arrives truncated from PlayerManager, so 0 or less shows the wall break as ready.
            if(cd <= 0)
            {
                cd1.SetText("Wall break available");
            }
            else
            {
                cd1.SetText(cd.ToString());
            }
        }
        if (id == 2)
        {
            if (cd <= 0)
            {
                cd2.SetText("Wall break available");
            }
            else
            {
                cd2.SetText(cd.ToString());
            }
        }
    }
}
