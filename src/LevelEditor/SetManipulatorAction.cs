/*
 * Lets a UI Button choose the level manipulator's action type. Start needs a Button on the same
 * object, and each click sets the type chosen in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelEditor.Manipulator;

namespace LevelEditor
{
    public class SetManipulatorAction : MonoBehaviour
    {
        [SerializeField] private LevelManipulator manipulator;
        [SerializeField] private LevelEditor.Manipulator.ManipulatorActionType type;

        public void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            manipulator.SetActionType(type);
        }
    }
}
