/*
 * Calls WaterTileBeingRendered on its PlanarReflection and WaterBase whenever this tile is about
 * to render, passing the tile's transform and Camera.current. ExecuteInEditMode makes this run in
 * the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
    public PlanarReflection reflection;
    public WaterBase waterBase;

    public void Start()
    {
        AcquireComponents();
    }

    private void AcquireComponents()
    {
        // Components set in the inspector are kept; the lookup fills empty fields only, from the
        // parent when there is one, otherwise from this object.
        if (!reflection)
        {
            if (transform.parent)
            {
                reflection = transform.parent.GetComponent<PlanarReflection>();
            }
            else
            {
                reflection = transform.GetComponent<PlanarReflection>();
            }
        }

        if (!waterBase)
        {
            if (transform.parent)
            {
                waterBase = transform.parent.GetComponent<WaterBase>();
            }
            else
            {
                waterBase = transform.GetComponent<WaterBase>();
            }
        }
    }

    public void OnWillRenderObject()
    {
        if (reflection)
        {
            reflection.WaterTileBeingRendered(transform, Camera.current);
        }

        if (waterBase)
        {
            waterBase.WaterTileBeingRendered(transform, Camera.current);
        }
    }
}
