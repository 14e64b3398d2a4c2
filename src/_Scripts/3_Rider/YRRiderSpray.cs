/*
 * Makes board spray and landing splashes with legacy ParticleEmitter components. Awake clones the
 * template into a fixed pool of emitters under this object. updateSpray takes the rider state,
 * picks a spray strength from the change in rotation or from trick timing, and passes it to emit.
 * emit sets up the next pooled emitter and moves a round-robin index on. Landing and falling use
 * one separate emitter with a burst size.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manage spray polyline.
/// </summary>
public class YRRiderSpray : MonoBehaviour
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector
    public GameObject m_emitterTemplate = null;
    public ParticleEmitter m_emitterLanding = null;

    /// <summary>
    /// This is the pool size: emit cycles through the pool, so each emitter is reused every
    /// m_nbEmitters spray calls.
    /// </summary>
    public int m_nbEmitters = 15;
    public int m_powerMin = 10;
    public int m_powerMax = 100;

    public float m_minEnergyMin = 0.2f;
    public float m_maxEnergyMin = 0.5f;
    public float m_minEnergyMax = 0.6f;
    public float m_maxEnergyMax = 1.2f;

    public float m_rotationMax = 5.0f;
    public float m_trickPowerMultiplier = 2.0f;

    public float m_landingMaxHeight = 5.0f;
    public int m_landingPowerMin = 100;
    public int m_landingPowerMax = 500;

    public float m_testPower = 1;

    // Internal
    protected List<ParticleEmitter> __emitters = null;
    protected int __currentEmitterIndex = 0;
    protected float __previousRot;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    public YRRiderSpray()
        : base()
    {
        __emitters = new List<ParticleEmitter>();
    }

    private void Awake()
    { 
        initEmitters();
    } 

    public void reset()
    {
        __previousRot = 0;
        __currentEmitterIndex = 0;
    }

    protected void destroyEmitters()
    {
        for (int i = 0; i < __emitters.Count; i++)
        {
            DestroyObject(__emitters[i].gameObject);
        }
        __emitters.Clear();
    }

    protected void initEmitters()
    {
        destroyEmitters();

        for (int i = 0; i < m_nbEmitters; i++)
        {
            GameObject emitter = Instantiate(m_emitterTemplate) as GameObject;
            emitter.name = "particle_emitter_" + i.ToString();
            emitter.layer = this.gameObject.layer;
            emitter.transform.parent = this.transform;
            ParticleEmitter particles = emitter.GetComponent<ParticleEmitter>();
            __emitters.Add(particles);
        }
        // The template is hidden only after cloning, so the clones come out active while the
        // template stays out of the scene.
        m_emitterTemplate.SetActive(false);

        __currentEmitterIndex = 0;

    }
     

    public void updateSpray(int _riderState, float _rotY, float _speed, Vector3 _riderPosition, Vector3 _boardRot, float _offsetZCam, float _trickTiming)
    {
        transform.position = _riderPosition;

        // Speed Sprays
        if (_riderState == 2 ||
            _riderState == 3 ||
            _riderState == 4 ||
            _riderState == 6)
        {
            float sprayPer = 0;
            // State 6 scales the spray by trick timing; the other states scale it by how much Y
            // rotation changed since the last spray. For example, a change of 2.5 with
            // m_rotationMax 5 and speed 0.8 gives 0.5 * 0.8 = 0.4.
            if (_riderState == 6)
            {
                sprayPer = _trickTiming * m_trickPowerMultiplier * _speed;
            }
            else
            {
                float rot = Mathf.Abs(_rotY - __previousRot);
                float rotPer = Mathf.Clamp01(rot / m_rotationMax);
                sprayPer = rotPer * _speed;
            }

            sprayPer = Mathf.Clamp01(sprayPer);

            emit(Vector3.zero, _boardRot, sprayPer);
            // The stored rotation is only updated in spray states, so the first spray after any
            // other state compares against an older angle.
            __previousRot = _rotY;
        }
    }

    public void emitForFall()
    {
        m_emitterLanding.Emit(500);
    }

    public void emitForLanding(float _height)
    {
        float heightPer = Mathf.Clamp01(_height / m_landingMaxHeight);
        // A landing height of 2.5 with max 5 gives 0.5, so Lerp(100, 500, 0.5) = 300 particles;
        // heights above the max clamp to 500.
        int power = (int)Mathf.Lerp(m_landingPowerMin, m_landingPowerMax, heightPer);
        m_emitterLanding.Emit(power);
    }

    protected void emit(Vector3 _pos, Vector3 _rot, float _power)
    { 
        // These guards make emit do nothing when the pool is missing or empty, or when the current
        // slot has been destroyed.
        if (__emitters == null)
        {
            return;
        }

        if (__currentEmitterIndex < 0)
        {
            return;
        }

        if (__currentEmitterIndex >= __emitters.Count)
        {
            return;
        }

        if(__emitters[__currentEmitterIndex] == null)
        {
            return;
        }

        __emitters[__currentEmitterIndex].transform.localPosition = _pos;
        __emitters[__currentEmitterIndex].transform.localEulerAngles = _rot;

        // A strength of 0.4 with the defaults gives (int)Lerp(10, 100, 0.4) = 46 particles, min
        // energy 0.36 and max energy 0.78.
        int power = (int)Mathf.Lerp(m_powerMin, m_powerMax, _power);

        __emitters[__currentEmitterIndex].minEmission = power;
        __emitters[__currentEmitterIndex].maxEmission = power;
        __emitters[__currentEmitterIndex].minEnergy = Mathf.Lerp(m_minEnergyMin, m_minEnergyMax, _power);
        __emitters[__currentEmitterIndex].maxEnergy = Mathf.Lerp(m_maxEnergyMin, m_maxEnergyMax, _power);
        __emitters[__currentEmitterIndex].Emit(power);

        // After the last pooled emitter, the index wraps back to 0.
        __currentEmitterIndex++;
        if (__currentEmitterIndex >= __emitters.Count)
        {
            __currentEmitterIndex = 0;
        }
    }

}
