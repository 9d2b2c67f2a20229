/*
 * Holds the run's shared static state, which the other scripts read. Start resets it, each physics
 * step adds distance to score and raises runSpeed toward maxSpeed, and GameOver stops play. Static
 * fields keep their values across scene loads, which is why Start resets them. R reloads scene 1
 * and V forces a hostile spawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameRun : MonoBehaviour
{
    public static bool running;
    public static float runSpeed;
    public static float acceleration;
    public static float maxSpeed;
    public static float score;
    [SerializeField] private GameObject gameOverPanel;
    [SerializeField] private GameObject audioManager;
    [SerializeField] private GameObject vole;
    private void Start()
    {
        running = true;
        runSpeed = 8.0f;
        acceleration = 0.05f;
        maxSpeed = 18.0f;
        score = 0.0f;
    }
    private void FixedUpdate()
    {
        score = Mathf.Clamp(score + runSpeed * Time.fixedDeltaTime, 0, 999999);
        Debug.Log(score);
        // Example: starting at 8 and gaining 0.05 per second, runSpeed reaches the 18 cap after
        // 200 seconds.
        runSpeed = Mathf.Clamp(runSpeed + acceleration * Time.fixedDeltaTime, 0, maxSpeed);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R)) SceneManager.LoadScene(1);
        if (Input.GetKeyDown(KeyCode.V)) HostileSpawner.RollSpawn();
    }
    public void GameOver()
    {
        // Zeroing both values also freezes score, because FixedUpdate keeps adding runSpeed times
        // the step.
        runSpeed = 0.0f;
        acceleration = 0.0f;
        vole.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        gameOverPanel.SetActive(true);
        // Indices 0 and 1 follow the order of the AudioSource components on audioManager: the
        // first is switched off and the second on.
        audioManager.GetComponents<AudioSource>()[0].enabled = false;
        audioManager.GetComponents<AudioSource>()[1].enabled = true;
        running = false;
    }
}
