/*
 * One level's settings; Scenes fills ten of these into LevelManager.Levels.
 */
using UnityEngine;

[System.Serializable]
public class Level_Data
{
    public GameObject LevelObject;
    public Transform SpawnPoint;
    public bool isTimeBased;
    public int Objective;
    public float LevelTime;
    public string Instruction;
}
