/*
 * Button handlers for the title screen. Play loads scene 1, Quit exits, and Help and BackToTitle
 * swap which of Canvas children 1 and 2 is active. Escape calls BackToTitle only while child 1 is
 * hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    private GameObject canvas;
    private void Start()
    {
        // GameObject.Find returns only an active object with this exact name, so the lookup
        // depends on the name and on the Canvas child order.
        canvas = GameObject.Find("Canvas");
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !canvas.transform.GetChild(1).gameObject.activeSelf) BackToTitle();
    }
    public void Play() { SceneManager.LoadScene(1); }
    public void Help()
    {
        canvas.transform.GetChild(1).gameObject.SetActive(false);
        canvas.transform.GetChild(2).gameObject.SetActive(true);
    }
    public void Quit() { Application.Quit(); }
    public void BackToTitle()
    {
        canvas.transform.GetChild(1).gameObject.SetActive(true);
        canvas.transform.GetChild(2).gameObject.SetActive(false);
    }
}
