// Stand-in for Unity's UI Text and Image, written from the scripts' calls.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in for Unity's SceneManager: the scene is built at the end of the frame
    public static class SceneManager
    {
        public static void LoadScene(string nome) { Motor.PedirEscea(nome); }
    }
}

namespace Cinemachine
{
    // Stand-in for Cinemachine: cameras keep their priority; nothing is rendered
    public class CinemachineVirtualCamera : UnityEngine.Behaviour
    {
        public int Priority;
    }

    public class CinemachineImpulseSource : UnityEngine.Behaviour
    {
        public void GenerateImpulse(float forza) { }
    }
}
