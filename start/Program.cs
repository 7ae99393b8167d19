using System;

/// <summary>
/// The host's part: loads the game's scene, then turns typed commands into taps and frames.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene scene = new GameScene();
        Console.WriteLine(GameScene.Help);
        Console.WriteLine(scene.Describe());
        string line;
        while ((line = Console.ReadLine()) != null && scene.Execute(line))
        {
        }
    }
}
