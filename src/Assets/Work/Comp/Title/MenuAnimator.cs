/*
 * Rotates the meteor by -1.8 degrees about z each physics step while it is active, and accumulates
 * elapsed physics time.
 */
using UnityEngine;

public class MenuAnimator : MonoBehaviour
{
    private float time;
    [SerializeField] private GameObject meteor;
    private void Start()
    {
        time = 0.0f;
    }
    private void FixedUpdate()
    {
        if (meteor.activeInHierarchy) meteor.transform.Rotate(new Vector3(0, 0, -1.8f));
        time += Time.fixedDeltaTime;
    }
}
