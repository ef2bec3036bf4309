/*
 * Runs a catch-the-food round: it tracks eaten food and remaining misses and spawns gems on food
 * milestones. Child events are either turned into game-over handling or passed back down to the
 * children. In the game-over logic, a food miss uses up one allowed miss, an extra life revives
 * the player when one applies, and otherwise the high score is saved and the Gameover scene is
 * requested. The miss count is stored as a string behind SaveSalt.Salt, so SetFoodMissLeft must
 * run, as GameStart does, before GetFoodMissLeft reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatchGameplayController : GameplayController
{
    public int AllowedFoodMiss = 3;
    public Text FoodMissLeftUI;
    public SoundPlayer OnFoodFellSFX;

    /// <summary>
    /// Holds the salt followed by the miss count in decimal; it stays null until first set.
    /// </summary>
    string foodMissLeft;


    #region public methods
    public void SetFoodMissLeft(int l)
    {
        foodMissLeft = SaveSalt.Salt + l;
    }

    public int GetFoodMissLeft()
    {
        // Removes the salt prefix by its length and parses the rest; this throws if the string is
        // null or the rest is not an integer.
        return Convert.ToInt32(foodMissLeft.Substring(SaveSalt.Salt.Length));
    }

    public void SetFoodMissLeftUI(int t, string symbol = "X")
    {
        // Rebuilds the text from empty: t copies of symbol, so t = 3 gives XXX and t <= 0 leaves
        // it blank.
        FoodMissLeftUI.text = string.Empty;

        for(int i = 0; i < t; i++)
        {
            FoodMissLeftUI.text += symbol;
        }
    }
    #endregion

    public override void GameStart()
    {
        // Resets the misses and their UI to the full allowance before bird difficulty starts.
        SetFoodMissLeft( AllowedFoodMiss);
        SetFoodMissLeftUI(AllowedFoodMiss, "X");
        setHighScoreUI(playerProfile.LevelProfileController.GetLevelProfile(this.LevelId).GetHighScore());
        SetGemUICount(playerProfile.GetGemCount());
        SetFoodCollectedText(0);
        _BirdDifficultyProgression.StartBehaviour();
    }

    protected override void listenToChildEvent<T>(T evt)
    {
        // Events are tested in order and only the first matching branch acts.
        if(evt is OnFoodCatchEvent<Food>)
        {
            StartCoroutine(OnFoodCollectEvent((evt as OnFoodCatchEvent<Food>).Origin));
        }

        else if(evt is OnFoodCatchFailedEvent<Food>)
        {
            // Failed catches and fallen food both take the FoodFell path, which may only use up a
            // miss.
            OnGameOverEvent(GameOverReason.FoodFell);
        }

        else if (evt is OnGameOverEvent<GameOverTrigger>)
        {
            OnGameOverEvent(GameOverReason.FallDamage);
        }

        else if (evt is OnGameOverEvent<Anvil>)
        {
            OnGameOverEvent(GameOverReason.Anvil);
        }

        else if(evt is OnPlayerTouchBugEvent<Bug>)
        {
            OnGameOverEvent(GameOverReason.BugDamage);
        }

        else if(evt is OnBugDiedEvent<Bug>)
        {
            // Bug, anvil and bird despawn events are sent back down so that child listeners hear
            // them.
            sendMessageToChildren<T, EventFilter>(evt);
        }

        else if(evt is OnAnvilDespawnEvent<Anvil>)
        {
            sendMessageToChildren<T, EventFilter>(evt);
        }

        else if (evt is OnBirdDespawnEvent<Bird>)
        {
            sendMessageToChildren<T, EventFilter>(evt);
        }

        else if(evt is OnPlayerTouchPoopEvent<BirdPoop>)
        {
            OnBirdPoopStep();
        }

        else if(evt is OnPlayerMountRocketEvent<Rocket>)
        {
            OnPlayerMountRocketEvent();
        }

        else if(evt is OnGameOverEvent<Rocket>)
        {
            OnGameOverEvent(GameOverReason.Projectile);
        }

        else if(evt is OnFoodFellEvent<Food>)
        {
            OnGameOverEvent(GameOverReason.FoodFell);
        }

        else if(evt is OnGemCollectedEvent<Gem>)
        {
            OnGemCollectedEvent(evt as OnGemCollectedEvent<Gem>);
        }
    }   

    protected override IEnumerator OnFoodCollectEvent(Food food)
    {
        SetFoodEatenCount(GetFoodEatenCount() + 1);
        SetFoodCollectedText(GetFoodEatenCount());

        // Gems roll only on every Nth food, N being GemSpawnPerFoodCollectedProbabilty; with N =
        // 5, foods 5, 10 and 15 roll, and the roll passes for GemSpawnProbabilty + 1 of 100
        // values.
        if(GetFoodEatenCount() % GemSpawnPerFoodCollectedProbabilty == 0 && UnityEngine.Random.Range(0, 100) <= GemSpawnProbabilty)
        {
            _GemSpawnerController.SpawnRandomlyGem();
            GemSpawnSoundEffect.Play(false);

        }
        // The work above runs synchronously inside StartCoroutine; this yield only ends the
        // coroutine.
        yield return null;
    }

    #region behaviour overrides
    public override IEnumerator onGameOverEventLogic(GameOverReason reason)
    {
        PlayerUpgradeController pc = playerProfile.UpgradeController;

        if (reason == GameOverReason.FoodFell)
        {
            // A miss takes one from the count, for example 3 becomes 2, and the UI then shows that
            // many X's.
            int x = GetFoodMissLeft();
            x--;

            this.SetFoodMissLeftUI(x, "X");
            SetFoodMissLeft(x);
            OnFoodFellSFX.Play(false);
        }

        // Gems are cleared on every call, including misses that do not end the round.
        this.sendMessageToChildren<OnGemClearAllEvent<GameplayController>, EventFilter>(new OnGemClearAllEvent<GameplayController>(this));

        ExtraLife exLifeData = pc.GetSingleUseUpgrade<ExtraLife>();
        // && binds tighter than ||: a non-miss reason uses a life only if none has been used this
        // round; a miss uses one only once misses are exhausted, and it does not check
        // isExtraLifeUsed.
        if (exLifeData.GetQuantity() > 0 && !isExtraLifeUsed && reason != GameOverReason.FoodFell || 
           (GetFoodMissLeft() <= 0 && exLifeData.GetQuantity() > 0 && reason == GameOverReason.FoodFell))
        {
            ExtraLife ex = pc.GetSingleUseUpgrade<ExtraLife>();
            isExtraLifeUsed = true;
            ex.SetQuantity(ex.GetQuantity() - 1);
            PowerUpPanelUI.ActivatePowerUp(SingleUseUpgradeEnum.ExtraLife, false);

            if(reason == GameOverReason.FoodFell)
            {
                // A life spent on a miss restores two misses, not the full allowance.
                SetFoodMissLeft(2);
                SetFoodMissLeftUI(2, "X");
            }

            // Cleared because the round continues after the revive.
            isPlayerAlreadyGameover = false;

            // Waits for the end of the frame before moving the player back.
            yield return new WaitForEndOfFrame();
            // Only projectile and fall deaths reset the player; other revived reasons leave the
            // player where it is.
            if(reason == GameOverReason.Projectile)
            {
                Player.EnablePlayer();
                PauseButton.gameObject.SetActive(true);
                Player.PlaceToSpawnPoint(true);
            }

            else if(reason == GameOverReason.FallDamage)
            {
                Player.PlaceToSpawnPoint(true);
            }
            
        }
        else
        {
            // Without an extra life to use, a miss ends the game only when no misses remain; every
            // other reason ends it at once.
            if(GetFoodMissLeft() <= 0 || reason != GameOverReason.FoodFell)
            {
                // The reason and the food count are stored on the bridge before the scene change
                // is requested.
                _GameoverBridge._GameOverReason = reason;
                _GameoverBridge.FoodCollected = GetFoodEatenCount();

                isGameover = false;

                int highScore = playerProfile.LevelProfileController.GetLevelProfile(this.LevelId).GetHighScore();

                // Only a strictly higher score replaces the saved one, for example 12 over 10; a
                // tie leaves NewHighScore unset.
                if (highScore < GetFoodEatenCount())
                {
                    playerProfile.LevelProfileController.GetLevelProfile(this.LevelId).SetHighScore(GetFoodEatenCount());
                    _GameoverBridge.NewHighScore = true;
                    playerProfile.SaveProfile(_SaveController);
                }


                // Detaches the player from its parent before the scene change.
                this.Player.transform.SetParent(null);

                playerProfile.SaveProfile(_SaveController);

                yield return null;

                // Sends the Gameover scene request on the SceneController channel.
                this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Gameover"));
            }
        }
    }
    #endregion
}
