/// <summary>
/// Names the two shadow-map modes, numbered 0 and 1.
/// </summary>
public enum LightShaftsShadowmapMode
{
	Dynamic = 0,
	Static = 1
}
