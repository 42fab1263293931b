/*
 * Shows who won and lets the player return to scene 0 or quit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMenu : MonoBehaviour
{

    public TextMeshProUGUI winText;

    private void Awake()
    {
        // Winner is stored 0-based by GameManager.Goal, so adding 1 shows a stored 0 as Player 1.
        winText.text = "Player " + (PlayerPrefs.GetInt("Winner")+1) + " won the game";   
    }

    public void MainScreen()
    {
        SceneManager.LoadScene(0);
    }

    public void Exitgame()
    {
        Application.Quit();

    }
}
