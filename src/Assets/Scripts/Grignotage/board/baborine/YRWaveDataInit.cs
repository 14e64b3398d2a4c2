using UnityEngine;

public partial class YRWaveData
{
	public static float COLUMN_WIDTH = 0.6f; //! meters of wave per column (YRWaveCtrl.__currentResol)
	public static float COLUMN_WIDTH_WORLD = 0.263f; //! world width of a column (scale z of the wave mesh)
	public static float WAVE_MESH_Z = -5.26f; //! z of the wave mesh: its NB_COLUMNS columns centred on the rider
	public static int NB_COLUMNS_WITH_EXTENSION = 40;
	public static int LIP_BONE = 28; //! tip of the lip: bones 1..28 go from the sea in front up the face and down the lip

	protected static void initData()
	{
		for (int pose = 0; pose < NB_POSES; pose++)
		{
			for (int hollow = 0; hollow < NB_HOLLOW; hollow++)
			{
				Vector2[] profile = getProfile(hollow / 5f, pose);
				for (int j = 1; j < NB_BONES; j++)
				{
					setTranslateX(j, hollow, pose, profile[j].x - profile[j - 1].x);
					setTranslateY(j, hollow, pose, profile[j].y - profile[j - 1].y);
				}
			}
		}

		Vector2[] crushed = getProfile(0f, -1f);
		for (int j = 1; j < NB_BONES; j++)
		{
			setTranslateXEcrasement(j, crushed[j].x - crushed[j - 1].x);
			setTranslateYEcrasement(j, crushed[j].y - crushed[j - 1].y);
		}
	}

	//! Cross-section of a wave 1 m high, in world units (beach towards -x): sea in front (bones 1..6), face and lip (6..28),
	//! outer lip and back (28..46), sea behind (46..49). _hollow 0 (mushy) to 1 (hollow); _pose 0-1 swell, 3 lip pitching,
	//! 5 lip landed (on the face when mushy, on the flat in front when hollow); pose -1 is the crushed wave.
	public static Vector2[] getProfile(float _hollow, float _pose)
	{
		float steep = Mathf.Min(_pose, 3f) / 3f;
		float curl = steep > 0 ? steep * steep : 0f;
		float lip = Mathf.Clamp01((_pose - 3f) / 2f);
		float face = 1.5f - 0.6f * _hollow;
		float width = 3.5f + (face - 3.5f) * steep;
		float top = 0.55f + 0.45f * steep;

		Vector2 tip = Vector2.Lerp(new Vector2(0.7f * face, 0.92f), new Vector2(Mathf.Lerp(0.45f * face, -0.6f, _hollow), 0.6f * (1f - _hollow)), lip);
		tip.y += 0.5f * lip * (1f - lip) * _hollow;
		Vector2 c1 = Vector2.Lerp(new Vector2(width * 0.5f, 0f), new Vector2(face, 0f), curl);
		Vector2 c2 = Vector2.Lerp(new Vector2(width * 0.5f, top), new Vector2(Mathf.Lerp(1.1f * face, 0.4f * face, _hollow * lip), 1.35f + 0.5f * _hollow * lip), curl);

		Vector2[] pts = new Vector2[NB_BONES];
		float yMax = 0f;
		for (int j = 1; j <= LIP_BONE; j++)
		{
			pts[j] = j <= 6 ? new Vector2((j - 6) * 0.6f, 0f) : bezier(Vector2.zero, c1, c2, Vector2.Lerp(new Vector2(width, top), tip, curl), (j - 6) / 22f);
			yMax = Mathf.Max(yMax, pts[j].y);
		}
		int crest = 1;
		for (int j = 1; j <= LIP_BONE; j++)
		{
			pts[j].y *= top / yMax;
			crest = pts[j].y > pts[crest].y ? j : crest;
		}

		float thickness = 0.15f * curl;
		tip = pts[LIP_BONE];
		Vector2 c3 = Vector2.Lerp(tip + new Vector2(0.6f, 0f), new Vector2(c2.x - thickness, c2.y * top / yMax + thickness), curl);
		Vector2 c4 = pts[crest] + new Vector2(1.25f, thickness);
		for (int j = LIP_BONE + 1; j < NB_BONES; j++)
		{
			pts[j] = j <= 46 ? bezier(tip, c3, c4, new Vector2(pts[crest].x + 2.5f, 0f), (j - LIP_BONE) / 18f) : pts[j - 1] + new Vector2(0.6f, 0f);
		}

		for (int j = 1; j < NB_BONES; j++)
		{
			pts[j] *= 0.4f; // YRWaveDisplay.METERS_TO_WORLD
		}
		return pts;
	}

	protected static Vector2 bezier(Vector2 _p0, Vector2 _p1, Vector2 _p2, Vector2 _p3, float _t)
	{
		float u = 1f - _t;
		return u * u * u * _p0 + 3f * u * u * _t * _p1 + 3f * u * _t * _t * _p2 + _t * _t * _t * _p3;
	}
}
