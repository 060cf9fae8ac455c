/*
 * Serializable bundle of the colours and materials used to draw one ray colour across lasers,
 * particles, receivers, deintersectors and mirror UI.
 */
using UnityEngine;

[System.Serializable]
public struct RayViewSettings
{
    public RayColor Color;
    public Color32 ParticleColor;
    public Color32 DeintersectorParticleColor;
    public Material DeintersectorMaterial;
    public Material DestroyMaterial;
    public Material FakeMaterial;
    public Material LaserMaterial;
    public Material ParticlesMaterial;
    public Material ReceiverMaterial;
    public Material MirrorUIMaterial;
}
