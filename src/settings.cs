/*
 * Starting values MainController copies at Start and on every Retry.
 */
using UnityEngine;

public class settings : MonoBehaviour {
    public int score;
    public int lives = 5;
    public float spawnTime = 1.0f;
    public float speedIncrementByDeath;
    public float speedIncrement = 0.5f;
}
