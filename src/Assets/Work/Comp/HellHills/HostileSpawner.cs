/*
 * Spawns hostiles from a serialized prefab list. Start copies the list into a static field, so the
 * static RollSpawn works without an instance but only after some Start has run. Each roll clones
 * one random prefab at x 12.5 and a random height from its pivotPosition.
 */
using UnityEngine;

public class HostileSpawner : MonoBehaviour
{
    private static GameObject[] hostiles;
    [SerializeField] private GameObject[] hostilePrefabs;
    private void Start()
    {
        hostiles = hostilePrefabs;
        RollSpawn();
    }
    public static void RollSpawn()
    {
        GameObject hostile = Instantiate(hostiles[Random.Range(0, hostiles.Length)]);
        HostileMovement movement = hostile.GetComponent<HostileMovement>();
        hostile.transform.position = new Vector3(12.5f, movement.pivotPosition[Random.Range(0, movement.pivotPosition.Length)], 0);
        movement.spawnerTrigger = true;
    }
}
