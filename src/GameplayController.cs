/*
 * Runs one play session of a level. It loads the saved profile, applies one-use upgrades, spawns
 * food, starts the obstacle progressions, and then times each meal with a countdown. Child objects
 * report to listenToChildEvent, which sends collisions to game-over handling, meals to the growth
 * and gem logic, and despawn events back down to the children. Each game over first looks for an
 * unused extra life, which respawns the player and restarts the timer. Without one, the run's
 * result goes to the game-over bridge, the profile is saved and the Gameover scene is requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayController : ShellGameObject {
	/// <summary>
	/// Divisor of the meal count: a gem roll happens only on meals that are multiples of this, so
	/// with 5 that is the 5th, 10th, 15th meal.
	/// </summary>
	public int GemSpawnPerFoodCollectedProbabilty = 5;
	/// <summary>
	/// Threshold compared with Random.Range(0, 100), which yields 0 to 99, using &lt;=, so 50
	/// passes 51 of 100 values.
	/// </summary>
	public int GemSpawnProbabilty = 50;
	public ShellPlayer Player;
	public int LevelId;
	public RocketLaunchersController RocketLauncherController;
	public FoodSpawnerController _FoodSpawnerController;
	public RocketObstacleDifficultyProgression RocketProgression;
	public BugDifficultyProgression _BugDifficultyProgression;
	public AnvilDifficultyProgression _AnvilDifficultyProgression;
	public BirdDifficultyProgression _BirdDifficultyProgression;
	public GemSpawnerController _GemSpawnerController;
	public SaveController _SaveController;
	public PowerupPanelController PowerUpPanelUI;
	public GameoverBridge _GameoverBridge;
	public Text FoodCollectedUI;
	public Text HighScoreTextUI;
	public List<Image> TimerUI;
	public Text GemCountUI;
	public Button PauseButton;

	public SoundPlayer CatEatSoundEffect;
	public SoundPlayer EatTimerTimoutEffect;
	public SoundPlayer GemSpawnSoundEffect;

	protected PlayerProfile playerProfile;
	protected bool isGameover;
	protected bool notGetFatActivated;
	protected bool isResistantToPoop;
	/// <summary>
	/// Holds SaveSalt.Salt followed by the decimal count; only SetFoodEatenCount and
	/// GetFoodEatenCount should touch it.
	/// </summary>
	private string foodEatenEncryptedCount;
	private HatItemProfile currentEquippedHat;
	private bool hasEaten;
	public float EatTimeLimit = 15f;
	/// <summary>
	/// Set when the player mounts a rocket; it stops the timer loop and blocks the hungry game over
	/// until an extra life clears it.
	/// </summary>
	protected bool isPlayerAlreadyGameover;

	/// <summary>
	/// Limits the extra life to one use per run, even if the profile holds more.
	/// </summary>
	protected bool isExtraLifeUsed;


	/// <summary>
	/// The profile must be loaded before the upgrades and GameStart read it, and the count must be
	/// set before anything parses it.
	/// </summary>
	protected virtual void Start( ) {
		playerProfile = _SaveController.Load<PlayerProfile>( ProfileType.PlayerProfile );
		playerProfile.UpdateToVersion2( );
		_GameoverBridge.LevelId = LevelId;

		applySingleUseUpgrade( );
		SetFoodEatenCount( 0 );
		GameStart( );
	}
	public void SetFoodEatenCount( int c ) {
		foodEatenEncryptedCount = SaveSalt.Salt + c;
	}
	/// <summary>
	/// Strips the salt prefix and parses the rest. For example, a count of 7 is stored as the salt
	/// plus "7", and the substring gives back "7".
	/// </summary>
	public int GetFoodEatenCount( ) {
		return System.Convert.ToInt32( foodEatenEncryptedCount.Substring( SaveSalt.Salt.Length ) );
	}
	/// <summary>
	/// Only NotGettingFat is consumed here. PoopResistance is flagged and consumed in
	/// poopResistanceLogic when it triggers, and ExtraLife is only displayed until
	/// onGameOverEventLogic spends it.
	/// </summary>
	protected virtual void applySingleUseUpgrade( ) {
		PlayerUpgradeController pc = playerProfile.UpgradeController;

		NotGettingFat notFat = pc.GetSingleUseUpgrade<NotGettingFat>( );
		if ( notFat.GetQuantity( ) > 0 ) {
			notGetFatActivated = true;
			PowerUpPanelUI.ActivatePowerUp( SingleUseUpgradeEnum.DontGetFat, true );
			notFat.SetQuantity( notFat.GetQuantity( ) - 1 );
		}

		PoopResistance pop = pc.GetSingleUseUpgrade<PoopResistance>( );
		if ( pop.GetQuantity( ) > 0 ) {
			isResistantToPoop = true;
			PowerUpPanelUI.ActivatePowerUp( SingleUseUpgradeEnum.PoopResistance, true );
		}
		ExtraLife ex = pc.GetSingleUseUpgrade<ExtraLife>( );
		if ( ex.GetQuantity( ) > 0 ) {
			PowerUpPanelUI.ActivatePowerUp( SingleUseUpgradeEnum.ExtraLife, true );
		}
	}

	protected override void listenToChannelEvent<T>( T evt ) {
		if ( evt is OnSceneLoadedEvent<SceneOnLoadController> ) //this code removes the dulplicated gameobject with this script
			removeDuplicateSingletonsOfType( );
	}

	protected void setHighScoreUI( int score ) {
		HighScoreTextUI.text = score.ToString( );
	}
	/// <summary>
	/// Every matching branch runs, since these are separate ifs. Despawn and death events are sent
	/// back down so registered children such as the difficulty progressions receive them.
	/// </summary>
	protected override void listenToChildEvent<T>( T evt ) {
		if ( evt is OnFoodCollectEvent<Food> )
			StartCoroutine( OnFoodCollectEvent( ( evt as OnFoodCollectEvent<Food> ).Origin ) );

		if ( evt is OnGameOverEvent<GameOverTrigger> )
			OnGameOverEvent( GameOverReason.FallDamage );

		if ( evt is OnGameOverEvent<Anvil> )
			OnGameOverEvent( GameOverReason.Anvil );

		if ( evt is OnPlayerTouchBugEvent<Bug> )
			OnGameOverEvent( GameOverReason.BugDamage );

		if ( evt is OnBugDiedEvent<Bug> )
			sendMessageToChildren<T, EventFilter>( evt );

		if ( evt is OnAnvilDespawnEvent<Anvil> )
			sendMessageToChildren<T, EventFilter>( evt );

		if ( evt is OnBirdDespawnEvent<Bird> )
			sendMessageToChildren<T, EventFilter>( evt );

		if ( evt is OnPlayerTouchPoopEvent<BirdPoop> ) {
			OnBirdPoopStep( );
		}
		if ( evt is OnPlayerMountRocketEvent<Rocket> )
			OnPlayerMountRocketEvent( );

		if ( evt is OnGameOverEvent<Rocket> )
			OnGameOverEvent( GameOverReason.Projectile );

		if ( evt is OnFoodFellEvent<Food> )
			OnGameOverEvent( GameOverReason.FoodFell );

		if ( evt is OnGemCollectedEvent<Gem> )
			OnGemCollectedEvent( evt as OnGemCollectedEvent<Gem> );
	}
	protected void OnGemCollectedEvent( OnGemCollectedEvent<Gem> evt ) {
		playerProfile.SetGemCount( playerProfile.GetGemCount( ) + 1 );
		SetGemUICount( playerProfile.GetGemCount( ) );
		CatEatSoundEffect.Play( true );
	}
	/// <summary>
	/// Counts as already game over so the eat timer cannot end the run while the rocket carries the
	/// player.
	/// </summary>
	protected void OnPlayerMountRocketEvent( ) {
		isPlayerAlreadyGameover = true;
		Player.PermantentlyDisablePlayer( );
		PauseButton.gameObject.SetActive( false );
	}
	protected void OnBirdPoopStep() {
		
		if ( !isResistantToPoop ) {
			OnGameOverEvent( GameOverReason.SteppedOnPoop );
		} else {
			StartCoroutine( poopResistanceLogic() );
		}
	}
	/// <summary>
	/// Freezes controls for 1.5 seconds, then spends one PoopResistance and removes the protection,
	/// so a second poop step ends the run.
	/// </summary>
	protected IEnumerator poopResistanceLogic() {
		ShellCharacterController sp = Player.GetComponent<ShellCharacterController>();

		sp.blockControlsFlag = true;
		yield return new WaitForSeconds( 1.5f );
		sp.blockControlsFlag = false;

		PoopResistance poopRes = playerProfile.UpgradeController.GetSingleUseUpgrade<PoopResistance>();
		poopRes.SetQuantity( poopRes.GetQuantity() - 1 );
		PowerUpPanelUI.ActivatePowerUp( SingleUseUpgradeEnum.PoopResistance, false );
		isResistantToPoop = false;
	}

	public void OnGameplayOverEvent( ) {
		Player.PlaceToSpawnPoint( true );
	}
	public void SetGemUICount( int c ) {
		GemCountUI.text = c.ToString( );
	}
	public virtual void GameStart( ) {
		_FoodSpawnerController.SpawnRandomlyFood( );
		setHighScoreUI( playerProfile.LevelProfileController.GetLevelProfile( LevelId ).GetHighScore( ) );
		SetGemUICount( playerProfile.GetGemCount( ) );
		currentEquippedHat = playerProfile.HatsProfile.GetEquippedHat( );

		if ( currentEquippedHat != null ) {
			Player._HatController.ActivateHat( currentEquippedHat.HatId, true );
		}

		SetFoodCollectedText( 0 );
		RocketProgression.StartBehaviour( );
		if ( _BugDifficultyProgression != null ) {
			_BugDifficultyProgression.StartBehaviour( );
		}
		_AnvilDifficultyProgression.StartBehaviour( );
		_BirdDifficultyProgression.StartBehaviour( );

		StartCoroutine( timerLogic( ) );
	}

	/// <summary>
	/// Negative remaining time is clamped to 0. For example, 7.5 of 15 seconds gives a fill of 0.5
	/// and a colour halfway between red and green.
	/// </summary>
	private void SetTimerText( float t, float maxTime ) {
		t = Mathf.Clamp( t , 0f, float.PositiveInfinity );
		float fillPercent = t / maxTime;
		for ( int i = 0; i < TimerUI.Count; i++ ) {

			TimerUI[i].fillAmount = fillPercent;
			TimerUI[i].color = Color.Lerp( Color.red, Color.green, fillPercent );

		}
	}

	/// <summary>
	/// The loop ends on a meal, timeout, destruction or rocket mount. The hungry game over fires
	/// only when time ran out and none of the others happened. With a limit of 15, the warning
	/// sound plays once, after 11 seconds.
	/// </summary>
	private IEnumerator timerLogic( ) {

		float timer = 0f;
		SetTimerText( EatTimeLimit, EatTimeLimit );
		hasEaten = false;
		bool hasWarnUser = false;
		do {
			timer += Time.deltaTime;

			SetTimerText( EatTimeLimit - timer, EatTimeLimit );
			yield return null;

			if ( ( EatTimeLimit - timer ) <= 4f && !hasWarnUser ) {
				hasWarnUser = true;
				EatTimerTimoutEffect.Play( false );
			}
		} while ( !hasEaten && timer <= EatTimeLimit && !objectHasBeenDestroyed && !isPlayerAlreadyGameover );

		if ( !hasEaten && timer >= EatTimeLimit && !objectHasBeenDestroyed && !isPlayerAlreadyGameover ) {
			OnGameOverEvent( GameOverReason.Hungry );
		}
	}

	public void SetFoodCollectedText( int n ) {
		FoodCollectedUI.text = n.ToString( );
	}

	/// <summary>
	/// hasEaten is the flag timerLogic's loop condition and hungry check read.
	/// </summary>
	protected virtual IEnumerator OnFoodCollectEvent( Food food ) {
		CatEatSoundEffect.Play( true );
		SetFoodEatenCount( GetFoodEatenCount( ) + 1 );
		SetFoodCollectedText( GetFoodEatenCount( ) );
		hasEaten = true;
		StopCoroutine( timerLogic( ) );

		// The limit only shrinks during a run: 8 seconds from the 25th meal and 6 from the 50th.
		if ( GetFoodEatenCount( ) >= 50 ) {
			EatTimeLimit = 6f;
		} else if ( GetFoodEatenCount( ) >= 25 ) {
			EatTimeLimit = 8f;
		}

		// Each meal cuts speed by 0.4% within 0.5 to 10 and grows scale by 1%. For example, speed
		// 5 becomes 4.98, and an x scale of 1 becomes 1.01 on all three axes.
		if ( !notGetFatActivated ) {
			ShellCharacterController csp = Player.GetComponent<ShellCharacterController>( );
			csp.Speed = csp.Speed - ( csp.Speed * 0.004f );
			csp.Speed = Mathf.Clamp( csp.Speed, 0.5f, 10f );
			Vector3 currentScale = csp.transform.localScale;
			float x = currentScale.x + ( currentScale.x * 0.01f );
			csp.transform.localScale = new Vector3( x, x, x );
		}
		if (GetFoodEatenCount() % GemSpawnPerFoodCollectedProbabilty == 0) {
			if (Random.Range(0, 100) <= GemSpawnProbabilty) {
				_GemSpawnerController.SpawnRandomlyGem( );
				GemSpawnSoundEffect.Play( false );
			}
		}

		// The new timer and the next food are started only after the end of the frame.
		yield return new WaitForEndOfFrame( );

		StartCoroutine( timerLogic( ) );
		_FoodSpawnerController.SpawnRandomlyFood( );

		yield return null;

	}
	public void OnGameOverEvent( GameOverReason reason ) {
		StartCoroutine( onGameOverEventLogic( reason ) );
	}
	/// <summary>
	/// Hats are worn down only by anvil, fall and projectile deaths. At zero quantity the hat is
	/// hidden and unequipped. Gems are cleared in both branches.
	/// </summary>
	public virtual IEnumerator onGameOverEventLogic( GameOverReason reason ) {
		PlayerUpgradeController pc = playerProfile.UpgradeController;
		//deduct hats
		if ( currentEquippedHat != null ) {
			if ( reason == GameOverReason.Anvil || reason == GameOverReason.FallDamage || reason == GameOverReason.Projectile ) {
				currentEquippedHat.SetQuantity( currentEquippedHat.GetQuantity( ) - 1 );
				if ( currentEquippedHat.GetQuantity( ) <= 0 ) {
					Player._HatController.ActivateHat( currentEquippedHat.HatId, false );
					currentEquippedHat.IsEquipped = false;
				}
			}
		}
		sendMessageToChildren<OnGemClearAllEvent<GameplayController>, EventFilter>( new OnGemClearAllEvent<GameplayController>(this));

		// The extra-life branch respawns the player, replaces all food, and restarts the timer
		// with 2.5 seconds of invulnerability.
		if ( pc.GetSingleUseUpgrade<ExtraLife>( ).GetQuantity( ) > 0 && !isExtraLifeUsed ) {
			ExtraLife ex = pc.GetSingleUseUpgrade<ExtraLife>( );
			Player.PlaceToSpawnPoint( true );
			isExtraLifeUsed = true;
			ex.SetQuantity( ex.GetQuantity( ) - 1 );
			PowerUpPanelUI.ActivatePowerUp( SingleUseUpgradeEnum.ExtraLife, false );

			sendMessageToChildren<OnFoodClearAllEvent<GameplayController>, EventFilter>( new OnFoodClearAllEvent<GameplayController>(this));
			_FoodSpawnerController.SpawnRandomlyFood( );
			isPlayerAlreadyGameover = false;
			hasEaten = true;
			StopCoroutine( timerLogic( ) );
			yield return new WaitForEndOfFrame( );

			// Only a projectile death re-enables the player and pause button, since mounting a
			// rocket disabled them.
			if ( reason == GameOverReason.Projectile ) {
				Player.EnablePlayer( );
				PauseButton.gameObject.SetActive( true );
			}

			StartCoroutine( timerLogic( ) );
			Player.TriggerInvulnerable( 2.5f );
		} else {
			// The bridge carries the reason, the meal count and the high-score flag into the
			// Gameover scene.
			_GameoverBridge._GameOverReason = reason;
			_GameoverBridge.FoodCollected = GetFoodEatenCount( );

			isGameover = false;

			int highScore = playerProfile.LevelProfileController.GetLevelProfile( LevelId ).GetHighScore( );
			if ( highScore < GetFoodEatenCount( ) ) {
				playerProfile.LevelProfileController.GetLevelProfile( LevelId ).SetHighScore( GetFoodEatenCount( ) );
				_GameoverBridge.NewHighScore = true;
				playerProfile.SaveProfile( _SaveController );
			}
			Player.transform.SetParent( null );
			playerProfile.SaveProfile( _SaveController );
			// The scene change is requested one frame after saving.
			yield return null;
			broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>( new OnChangeSceneRequest<ShellGameObject>(this, "Gameover") );
		}

	}
}
