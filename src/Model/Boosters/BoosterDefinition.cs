/*
 * Unity asset holding the designer-set data for one booster: its type, icon, in-level button
 * prefab, display name, level modifier type and activation sound. The fields are serialized so
 * they can be edited in the inspector. They are exposed only through read-only getters, so code
 * using the definition cannot change them at runtime.
 */
namespace Model.Boosters
{
    using UnityEngine;
    public sealed class BoosterDefinition : ScriptableObject
    {
        [SerializeField]
        BoosterType type;
        [SerializeField]
        Sprite icon;
        [SerializeField]
        GameObject inLevelButtonPrefab;
        [SerializeField]
        string boosterName;
        [SerializeField]
        LevelModifierType modifierType;
        [SerializeField]
        global::Sound.SoundDefinition activationUISound;

        public BoosterType Type
        {
            get { return this.type; }
        }

        public Sprite Icon
        {
            get { return this.icon; }
        }

        public GameObject InLevelButtonPrefab
        {
            get { return this.inLevelButtonPrefab; }
        }

        public string BoosterName
        {
            get { return boosterName; }
        }

        public LevelModifierType ModifierType
        {
            get {return modifierType;}
        }
        
        public global::Sound.SoundDefinition ActivationUISound
        {
            get { return activationUISound; }
        }
    }
}
