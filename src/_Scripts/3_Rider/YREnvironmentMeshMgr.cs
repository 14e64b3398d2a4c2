/*
 * Moves a container of environment meshes so they follow the wave. reset clears the children and
 * the accumulated offsets, and setEnvironmentMeshes attaches meshes as children. updatePosition,
 * called again and again, adds up how far the breaking Y and the first column have moved since the
 * last call and turns that into a local offset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Managing meshes in environment.
/// This node is anchored on first wave column, and is parented by breaking Y of current wave.
/// </summary>
public class YREnvironmentMeshMgr : MonoBehaviour
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Internal
    protected float __deltaY = 0;
    protected float __deltaColumn = 0;
    protected Vector3 __position = Vector3.zero;
    protected float __previousBreakingY = -1.0f;
    protected float __previousFirstColumn = -1.0f;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    public void reset()
    {
        ISUnityUtils.DestroyChildren(this.gameObject);
        __position = Vector3.zero;
        __previousBreakingY = -1.0f;
        __previousFirstColumn = -1.0f;
        __deltaY = 0;
        __deltaColumn = 0;
    }

    public void setEnvironmentMeshes(List<YREnvironmentMesh> _meshes)
    {
        for(int i = 0; i < _meshes.Count; i++)
        {
            _meshes[i].attachToParent(this.gameObject);
        }
    }

    public void updatePosition(float _breakingY, float _firstColumn, float _camOffsetZ)
    {
        // Both values at -1 mark the first call after reset. Seeding the previous values with the
        // current ones makes that first delta zero.
        if(__previousBreakingY == -1.0f && __previousFirstColumn == -1.0f)
        {
            __previousBreakingY = _breakingY;
            __previousFirstColumn = _firstColumn;
        } 

        __deltaY += (__previousBreakingY - _breakingY);
        __deltaColumn += (__previousFirstColumn - _firstColumn);
        __position.x = __deltaY * YRWaveDisplay.METERS_TO_WORLD;
        __position.y = 0;
        // The camera Z offset is subtracted anew on each call, not accumulated. For example,
        // deltaColumn 2 and camOffsetZ 1 give z = -(2 * COLUMN_WIDTH_WORLD) - 1.
        __position.z = -(__deltaColumn * YRWaveData.COLUMN_WIDTH_WORLD) - _camOffsetZ;

        transform.localPosition = __position;
        __previousBreakingY = _breakingY;
        __previousFirstColumn = _firstColumn;
        
    }

}
