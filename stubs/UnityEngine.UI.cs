// Stand-in for Unity's Text and SceneManager; the host's build makes scene i.
namespace UnityEngine.UI { public class Text : Component { public string text; } }

namespace UnityEngine.SceneManagement { public static class SceneManager { public static System.Action<int> build; public static void LoadScene(int index) { GameObject.scene.Clear(); build(index); } } }
