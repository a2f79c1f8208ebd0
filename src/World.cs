/// <summary>
/// Uses odd values 1, 3, 5 and 7, so default(World), which is 0, is no member, not even None.
/// </summary>
public enum World {
	None = 1,
    Jungles = 3,
    Grassland = 5,
    BluePlanet = 7
}
