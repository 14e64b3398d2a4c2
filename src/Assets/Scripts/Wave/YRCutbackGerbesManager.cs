/*
 * Drives cutback spray. While active it fires one burst per 0.05 seconds of accumulated time
 * through a pooled YRParticleManager, scaling burst size and sideways speed by the rider's speed
 * and facing. start begins emission; stop(float) switches to a fade in which bursts shrink
 * linearly to zero over the given span; stop() or reset ends it. update must run every frame,
 * because it also advances the particle pool whether or not anything is emitted.
 */
using UnityEngine;

public class YRCutbackGerbesManager
{
    protected YRParticleManager __particleManager;

    protected float __currentPower;
    protected float __currentSpeedZ;

    protected bool __emit;

    protected float __currentDt;
    protected static float DT_ADD_EMITTER = 0.05f;

    protected float __tInterpo;
    protected bool __finishingCutback;
    protected float __dtFinishing;

    protected static float SPEED_Z_MIN = 0f;
    protected static float SPEED_Z_MAX = 2.5f;
    protected static float POWER_MIN = 100f;
    protected static float POWER_MAX = 150f;

    public YRCutbackGerbesManager(GameObject _firstObject, int _nbEmitters, float _lifetime)
    {
        __particleManager = new YRParticleManager(_firstObject, _nbEmitters, _lifetime);
        __emit = false;
        __finishingCutback = false;
    }

    public void start()
    {
        __emit = true;
        __currentDt = 0f;
        __finishingCutback = false;
    }

    public void stop()
    {
        __emit = false;
        __finishingCutback = false;
    }


    public void stop(float _tInterpo)
    {
        __finishingCutback = true;
        __tInterpo = _tInterpo;
        __dtFinishing = 0f;
    }

    public void update(YRRiderCtrl _rider, YRWaveCtrl _waveCtrl, float _dt)
    {
        if (__emit)
        {
            // Comparing the 0.05-second slot before and after adding _dt gives at most one burst
            // per frame. With _dt 0.02, the totals 0.02, 0.04 and 0.06 fire only on the third
            // frame, and a long frame spanning several slots still fires once.
            int oldGerbeIndex = (int)(__currentDt / DT_ADD_EMITTER);
            __currentDt += _dt;

            if ((int)(__currentDt / DT_ADD_EMITTER) != oldGerbeIndex)
            {
                if (!__finishingCutback)
                {   
                    // Gerbe direction
                    float deltaRotY;
                    if (_rider.isGoingLeft())
                    {
                        deltaRotY = 1f;
                    }
                    else
                    {
                        deltaRotY = -1f;
                    }

                    // Power
                    float speedPercentage = _rider.getSpeed() / _rider.getMaxSpeed();

                    float rotY = _rider.y;
                    
                    float percentFaceRot;
                    // Values at or above 180 fold to 360 minus the value, then 0..90 maps to a
                    // factor of 1..0. rotY 30 or 330 both give 0.667; at half max speed the bonus
                    // is 0.333, giving power 116.7 and speed Z magnitude 0.833, negative when
                    // going left.
                    if(rotY >= 180f)
                    {
                        percentFaceRot = 360f - rotY;
                    }
                    else
                    {
                        percentFaceRot = Mathf.Abs(rotY);
                    }
                    percentFaceRot /= 90f;
                    percentFaceRot = Mathf.Clamp01(percentFaceRot);

                    percentFaceRot = 1f - percentFaceRot;

                    float percentSpeedBonus = percentFaceRot * speedPercentage;
                    
                    __currentPower = Mathf.Lerp(POWER_MIN, POWER_MAX, percentSpeedBonus);

                    // SpeedZ
                    __currentSpeedZ = deltaRotY * -1f * Mathf.Lerp(SPEED_Z_MIN, SPEED_Z_MAX, percentSpeedBonus);

                    float socleY = _rider.y;
                    __particleManager.emit(_rider.x, _rider.getWorldPosition(), __currentPower, socleY, __currentSpeedZ);
                }
                else
                {
                    // __dtFinishing grows only by the _dt of frames that emit, and the fading
                    // bursts reuse the last power and speed Z computed before the fade began.
                    if (__dtFinishing < __tInterpo)
                    {
                        float currentCoef = 1f - (__dtFinishing / __tInterpo);
                        
                        float socleY = _rider.y;
                        __particleManager.emit(_rider.x, _rider.getWorldPosition(), __currentPower * currentCoef, socleY, __currentSpeedZ * currentCoef);

                        __dtFinishing += _dt;
                    }
                    else
                    {
                        stop();
                    }
                }
            }
        }

        // Update particles
        __particleManager.update(_waveCtrl, _dt, _rider.getCutbackCoef());
    }

    public void reset()
    {
        __particleManager.reset();
        __emit = false;
        __finishingCutback = false;
        __dtFinishing = 0f;
    }
}
