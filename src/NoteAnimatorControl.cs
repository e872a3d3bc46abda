/*
 * Acts on one viewer model: it swaps the Animator's controller by index and plays a state by name.
 * It sums vertex and triangle counts over every skinned mesh under the model, inactive ones
 * included. It sets the shader or the colour on every renderer under the model.
 */
using UnityEngine;

// On each model of the viewer.
public class NoteAnimatorControl : MonoBehaviour
{
    // 0 for viewer mode and 1 for interactive mode.
    [SerializeField]
    RuntimeAnimatorController[] controllers;
    [SerializeField]
    Color modelColor = Color.white;

    public void ControllerChange(int idx)
    {
        GetComponent<Animator>().runtimeAnimatorController = controllers[idx];
    }

    public void PlayClip(string stateName)
    {
        GetComponent<Animator>().Play(stateName);
    }

    public string GetMeshData()
    {
        int vertices = 0;
        int triangles = 0;
        foreach (SkinnedMeshRenderer smr in GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            vertices += smr.sharedMesh.vertexCount;
            // The triangles array holds three indexes per triangle, so 6000 indexes count as 2000
            // triangles.
            triangles += smr.sharedMesh.triangles.Length / 3;
        }
        return gameObject.name + "\nVertices : " + vertices + "\nTriangles : " + triangles;
    }

    public void SetShader(string shaderName)
    {
        foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
        {
            // Shader.Find runs once per renderer; each renderer's own material gets the result.
            rend.material.shader = Shader.Find(shaderName);
        }
    }

    // Puts the model's colour back, as the "Disappear" clip fades it out.
    public void SetColor()
    {
        foreach (Renderer rend in GetComponentsInChildren<Renderer>(true))
        {
            rend.material.color = modelColor;
        }
    }
}
