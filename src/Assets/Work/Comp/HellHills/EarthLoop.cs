/*
 * Scrolls this object left by speedMultiplier times GameRun.runSpeed each physics step while
 * running, wrapping x back toward zero with % 24.
 */
using UnityEngine;

public class EarthLoop : MonoBehaviour
{
    [SerializeField] private float speedMultiplier;
    private void FixedUpdate()
    {
        if (GameRun.running) transform.position = new Vector3((transform.position.x - speedMultiplier * GameRun.runSpeed * Time.fixedDeltaTime) % 24, transform.position.y, 0);
    }
}
