/*
 * Groups the play scene's dialog panels and its two text fields, so that LevelManager holds them
 * as its one Game_Elements field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Game_Dialogues
{
    public GameObject Timer;
    public GameObject Instruction_Panel;
    public GameObject GameExit;
    public GameObject LevelFailed;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public Text Timer_txt;
    public Text InstructionText;
}
