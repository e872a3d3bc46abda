// Stand-in of the scene-loader asset package: hands the scene on to the engine, with no loading screen.
using UnityEngine;

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level) => Application.LoadLevel(level);
}
