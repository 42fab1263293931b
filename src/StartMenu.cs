/*
 * Runs the main menu. Each time it loads, it resets PlayerPrefs to default key bindings and mode
 * 0. It shows the bound keys, lets the player rebind any of the ten commands, sets master volume,
 * and starts scene 1 with the mode picked on the scrollbar. GameManager later reads the same
 * "Command" and "mode" keys.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public GameObject panelSettings, panelHowToPlay, panelBlackout, panelMenu;
    public int mode;
    public AudioMixer audioMixer;
    public Scrollbar scrollbar;
    public List<TextMeshProUGUI> commands;

    void Awake()
    {
        // Deleting all keys also drops earlier rebindings and the stored Winner.
        PlayerPrefs.DeleteAll();
        // Commands 0–4 are player 1's up, left, right, down and wall break, and 5–9 are player
        // 2's. An enum's GetHashCode gives its underlying int, which GameManager casts back to
        // KeyCode.
        PlayerPrefs.SetInt("Command" + 0, KeyCode.Z.GetHashCode());
        PlayerPrefs.SetInt("Command" + 1, KeyCode.Q.GetHashCode());
        PlayerPrefs.SetInt("Command" + 2, KeyCode.D.GetHashCode());
        PlayerPrefs.SetInt("Command" + 3, KeyCode.S.GetHashCode());
        PlayerPrefs.SetInt("Command" + 4, KeyCode.E.GetHashCode());
        PlayerPrefs.SetInt("Command" + 5, KeyCode.UpArrow.GetHashCode());
        PlayerPrefs.SetInt("Command" + 6, KeyCode.LeftArrow.GetHashCode());
        PlayerPrefs.SetInt("Command" + 7, KeyCode.RightArrow.GetHashCode());
        PlayerPrefs.SetInt("Command" + 8, KeyCode.DownArrow.GetHashCode());
        PlayerPrefs.SetInt("Command" + 9, KeyCode.RightShift.GetHashCode());
        PlayerPrefs.SetInt("mode", 0);
    }

    // Update is called once per frame
    void Update()
    {
      
        for(int i=0; i< commands.Count; i++)
        {
            if (PlayerPrefs.HasKey("Command" + i))
            {
                // Labels refresh every frame, so a new binding shows as soon as it is saved;
                // commands[i] displays command i.
                commands[i].text = ((KeyCode)PlayerPrefs.GetInt("Command" + i)).ToString();
            }
        }
        
    }
  
    public void Play()
    {
        // Scrollbar values above 0.5 choose mode 1, and all others choose mode 0.
        if(scrollbar.value > 0.5f)
        {
            PlayerPrefs.SetInt("mode", 1);
        }
        else
        {
            PlayerPrefs.SetInt("mode", 0);
        }
        SceneManager.LoadScene(1);
    }

    public void updateMode()
    {
        mode = 1- mode;
    }

    public void Settings()
    {
        panelMenu.SetActive(false);
        panelSettings.SetActive(true);

    }
    public void CloseSettings()
    {
        panelSettings.SetActive(false);
        panelMenu.SetActive(true);
    }
    public void HowToPlay()
    {
        panelMenu.SetActive(false);
        panelHowToPlay.SetActive(true);
    }
    public void CloseHowToPlay()
    {
        panelHowToPlay.SetActive(false);
        panelMenu.SetActive(true);
    }
    public void Volume(float value)
    {
        // Converts the linear slider value to decibels: 1 gives 0 dB, 0.1 gives −20 dB, and 0
        // gives negative infinity.
        audioMixer.SetFloat("MainVolume", Mathf.Log10(value) * 20);
    }

    public void ChangeControls(int command)
    {
        StartCoroutine(Controls(command));
    }

    IEnumerator Controls(int command)
    {
        panelBlackout.SetActive(true);
        KeyCode keyPressed = KeyCode.None;
        while (keyPressed == KeyCode.None)
        {
            if (Input.anyKey)
            {
                // The coroutine checks once per frame until some key registers; if several are
                // held, the last one in KeyCode order is kept.
                foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKey(kcode))
                    {
                        keyPressed = kcode;
                    }
                }
             
            }
            yield return new WaitForEndOfFrame();
        }

        PlayerPrefs.SetInt("Command" + command, keyPressed.GetHashCode());
        panelBlackout.SetActive(false);
    }
}
