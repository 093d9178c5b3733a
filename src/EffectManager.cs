using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public Color _color;

    /// <summary>
    /// CubeExplode sets _color before it activates the effect, so every enable tints the particles anew.
    /// </summary>
    void OnEnable()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].startColor = _color;
        }
    }
}
