using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using UnityEngine;

namespace LevelEditor.Menu
{
    /// <summary>
    /// The context menu of a bubble: holds one of each MenuWidget and, when opened for a bubble,
    /// shows the panels of those valid for it.
    /// </summary>
    public class BubbleActionMenu : MonoBehaviour
    {
        [SerializeField] private LevelManipulator manipulator;

        private List<MenuWidget> widgets;

        private void Awake()
        {
            widgets = typeof(MenuWidget).Assembly.GetTypes()
                .Where(t => typeof(MenuWidget).IsAssignableFrom(t) && typeof(MenuWidgetBase).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (MenuWidget)Activator.CreateInstance(t))
                .OrderBy(w => w.SortOrder)
                .ToList();
            foreach (MenuWidgetBase widget in widgets)
            {
                widget.Manipulator = manipulator;
            }
        }

        public void Open(BubbleData bubble)
        {
            Close();
            foreach (var widget in widgets.Where(w => w.IsValidFor(bubble)))
            {
                widget.CreateWidget(bubble).transform.SetParent(transform, false);
            }
        }

        public void Close()
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
