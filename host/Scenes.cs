using UnityEngine;

/// <summary>
/// Registers a builder for each scene name the game asks for; the host and the tests use the same.
/// </summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("Main Menu", MenuScenes.MainMenu);
        Engine.RegisterScene("LevelShop", MenuScenes.LevelShop);
        Engine.RegisterScene("HatShop", MenuScenes.HatShop);
        Engine.RegisterScene("upgrade_shop", MenuScenes.UpgradeShop);
        Engine.RegisterScene("Gameplay", GameplayScenes.Gameplay);
        Engine.RegisterScene("Gameplay 2", GameplayScenes.Gameplay2);
        Engine.RegisterScene("Gameplay Cat Pong", GameplayScenes.CatPong);
        Engine.RegisterScene("Gameover", GameoverScene.Gameover);
    }
}
