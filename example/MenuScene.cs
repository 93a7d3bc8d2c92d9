namespace Example
{
    // Unity's part for the menu scene: its objects, a few seconds of frames, and what it shows.
    public static class MenuScene
    {
        public static void Run()
        {
        }
    }
}
