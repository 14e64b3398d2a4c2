/*
 * Keeps a fixed pool of clones of one particle object and hands them out in round-robin order for
 * bursts. Each slot records the x value passed at emission and a timer, where -1 means idle.
 * update moves live emitters in z from the recorded value and the wave's current minimum x, then
 * sets them idle once the timer reaches the lifetime. The emit overloads differ in how they orient
 * the object and set particle velocity; reset and disableEmitter clear slots early.
 */
using UnityEngine;

public class YRParticleManager
{
    protected GameObject[] __emittersTab;
    protected ParticleEmitter[] __particlesEmitters;
    protected int __nbEmitters;
    protected int __nextEmitter;

    protected float __emitterLifetime;
    protected float[] __currentTime;
    protected float[] __emitterX;

    protected Vector3 speed;

    public YRParticleManager(GameObject _firstObject, int _nbEmitters, float _lifetime)
    {
        __emitterLifetime = _lifetime;

        // Emitters creation
        __nbEmitters = _nbEmitters;
        __emittersTab = new GameObject[__nbEmitters];
        __particlesEmitters = new ParticleEmitter[__nbEmitters];
        __currentTime = new float[__nbEmitters];
        __emitterX = new float[__nbEmitters];
        GameObject temp = GameObject.Find("Gerbes");
        for (int i = 0; i < __nbEmitters; ++i)
        {
            __emittersTab[i] = GameObject.Instantiate(_firstObject) as GameObject;
            __emittersTab[i].name = _firstObject.name + "_" + i;
            __emittersTab[i].transform.parent = temp.transform;
            __emittersTab[i].GetComponent<ParticleEmitter>().emit = false;
            __particlesEmitters[i] = __emittersTab[i].GetComponent<ParticleEmitter>();
            __currentTime[i] = -1f;
        }

        // The template is deactivated only after cloning, because Instantiate copies its active
        // state and earlier deactivation would produce inactive clones.
        _firstObject.SetActive(false);
        __nextEmitter = 0;
    }

    public void reset()
    {
        __nextEmitter = 0;
        for (int i = 0; i < __nbEmitters; ++i)
        {
            __emittersTab[i].GetComponent<ParticleEmitter>().emit = false;
            __currentTime[i] = -1f;
            __particlesEmitters[i].ClearParticles();
        }
    }
    
    public void update(YRWaveCtrl _waveCtrl, float _dt, float _cutbackPercent = 0f)
    {
        for(int i = 0 ; i < __nbEmitters ; ++i)
        {
            if (__currentTime[i] != -1f)
            {
                GameObject emitter = __emittersTab[i];

                float decalX = emitter.transform.position.x;
                float decalY = emitter.transform.position.y;
                // Z follows how far the wave's minimum x has moved past the recorded x, in
                // resolution steps. minX 100, recorded 90 and resolution 2 give (100 − 90 + 12) /
                // 2 × 0.263 = 2.893, while world x and y are kept.
                float decalZ = ((_waveCtrl.getMinX() - __emitterX[i] + 12f) / _waveCtrl.__currentResol) * 0.263f;
                
                // A nonzero cutback percent adds a further offset, scaled by 0.025 when positive
                // or 0.009 when negative; with the figures above and 0.5, the term is 5 × 0.025 ×
                // 0.5 = 0.0625.
                if (_cutbackPercent != 0f)
                {
                    if (_cutbackPercent > 0f)
                    {
                        decalZ += ((-(__emitterX[i] - _waveCtrl.getMinX()) / _waveCtrl.__currentResol) * 0.025f) * _cutbackPercent;
                    }
                    else
                    {
                        decalZ += ((-(__emitterX[i] - _waveCtrl.getMinX()) / _waveCtrl.__currentResol) * 0.009f) * _cutbackPercent;
                    }
                }

                emitter.transform.position = new Vector3(decalX, decalY, decalZ);

                __currentTime[i] += _dt;

                // Expiry clears the slot's particles and marks it idle; a slot reused before
                // expiry simply restarts its timer at 0.
                if (__currentTime[i] >= __emitterLifetime)
                {
                    __particlesEmitters[i].ClearParticles();
                    emitter.GetComponent<ParticleEmitter>().emit = false;
                    __currentTime[i] = -1f;
                }
            }
        }
    }

    public int emit(float _realX, Vector3 _worldCoords, float _power, Vector3 _faceRots, float _rotY)
    {
        // With 4 emitters, successive calls use slots 0, 1, 2, 3, 0, overwriting the oldest burst
        // without waiting for its lifetime.
        int emitter = __nextEmitter;

        __emitterX[__nextEmitter] = _realX;
        
        GameObject tempPart = __emittersTab[__nextEmitter];
        tempPart.GetComponent<ParticleEmitter>().emit = true;
        tempPart.transform.position = _worldCoords;
        // This overload alone turns on the emitter's continuous emit flag, and it applies the
        // given face angles before a local Y turn.
        tempPart.transform.eulerAngles = _faceRots;
        tempPart.transform.Rotate(0f, _rotY, 0f);

        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0f;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }

        return emitter; 
    }
    
    public int emit(float _realX, Vector3 _worldCoords, float _power, float _rotY)
    {
        int emitter = __nextEmitter;

        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;
        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0f, _rotY, 0f);

        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0f;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }

        return emitter; 
    }

    public void emit(float _realX, Vector3 _worldCoords, float _power, float _rotY, float _speedZ)
    {
        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;
        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0f, _rotY, 0f);

        // Only the Z part of the local velocity is replaced, so x and y from the template carry
        // over; the change stays on that slot for its later bursts.
        speed = __particlesEmitters[__nextEmitter].localVelocity;
        __particlesEmitters[__nextEmitter].localVelocity = new Vector3(speed.x, speed.y, _speedZ);
        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0f;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }
    }

    public void emit(float _realX, Vector3 _worldCoords, float _power, float _rotY, Vector3 _speed)
    {
        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;
        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0f, _rotY, 0f);

        speed = __particlesEmitters[__nextEmitter].localVelocity;
        __particlesEmitters[__nextEmitter].localVelocity = _speed;
        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0f;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }
    }

    public void translateEmitter(int _index, Vector3 _position)
    {
        __emittersTab[_index].transform.position = _position;
    }

    public Vector3 getEmitterPosition(int _index)
    {
        Vector3 vec3 = __emittersTab[_index].transform.position;
        // Axes are swapped as in YRRiderDisplay.setRiderPosition: world y becomes the second
        // component and world x the third, while the first is the recorded x.
        return new Vector3(__emitterX[_index], vec3.y * YRWaveDisplay.WORLD_TO_METERS, vec3.x * YRWaveDisplay.WORLD_TO_METERS);
    }

    public void disableEmitter(int _index)
    {
        // Returns early when the emit flag is off. Only the face-rotation overload of emit sets
        // that flag, so slots fed by the other overloads keep their timer and particles here.
        if (!__emittersTab[_index].GetComponent<ParticleEmitter>().emit)
            return;
        
        __emittersTab[_index].GetComponent<ParticleEmitter>().emit = false;
        __currentTime[_index] = -1f;
        __particlesEmitters[_index].ClearParticles();
    }

    public int getNbEmitters()
    {
        return __nbEmitters;
    }
}
