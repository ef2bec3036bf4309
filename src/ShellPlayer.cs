/*
 * Player object that is placed at a spawn point on Start, can be made invulnerable for a time, and
 * is enabled or disabled by toggling its CharacterController. Invulnerability swaps the physics
 * layer and the visible avatar for the given seconds, and a new call restarts the timer instead of
 * stacking. IsPlayerDisabled records a permanent disable that only EnablePlayer clears, while
 * SetEnablePlayerControls toggles the controller without touching that flag.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(ShellCharacterController))]
public class ShellPlayer : ShellGameObject
{
    public GameObject SpawnPoint;
    public HatController _HatController;

    private CharacterController characterController;
    private ShellCharacterController shellCharacterController;

    public GameObject NormalPlayerAvatar;
    public GameObject InvulnerablePlayerAvatar;

    private bool IsPlayerDisabled = false;

    private Coroutine invulnerableRoutine;

    void Awake()
    {
        // Set in Awake so the normal avatar shows from the first frame.
        InvulnerablePlayerAvatar.SetActive(false);
        NormalPlayerAvatar.SetActive(true);
    }
    void Start()
    {
        characterController = GetComponent<CharacterController>();
        shellCharacterController = GetComponent<ShellCharacterController>();

        PlaceToSpawnPoint();
    }

    public void PlaceToSpawnPoint(bool allowToFall = true)
    {
        this.transform.position = SpawnPoint.transform.position;
        this.transform.forward = SpawnPoint.transform.forward;

        // With allowToFall false, the controller stays off and the player is not moved by it until
        // something turns it back on.
        characterController.enabled = allowToFall;
    }

    public void TriggerInvulnerable(float sec)
    {
        if (invulnerableRoutine != null)
        {
            // The old timer is dropped. For example, a 3 second call followed 1 second later by a
            // 2 second call ends the effect at 3 seconds in total.
            StopCoroutine(invulnerableRoutine);
        }
        invulnerableRoutine = StartCoroutine(invulnerableLogic(sec));
    }

    private IEnumerator invulnerableLogic(float sec)
    {
        // The object is on layer 15 while the effect lasts and is set to 14 afterwards, whatever
        // layer it had before.
        gameObject.layer = 15;

        InvulnerablePlayerAvatar.SetActive(true);
        NormalPlayerAvatar.SetActive(false);

        yield return new WaitForSeconds(sec);

        gameObject.layer = 14;

        InvulnerablePlayerAvatar.SetActive(false);
        NormalPlayerAvatar.SetActive(true);
    }

    public bool GetIsPlayerDisabled()
    {
        return IsPlayerDisabled;
    }
    public void SetEnablePlayerControls(bool val)
    {
        characterController.enabled = val;
    }

    public void PermantentlyDisablePlayer()
    {
        characterController.enabled = false;
        
        IsPlayerDisabled = true;
    }
    public void EnablePlayer()
    {
        characterController.enabled = true;

        IsPlayerDisabled = false;
        // The object is unparented and activated, so this also works after the player was attached
        // to something or deactivated.
        this.transform.SetParent(null);
        this.gameObject.SetActive(true);
    }
}
