/*
 * Builds count anvils from Prefab, pools each one, and hands it the gameplay controller as parent,
 * this pooler and the drop sound, then registers it with that parent.
 */
using UnityEngine;

public class AnvilObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;
    public SoundPlayer AnvilDropSound;

    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var anvil = GameObject.Instantiate(Prefab);
            AddObjectToPool(anvil);

            Anvil anvilController = anvil.GetComponent<Anvil>();

            anvilController.ParentController = _GameplayController;
            anvilController.DropperObjectPooler = this;
            anvilController.DropSFXSoundPlayer = AnvilDropSound;
            anvilController.RegisterAsChildOfParent(anvilController);
        }
    }
}
