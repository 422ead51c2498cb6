/*
 * A lazily created singleton that holds state shared across scenes: the chosen level, the
 * objective count, the "Loose" status string and the vehicle choice. It is not a MonoBehaviour, so
 * scene loads leave it untouched.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance = null;
    public string GameStatus = null;
    public int SessionStatus = 0;
    public int CurrentLevel = 9;
    public int Objectives;
    public int Vehicle = 0;
    public bool forever = false;
    public bool isButtonPressed = false;

    private GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public void LevelCheck()
    {
        // Needs an active object tagged GameController that carries a LevelManager in the loaded
        // scene.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().OnLevelCheck();
    }
} 
