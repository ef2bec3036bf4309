/*
 * Shows which single-use power-ups are active by tinting their icons. An icon that is on uses
 * ActivatedColor and one that is off uses InActiveColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupPanelController : ShellGameObject
{
    public Image ExtraLifePowerUp;
    public Image DontGetFatPowerUp;
    public Image PoopPowerUp;
    public Color ActivatedColor = Color.white;
    public Color InActiveColor = Color.black;
    // Use this for initialization
    void Start ()
    {
        // Every icon starts in InActiveColor, and later calls with true switch it to
        // ActivatedColor.
        ActivatePowerUp(SingleUseUpgradeEnum.DontGetFat, false);
        ActivatePowerUp(SingleUseUpgradeEnum.ExtraLife, false);
        ActivatePowerUp(SingleUseUpgradeEnum.PoopResistance, false);
    }
	
    public void ActivatePowerUp(SingleUseUpgradeEnum upgradeType, bool val)
    {
        Image img = null;

        // Only these three types have an icon, and the chosen icon is then tinted by val.
        switch(upgradeType)
        {
            case SingleUseUpgradeEnum.DontGetFat:
                {
                    img = DontGetFatPowerUp;
                }
                break;
            case SingleUseUpgradeEnum.ExtraLife:
                {
                    img = ExtraLifePowerUp;
                }
                break;
            case SingleUseUpgradeEnum.PoopResistance:
                {
                    img = PoopPowerUp;
                }
                break;
        }

        img.color = val ? ActivatedColor : InActiveColor;
    }
}
