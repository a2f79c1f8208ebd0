using UnityEngine;

public class LightingSettings : MonoBehaviour
{
    public Color SkyColor; //variable to store the colour we want to change to
    public Color EquatorColor;
    public Color GroundColor;

    [Header("Fog")]
    public Color FogColor; //variable to store the colour we want to change to
    public float FogStart;
    public float FogEnd;

    /// <summary>
    /// All values are rewritten every frame, so changing or animating these fields drives ambient
    /// light and fog live.
    /// </summary>
    void Update()
    {
        RenderSettings.ambientSkyColor = this.SkyColor;
        RenderSettings.ambientEquatorColor = this.EquatorColor;
        RenderSettings.ambientGroundColor = this.GroundColor;

        RenderSettings.fogColor = this.FogColor;
        RenderSettings.fogStartDistance = this.FogStart;
        RenderSettings.fogEndDistance = this.FogEnd;
    }
}
