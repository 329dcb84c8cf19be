/*
 * In Start, registers a click listener on the assigned start button. Pressing the button logs a
 * message and loads the scene at build index levelToLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    public Button startButton;
    public int levelToLoad;



    // Use this for initialization
    void Start()
    {
        startButton.onClick.AddListener(TaskOnClick);
        

    }
    void TaskOnClick()
    {
       Debug.Log("Start button pressed");
        SceneManager.LoadScene(levelToLoad);
    }


}
