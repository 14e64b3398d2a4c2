/*
 * Base MonoBehaviour for the rider's on-screen body. On Awake it finds three scene objects by
 * name, then moves and rotates them from simulation values and reads their transforms back. The
 * visible rider object takes position and tilt and answers the readback calls. The object found as
 * falseRider mirrors the rotations and turns speeds into world directions. Subclasses supply
 * animation, riding direction and outfit handling through the abstract members.
 */
using UnityEngine;

public abstract class YRRiderDisplay : MonoBehaviour
{
    protected bool __hidden;

    protected GameObject __rider3DObject;
    protected GameObject __falseRider;
    protected GameObject __socle;

    public YRRiderDisplay()
    {
        __hidden = false;
    }

    private void Awake()
    {
        initObjects();
    }

    /// <summary>
    /// Runs from Awake, so objects with these exact names must already be in the scene when the
    /// component wakes; a subclass override replaces the lookups.
    /// </summary>
    protected virtual void initObjects()
    {
        __rider3DObject = GameObject.Find("rider_light");
        __falseRider = GameObject.Find("falseRider");
        __socle = GameObject.Find("socle");
    }

    public Transform getTransform()
    {
        return __rider3DObject.transform;
    }

    public Vector3 getPosition()
    {
        return __rider3DObject.transform.position;
    }

    /// <summary>
    /// Height is scaled from meters to world units, while the second argument goes straight into
    /// world x; nothing moves while hidden, so the off-screen x set by hide holds.
    /// </summary>
    public void setRiderPosition(float _y, float _z)
    {
        if (!__hidden)
        {
            Vector3 vec3 = __rider3DObject.transform.position;
            vec3.y = _y * YRWaveDisplay.METERS_TO_WORLD;
            vec3.x = _z;
            __rider3DObject.transform.position = vec3;
        }
    }

    /// <summary>
    /// Turns a speed along local x into a world vector using falseRider's orientation; a value of 3
    /// comes back as a world vector of length 3.
    /// </summary>
    public Vector3 projectSpeed(float _v)
    {
        Vector3 vec3 = new Vector3(_v, 0f, 0f);
        Vector3 vec3pp = __falseRider.transform.TransformDirection(vec3);
        return vec3pp;
    }

    /// <summary>
    /// The Z tilt is scaled by the absolute cosine of the Y angle before the Y turn is applied
    /// locally: _rotZ 20 with _rotY 60 gives 20 × 0.5 = 10, and at 90 the tilt is gone.
    /// </summary>
    public void setRotations(float _rotX, float _rotY, float _rotZ, float _trueRotY)
    {
        __rider3DObject.transform.eulerAngles = new Vector3(0f, 0f, _rotZ * Mathf.Abs(Mathf.Cos(_rotY * Mathf.Deg2Rad)));
        __rider3DObject.transform.Rotate(0f, _rotY, 0f);
        __falseRider.transform.eulerAngles = new Vector3(0f, 0f, _rotZ * Mathf.Abs(Mathf.Cos(_trueRotY * Mathf.Deg2Rad)));
        __falseRider.transform.Rotate(0f, _trueRotY, 0f);
    }

    public float getRotYSocle()
    {
        return __socle.transform.localEulerAngles.y;
    }

    public Quaternion getQuaternion()
    {
        return __rider3DObject.transform.rotation;
    }

    public void setQuaternion(Quaternion _quat)
    {
        __falseRider.transform.rotation = _quat;
        __rider3DObject.transform.rotation = _quat;
    }

    public Vector3 getRealRotations()
    {
        Vector3 rots = __rider3DObject.transform.eulerAngles;
        return new Vector3(-rots.z, rots.y, rots.x);
    }

    public void hide()
    {
        __hidden = true;
        Vector3 vec3 = __rider3DObject.transform.position;
        vec3.x = 2000f;
        __rider3DObject.transform.position = vec3;
    }

    /// <summary>
    /// Only clears the flag; the rider comes back into view on the next setRiderPosition call.
    /// </summary>
    public void show()
    {
        __hidden = false;
    }

    // Abstract functions
    /////////////////////
    abstract public void setTexturesAndMeshes(YRRiderConfiguration _riderConfig, string _version = "", bool _useLowPoly = true);
    abstract public void setRidingDirection(bool _goingLeft);

    abstract public void startPaddling();

    abstract public void startPreTakeOff(System.Action _action, bool _takeOffBottom = false);
    abstract public void launchLateTakeOff(float _time);
    abstract public void endTakeOff();

    abstract public void startClaim();
    abstract public void stopClaim();

    abstract public void startCrouching();
    abstract public void stopCrouching();

    abstract public void cutBack();
    abstract public void stopCutBack();
    abstract public void setCutbackPhase(string _phase);

    abstract public void initAnimState();

    abstract public void speedUp();
    abstract public void slowDown();
    abstract public void updateBarrelDepth(int _barrelDepth);
    abstract public void goDown(float _rotationCoef);
    abstract public void goUp(float _rotationCoef);

    abstract public void crash(string _anim,System.Action _callback);

    abstract public void launchTrick(string _anim, float _time);

    abstract public void jump();
    abstract public void land(string _anim, System.Action _callback);
}
