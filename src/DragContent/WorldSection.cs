namespace DragContent
{
    /// <summary>
    /// The three worlds in setting order, as World values (the keys of the world-complete stats).
    /// </summary>
    public static class WorldSection
    {
        public const int WORLD_GREEK_ISLAND = (int)World.BluePlanet;
        public const int WORLD_EXOTIC_ISLAND = (int)World.Jungles;
        public const int WORLD_COSTA_ISLAND = (int)World.Grassland;
    }
}
