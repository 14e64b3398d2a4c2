/*
 * Emits timed bursts of spray particles from a rider, then keeps animating them. start arms a
 * window with a power and total duration; each update advances elapsed time and, inside the
 * window, emits through the particle manager with power and speeds scaled by a triangular ramp.
 * Once elapsed time passes the total, emission stops itself. Particles still update every frame,
 * whether emitting or not.
 */
using UnityEngine;

public class YRGerbesManager
{
    protected YRParticleManager __particleManager;
    
    protected float __currentPower;
    
    protected bool __emit;

    protected float __currentDt;
    protected static float DT_ADD_EMITTER = 0.05f;

    protected float __tMaxEmission;
    protected float __tDebEmission;
    protected float __tFinEmission;

    protected float __totalTime;

    protected float SPEED_Y = 2.5f;
    protected float SPEED_Z = -4f;
    protected float SPEED_X;

    public YRGerbesManager(GameObject _firstObject, int _nbEmitters, float _lifetime, float _speedX, float _speedY, float _speedZ)
    {
        __particleManager = new YRParticleManager(_firstObject, _nbEmitters, _lifetime);
        __emit = false;

        SPEED_X = _speedX;
        SPEED_Y = _speedY;
        SPEED_Z = _speedZ;
    }

    public void reset()
    {
        __particleManager.reset();
        __emit = false;
    }

    public void update(YRRiderCtrl _rider, YRWaveCtrl _waveCtrl, float _dt)
    {
        if (__emit)
        {
            // Step indices are compared rather than counted, so a call emits at most once even if
            // _dt spans several 0.05 s steps; going from 0.04 to 0.06 moves index 0 to 1 and emits
            // once.
            int oldGerbeIndex = (int)(__currentDt / DT_ADD_EMITTER);
            __currentDt += _dt;

            if (__currentDt <= __totalTime)
            {
                if ((int)(__currentDt / DT_ADD_EMITTER) != oldGerbeIndex)
                {
                    float power = __currentPower;
                    float tempCoef;
                    float fraction = __currentDt / __totalTime;
				    
				    // The window bounds are fractions of the total time, not seconds.
				    if(fraction >= __tDebEmission && fraction <= __tFinEmission)
				    {
                        if (fraction > __tMaxEmission)
                        {
                            // With tDeb 0.2 and tFin 0.6 the peak is 0.4, so fraction 0.5 gives 1
                            // - 0.1/0.2 = 0.5 here.
                            tempCoef = 1f - (fraction - __tMaxEmission) / (__tFinEmission - __tMaxEmission);
                        }
                        else
                        {
                            tempCoef = (fraction - __tDebEmission) / (__tMaxEmission - __tDebEmission);
                        }
                        power *= tempCoef;

                        // C# % keeps the sign of the left operand, so a negative sum stays
                        // negative.
                        float rot = (_rider.y + _rider.getRotYSocle() + _rider.getOffsetSocle()) % 360f;
					    Vector3 speeds = new Vector3(SPEED_X * tempCoef, SPEED_Y * tempCoef, SPEED_Z * tempCoef);
                        __particleManager.emit(_rider.x, _rider.getWorldPosition(), power, rot, speeds);
                    }
                }
            }
            else
            {
                stop();
            }
        }

        // Update particles
        __particleManager.update(_waveCtrl, _dt, _rider.getCutbackCoef());
    }

    public void start(float _tDeb, float _tFin, float _power, float _totalTime)
    {
        __emit = true;

        __tDebEmission = _tDeb;
        __tFinEmission = _tFin;
        // The ramp peaks at the window's midpoint.
        __tMaxEmission = _tDeb + (_tFin - _tDeb) * 0.5f;

        __currentPower = _power;
        __currentDt = 0f;

        __totalTime = _totalTime;
    }

    public void stop()
    {
        __emit = false;
    }
}
