/*
 * When the object starts, copies the inspector-set sorting layer name and order onto its
 * MeshRenderer.
 */
using UnityEngine;

public class SortOrderSetter : MonoBehaviour
{
    [SerializeField] private int SortingOrder;
    [SerializeField] private string SortingLayerName = "Default";

    void Start()
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        // Without a MeshRenderer the component does nothing.
        if (mr)
        {
            mr.sortingLayerName = SortingLayerName;
            mr.sortingOrder = SortingOrder;
        }
    }
}
