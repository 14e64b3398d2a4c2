/*
 * Builds one chunk of wave-lip points whose breaking times run in a single direction. The first
 * point starts the chunk, and the first later point with a different time fixes the direction as
 * up or down. From then on, tryToAddPoint accepts only points whose time keeps that direction
 * (equal times included) and returns false otherwise, leaving the chunk unchanged. startMerge
 * restarts the chunk from its own last point, so the previous end becomes the new start. A chunk
 * is valid once it is active and holds at least two points.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWaveLipChunk
{
    // We use a state machine to compute direction
    // After we start, we accept only one direction after another
    protected const int CHUNK_DIRECTION_UNKNOWN = 0;
    protected const int CHUNK_DIRECTION_UP = 1;
    protected const int CHUNK_DIRECTION_DOWN = -1;

    /// <summary>
    /// False until the first point arrives; reset clears it again.
    /// </summary>
    protected bool __isActive;
    protected List<Vector3> __pts;
    /// <summary>
    /// One of the three CHUNK_DIRECTION values; it stays UNKNOWN while every added time equals the
    /// previous one.
    /// </summary>
    protected int __direction;

    //--- Debug
    protected float __breakingStart;
    /// <summary>
    /// Despite the debug label, this is the time of the most recently added point, and each new
    /// time is compared against it.
    /// </summary>
    protected float __breakingStop;

    //------------------------------------------------------------------------//
    // INIT                                                                   //
    //------------------------------------------------------------------------//
    public YRWaveLipChunk()
    {
        __pts = new List<Vector3>();
    }

    public void reset()
    {
        __isActive = false;
        __pts.Clear();
        __direction = CHUNK_DIRECTION_UNKNOWN;
    }

    public Vector3[] getPoints()
    {
        // ToArray returns a new array, so callers cannot change the chunk's own list.
        return __pts.ToArray();
    }

    //--- debug ---
    public float getBreakingStart()
    {
        return __breakingStart;
    }

    public float getBreakingStop()
    {
        return __breakingStop;
    }
    //-------------

    public bool isValid()
    {
        if (!__isActive)
        {
            return false;
        }

        // A single point forms no segment.
        if (__pts.Count < 2)
        {
            return false;
        }

        return true;
    }

    //------------------------------------------------------------------------//
    // ADD                                                                    //
    //------------------------------------------------------------------------//
    public bool tryToAddPoint(float _breakingTime, Vector3 _pt)
    {
        bool added = true;

        // FIRST INIT
        if (!__isActive)
        {
            start(_breakingTime, _pt);
        }
        // READ DIRECTION
        else if (__direction == CHUNK_DIRECTION_UNKNOWN)
        {
            // Try to get direction when we have next positions
            if (_breakingTime > __breakingStop)
            {
                __direction = CHUNK_DIRECTION_UP;
            }
            else if (_breakingTime < __breakingStop)
            {
                __direction = CHUNK_DIRECTION_DOWN;
            }
            // Add anyway
            addPoint(_breakingTime, _pt);
        }
        // ACCEPT ONLY MORE TIME (>= if up, <= if down)
        else if (__direction == CHUNK_DIRECTION_UP)
        {
            // Equal times pass in both directions; e.g. UP with stop 5 accepts 5 and rejects 4.5.
            if (_breakingTime >= __breakingStop)
            {
                addPoint(_breakingTime, _pt);
            }
            else
            {
                added = false;
            }
        }
        else if (__direction == CHUNK_DIRECTION_DOWN)
        {
            if (_breakingTime <= __breakingStop)
            {
                addPoint(_breakingTime, _pt);
            }
            else
            {
                added = false;
            }
        }

        return added;
    }

    protected void start(float _breakingTime, Vector3 _pt)
    {
        __pts.Clear();
        __isActive = true;
        __direction = CHUNK_DIRECTION_UNKNOWN;

        //--- Debug
        __breakingStart = _breakingTime;
        //---------------

        addPoint(_breakingTime, _pt);
    }

    public void startMerge(float _breakingTime, Vector3 _pt)
    {
        // Needs at least one point already stored, otherwise the index is -1 and the list access
        // throws.
        Vector3 ptPrevious = __pts[__pts.Count - 1];
        float breakingTimePrevious = __breakingStop;

        // start clears the list, so the last point and its time are read first and become the new
        // chunk's first point and breaking start.
        start(breakingTimePrevious, ptPrevious);

        // The restarted chunk has an UNKNOWN direction, so this second point is always added.
        tryToAddPoint(_breakingTime, _pt);
    }

    //------------------------------------------------------------------------//
    // ADD                                                                    //
    //------------------------------------------------------------------------//
    protected void addPoint(float _breakingTime, Vector3 _pt)
    {
        __pts.Add(_pt);

        //--- Debug
        __breakingStop = _breakingTime;
        //---------------
    }
}
