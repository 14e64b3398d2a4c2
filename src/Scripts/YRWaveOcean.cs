/*
 * Sizes and places two ocean planes along x, one on each side of the breaking line. Awake sets
 * unit scales and origin positions, with the back plane 0.05 lower. init then fixes the widened
 * span and z placement, and updatePosition later moves the planes along z with the wave columns
 * and camera offset. Both paths go through updateY, which splits the fixed horizon distance at the
 * breaking line, and then updatePlanes, which copies the cached vectors to the two transforms.
 * init needs Awake to have run and both mesh fields to be assigned.
 */
using UnityEngine;

public class YRWaveOcean : MonoBehaviour
{
    public const float DISTANCE_TO_HORIZON = 10000f;
    public const float OFFSET_TO_BEACH = 500f; // Offset on x axis (breaking y)
    /// <summary>
    /// Added to the caller's width in init, giving 500 meters of extra span on each side.
    /// </summary>
    public const float OFFSET_WIDTH = 1000f;

    //------------------------------------------------------------------------//
    // MEMBERS                                                                //
    //------------------------------------------------------------------------//
    public MeshFilter m_oceanFront;
    public MeshFilter m_oceanBack;

    protected Vector3 __posFront;
    protected Vector3 __posBack;
    protected Vector3 __scaleFront;
    protected Vector3 __scaleBack;

    protected float __frontHeight;
    protected float __backHeight;
    protected float __width;
    protected float __yStart;

    protected float __widthOffsetDiv2;
    protected float __widthOffsetColumns;

    //------------------------------------------------------------------------//
    // INIT                                                                   //
    //------------------------------------------------------------------------//
    private void Awake()
    {
        __scaleFront = new Vector3(1f, 1f, 1f);
        __scaleBack = new Vector3(1f, 1f, 1f);

        __posFront = new Vector3(0f, 0f, 0f);
        __posBack = new Vector3(0f, -0.05f, 0f);
    }

    public float getWidthOffsetColumns()
    {
        return __widthOffsetColumns;
    }

    public void init(float _width, float _xStart, float _breakingYStart)
    {
        __yStart = _breakingYStart + OFFSET_TO_BEACH;

        __width = _width + OFFSET_WIDTH;

        __widthOffsetDiv2 = OFFSET_TO_BEACH;
        // Converts the 500-meter offset into a count of columns by way of world units.
        __widthOffsetColumns = __widthOffsetDiv2 * YRWaveDisplay.METERS_TO_WORLD / YRWaveData.COLUMN_WIDTH_WORLD;

        // Centers the widened span around _xStart; e.g. _width 200 gives __width 1200, so the z
        // position sits (600 - _xStart) column widths before WAVE_MESH_Z.
        __posFront.z = YRWaveData.WAVE_MESH_Z - ((__width / 2f) - _xStart) * YRWaveData.COLUMN_WIDTH;
        __posBack.z = __posFront.z;

        // Both planes share one z scale derived from the widened width, so they always stay the
        // same width.
        __scaleFront.z = __width * YRWaveDisplay.METERS_TO_WORLD / 10f;
        __scaleBack.z = __scaleFront.z;

        updateY(_breakingYStart);
        updatePlanes();
    }

    public float getScaleFrontZ()
    {
        return __scaleFront.z;
    }

    public float getWidth()
    {
        return __width;
    }

    public float getFrontHeight()
    {
        return __frontHeight;
    }

    public float getBackHeight()
    {
        return __backHeight;
    }

    protected void updateY(float _breakingY)
    {
        // Adds the beach offset so the front plane reaches 500 m past the breaking line; e.g.
        // breaking 300 gives front 800 and back 9200, and the two always sum to 10000.
        _breakingY += OFFSET_TO_BEACH;

        __frontHeight = _breakingY;
        __backHeight = DISTANCE_TO_HORIZON - _breakingY;

        // Each plane is centered half its length from the origin on opposite sides of x, so the
        // front spans negative x and the back positive x, meeting at 0. A breaking y above 9500
        // makes the back height negative.
        __posFront.x = -__frontHeight / 2f * YRWaveDisplay.METERS_TO_WORLD;
        __scaleFront.x = __frontHeight * YRWaveDisplay.METERS_TO_WORLD / 10f;

        __posBack.x = __backHeight / 2f * YRWaveDisplay.METERS_TO_WORLD;
        __scaleBack.x = __backHeight * YRWaveDisplay.METERS_TO_WORLD / 10f;
    }

    public void updatePosition(float _breakingY, float _firstColumn, float _camOffsetZ)
    {
        // Meters from the span's center to the first column after the extension columns, based on
        // the floored column index.
        int firstIndex = Mathf.FloorToInt(_firstColumn) + YRWaveData.NB_COLUMNS_WITH_EXTENSION;
        float d = firstIndex * YRWaveData.COLUMN_WIDTH_WORLD * YRWaveDisplay.WORLD_TO_METERS - (__width / 2f);
        float meshPos = d * YRWaveDisplay.METERS_TO_WORLD;

        // Shifts by __widthOffsetDiv2, which init sets to the 500-meter beach offset, and by the
        // camera offset.
        __posFront.z = meshPos + _camOffsetZ + __widthOffsetDiv2 * YRWaveDisplay.METERS_TO_WORLD;
        __posBack.z = __posFront.z;

        updateY(_breakingY);
        updatePlanes();
    }

    protected void updatePlanes()
    {
        // The transforms only read the cached vectors, so updateY must run first for new values to
        // appear.
        m_oceanFront.gameObject.transform.localScale = __scaleFront;
        m_oceanFront.gameObject.transform.localPosition = __posFront;

        m_oceanBack.gameObject.transform.localScale = __scaleBack;
        m_oceanBack.gameObject.transform.localPosition = __posBack;
    }
}
