/*
 * Declares two plain data classes whose public, writable instance fields carry default tuning
 * values; neither class derives from a Unity type or holds logic, so each new instance starts with
 * these numbers and callers may overwrite any of them.
 */
using UnityEngine;

public class YRCrestsParticlesParams
{
    public int BONE_CRETES = 29;
    public float VRAIES_CRETES_APPARITION = 1.0f;
    public float VRAIES_CRETES_EMISSION_MIN = 0.0f;
    public float VRAIES_CRETES_EMISSION_MID = 10.0f;
    public float VRAIES_CRETES_EMISSION_MAX = 20.0f;
    /// <summary>
    /// Size and life each take four numbers: a MIN/MAX pair for DEB and another for FIN.
    /// </summary>
    public float VRAIES_CRETES_SIZE_MIN_DEB = 0.0f;
    public float VRAIES_CRETES_SIZE_MAX_DEB = 0.1f;
    public float VRAIES_CRETES_SIZE_MIN_FIN = 0.3f;
    public float VRAIES_CRETES_SIZE_MAX_FIN = 0.6f;
    public float VRAIES_CRETES_LIFE_MIN_DEB = 0.0f;
    public float VRAIES_CRETES_LIFE_MAX_DEB = 0.1f;
    public float VRAIES_CRETES_LIFE_MIN_FIN = 0.1f;
    public float VRAIES_CRETES_LIFE_MAX_FIN = 0.3f;
    public float VRAIES_CRETES_Vx_MIN = -0.5f;
    public float VRAIES_CRETES_Vx_MAX = 1.0f;
    public float VRAIES_CRETES_Vy_MIN = 0.3f;
    public float VRAIES_CRETES_Vy_MAX = 6.0f;
    /// <summary>
    /// With MIN and MAX both 0.0, this range holds a single value.
    /// </summary>
    public float VRAIES_CRETES_Vz_MIN = 0.0f;
    public float VRAIES_CRETES_Vz_MAX = 0.0f;
    public float VRAIES_CRETES_RND_MIN = 0.25f;
    public float VRAIES_CRETES_RND_MAX = 1.0f;
}

public class YRExplosionsParticlesParams
{
    public float EXPLO_MIN_EMISSION_DEB = 0.5f;
    public float EXPLO_MAX_EMISSION_DEB = 0.75f;
    public float EXPLO_MIN_EMISSION_FIN = 0.6f;
    public float EXPLO_MAX_EMISSION_FIN = 0.8f;
    public float EXPLO_SPEED_Y_DEB = 0.5f;
    public float EXPLO_SPEED_Y_FIN = 1.5f;
    public float EXPLO_SPEED_X = -1.0f;
    public float EXPLO_SPEED_Z = 0.0f;
    /// <summary>
    /// Both force Y values are negative, while the matching speed Y values are positive.
    /// </summary>
    public float EXPLO_FORCE_Y_DEB = -6.0f;
    public float EXPLO_FORCE_Y_FIN = -4.0f;
    public float EXPLO_T_PT_HAUT = 1.0f;
}
