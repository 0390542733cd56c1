/*
 * Animation-event target that switches on one child object from a serialized list, chosen by list
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateChildrenAnimationEvent : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> children;

    public ActivateChildrenAnimationEvent()
    {
    }

    public void ActivateChild(int index)
    {
        children[index].SetActive(true);
    }
}
