/*
 * Applies the configured sorting layer name and order to every Renderer on this object on Awake
 * and, in the editor, whenever an inspector value changes, so the required LineRenderer draws in
 * that layer.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class SetSotingLayer : MonoBehaviour
{
    public string sortingLayerName = "Background";
    public int sortingOrder = 40;

    private void Awake()
    {
        SetLayerParameters();
    }

    private void OnValidate()
    {
        SetLayerParameters();
    }

    private void SetLayerParameters()
    {
        foreach (Renderer R in this.GetComponents<Renderer>())
        {
            R.sortingLayerName = sortingLayerName;
            R.sortingOrder = sortingOrder;
        }
    }

}
