/*
 * Moves a hostile left faster than the ground, by runSpeed plus its own flySpeed, and destroys it
 * past x = -13.
 */
using UnityEngine;

public class HostileMovement : MonoBehaviour
{
    public float[] pivotPosition;
    [SerializeField] private float flySpeed;
    public bool spawnerTrigger;
    private void FixedUpdate()
    {
        if (GameRun.running) transform.position = new Vector3(transform.position.x - (GameRun.runSpeed + flySpeed) * Time.fixedDeltaTime, transform.position.y, 0);
    }
    private void Update()
    {
        // Only a flagged hostile requests the next spawn, once, at x < -12, just before its own
        // removal.
        if (spawnerTrigger && transform.position.x < -12)
        {
            HostileSpawner.RollSpawn();
            spawnerTrigger = false;
        }
        if (transform.position.x < -13) Destroy(gameObject);
    }
}
