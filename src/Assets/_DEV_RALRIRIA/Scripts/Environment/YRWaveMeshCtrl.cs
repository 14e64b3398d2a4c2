/*
 * Builds and keeps a grid mesh whose vertices are stored column by column, so every lookup here
 * uses the index column*__nbLines + line. Awake allocates the mesh and fills vertices, triangles,
 * flat normals and UVs, then builds a decoy mesh from this controller. setVertice writes into the
 * shared vertex array, and Update pushes that array to the mesh each frame, recomputes normals and
 * refreshes the decoy. The position getters scale a stored vertex by the transform's local scale
 * and add its position, while the face lookups map a world point to a grid cell and return that
 * cell's four corners. Awake must run before any getter, because the arrays and cachedTransform
 * are created there.
 */
using UnityEngine;

public class YRWaveMeshCtrl : MonoBehaviour
{
	public MeshFilter m_meshDecoyFilter;
	
	protected int __nbColumns = 40;
	protected int __nbLines = 50;
	
	protected Transform cachedTransform;
	
	protected float INV_NB_COLUMN;
	protected float INV_NB_LINE;
	
	protected Vector3[] __vertices;
	protected int[] __triangles;
	protected Vector3[] __normals;
	protected Vector2[] __uvs;
	protected Mesh __mesh;
	protected YRWaveMeshDecoy __meshDecoy;
	public YRWaveMeshCtrl()
	{
	}
	
	private void Awake()
	{
		cachedTransform = transform;
		
		// createUVsForPlan reads these inverses, so they must be set before it runs; with 40
		// columns INV_NB_COLUMN is 0.025.
		INV_NB_LINE = 1.0f / (float)__nbLines;
		INV_NB_COLUMN = 1.0f / (float)__nbColumns;
		
		__mesh = new Mesh();
		__mesh.name = "waveMesh";
		__mesh.MarkDynamic();
		GetComponent<MeshFilter>().mesh = __mesh;
		
		createVerticesWithPlane();
		createTriangles();
		createNormals();
		createUVsForPlan();
		
		__mesh.vertices = __vertices;
		__mesh.triangles = __triangles;
		__mesh.normals = __normals;
		__mesh.uv = __uvs;
		
		ISUtils.TangentSolver(__mesh);
		
		__mesh.Optimize();
		
		// WorldToProjectedFace returns this same instance on every call, so a caller's face
		// changes on the next lookup.
		tmpFace = new YRQuadFace3D();
		__meshDecoy = new YRWaveMeshDecoy(this);
		m_meshDecoyFilter.mesh = __meshDecoy.decoyMesh;

	}
	
	private void Update()
	{
		// The array is reassigned so that edits made through setVertice reach the mesh; normals
		// are recomputed because the vertices moved, and the decoy updates last, after the new
		// vertices are set.
		__mesh.vertices = __vertices;
		__mesh.RecalculateNormals();
		__meshDecoy.UpdateMesh();
	}
	
	public float getVerticeZ(int _numColumn, int _numBone)
	{
		// Column 2, bone 31 reads vertex 2*50+31 = 131.
		return __vertices[_numColumn*__nbLines+_numBone].z;
	}

	//! the mesh's point between columns and lines (bilinear, in the mesh's space); zero off the mesh
	public Vector3 getVertice(float _column, float _line)
	{
		int c = Mathf.FloorToInt(_column), l = Mathf.FloorToInt(_line);
		// Both corners c+1 and l+1 are read, so column 38.5 works (c=38, c+1=39<40) but column
		// 39.2 returns zero.
		if (c < 0 || l < 0 || c+1 >= __nbColumns || l+1 >= __nbLines) return Vector3.zero;
		Vector3 a = Vector3.Lerp(__vertices[c*__nbLines+l], __vertices[c*__nbLines+l+1], _line-l);
		Vector3 b = Vector3.Lerp(__vertices[(c+1)*__nbLines+l], __vertices[(c+1)*__nbLines+l+1], _line-l);
		return Vector3.Lerp(a, b, _column-c);
	}

	protected void createVerticesWithPlane()
	{
		__vertices = new Vector3[__nbColumns*__nbLines];
		
		for(int i=0;i<__nbColumns;i++)
		{           
			int tmpIndex	 = i*__nbLines; // generic tmp value
			Vector3 tmpVertice	 = new Vector3(-2000, 0, (__nbColumns-i)); // generic tmp value
			__vertices[tmpIndex] = tmpVertice;

			for(int j=1;j<__nbLines;j++)
			{
				tmpIndex = i*__nbLines+j;
				tmpVertice = new Vector3( j , 0 , (__nbColumns-i));
				__vertices[tmpIndex] = tmpVertice;
			}
		}
	}
	
	protected void createTriangles()
	{
		// (40-1)*(50-1) cells with two triangles of three indices each gives 11466 entries. The
		// loop starts at column 1 so that each column is joined to the one before it.
		__triangles = new int[(__nbColumns-1)*(__nbLines-1)*2*3]; // Wave is one face less than bones on both axis
		int index = 0;
		
		for(int n=1;n<__nbColumns;n++)
		{
			for(int m=0;m<__nbLines-1;m++)
			{
				// current bone as reference
				int current_pt_index    = n*__nbLines + m;
				// color column LEFT as reference
				int prev_pt_index       = current_pt_index-__nbLines;
				// color column LEFT, line DOWN as reference
				int prev_below_pt_index = current_pt_index-__nbLines+1;
				// color col CURRENT, line DOWN as reference
				int below_pt_index      = current_pt_index+1;
				
				// Cube 1/2
				__triangles[index] = prev_below_pt_index;
				__triangles[index+1] = current_pt_index;
				__triangles[index+2] = prev_pt_index;
				index+=3;
				
				// Cube 2/2
				__triangles[index] = current_pt_index;
				__triangles[index+1] = prev_below_pt_index;
				__triangles[index+2] =below_pt_index;
				index+=3;
			}
		}
	}
	
	protected void createNormals()
	{
		__normals = new Vector3[__nbColumns*__nbLines];
		for(int n=0;n<__nbColumns;n++)
		{
			for(int m=0;m<__nbLines;m++)
			{
				int index = n*__nbLines + m;
				__normals[index] = new Vector3(0,1,0);
			}
		}
	}
	
	protected void createUVsForPlan()
	{
		__uvs = new Vector2[__nbColumns*__nbLines];
		
		for(int i=0;i<__nbColumns;i++)
		{
			int index = i*__nbLines;
			__uvs[index] = new Vector2(Mathf.Log((float)__nbLines)*0.85f, i*INV_NB_COLUMN);
			
			for(int j=1;j<__nbLines;j++)
			{
				index = i*__nbLines+j;
				__uvs[index] = new Vector2( (__nbLines-j)*INV_NB_LINE , i*INV_NB_COLUMN );
			}
		}
	}

	public void setVertice(int _id, float _x, float _y , float _z)
	{
		// Vector3 is a struct, so storing tmpVector3 copies its value into the array.
		tmpVector3.Set(_x, _y, _z);
		__vertices[_id] = tmpVector3;
	}

	public int getNbColumns()
	{
		return __nbColumns;
	}

	public bool IsMeshReady()
	{
		return __vertices != null && __vertices.Length > 0;
	}
	
	
	#region PLANAR_MAPPING 

	public YRQuadFace3D WorldToFace(Vector3 worldPosition)
	{
		// The corners are the vertex, the next line in the same column, and the same two lines in
		// the next column.
		int index = GetClosestVerticeIndex(worldPosition);
		YRQuadFace3D eachFace = new YRQuadFace3D(	GetVerticePosition(index),
		                                         GetVerticePosition(index+1),
		                                         GetVerticePosition(index+__nbLines),
		                                         GetVerticePosition(index+1+__nbLines));
		
		return eachFace;
	}
	
	protected int GetClosestVerticeIndex(Vector3 worldPosition)
	{
		// Lets not pretend world is centered, center it here
		var wave_def_world_orig = new Vector3(-cachedTransform.position.x,
		                                      0,
		                                      __nbColumns * cachedTransform.localScale.z + cachedTransform.position.z);
		
		// j is the column index, found from world z. With scale.z 1 and position.z 0, the origin
		// is 40; world z 37.5 gives floor(2.5) = 2, which lies between column 2 (z 38) and column
		// 3 (z 37).
		int j = Mathf.FloorToInt(((-(worldPosition.z)   + wave_def_world_orig.z) / 1) / cachedTransform.localScale.z);
		int i = 0;
		
		var wave_relative_pos_x = worldPosition.x + wave_def_world_orig.x;
		
		if(wave_relative_pos_x >= 0)
		{
			if (j < 0 || __vertices.Length <= __nbLines * j)
			{
				Debug.LogError("[YRWaveMeshCtrl] About to look in an empty space in array. Returning 0.");
				return 0;
			}
			
			var vertice_x = __vertices[__nbLines*j].x * cachedTransform.localScale.x;
			// The walk stops at the first line whose scaled x reaches the point, so i-1 is the
			// line below it. The clamp to nbLines-2 keeps index+1 inside the same column.
			while(vertice_x < wave_relative_pos_x && i < __nbLines - 1)
			{
				++i;
				vertice_x = __vertices[j * __nbLines + i].x * cachedTransform.localScale.x;
			}
		}
		
		var theid = j*__nbLines + Mathf.Clamp(i-1, 0, __nbLines - 2);
		
		if(theid < 0 || theid > 2000)
		{
			Debug.LogError ("ERRRRR : " + theid);
		}
		
		return theid;
	}
	
	
	protected int GetClosestProjectedVerticeIndex(Vector3 worldPosition)
	{
		// Lets not pretend world is centered, center it here
		var wave_def_world_orig = new Vector3(-cachedTransform.position.x,
		                                      0,
		                                      __nbColumns * cachedTransform.localScale.z + cachedTransform.position.z);
		
		int j = Mathf.Clamp(Mathf.FloorToInt(((-(worldPosition.z) + wave_def_world_orig.z) / 1) / cachedTransform.localScale.z), 0, __nbColumns - 1);
		if(j < 0)
			j=0;
		
		int i = 0;
		var wave_relative_pos_y = worldPosition.y + wave_def_world_orig.y;
		
		// This walks along y instead of x, so it finds the cell by height up the column.
		if(wave_relative_pos_y >= 0)
		{
			if (__vertices.Length < __nbLines * j)
			{
				Debug.LogError("[YRWaveMeshCtrl] About to look in an empty space in array. Returning 0.");
				return 0;
			}
			
			int theindex = j*__nbLines;
			var vertice_y = __vertices[theindex].y * cachedTransform.localScale.y;
			while(vertice_y < wave_relative_pos_y && i <= __nbLines)
			{
				++i;
				float vertice_y_next = __vertices[theindex + i].y*cachedTransform.localScale.y;
				// Heights that drop along the column mean the point can't be reached by climbing,
				// and -1 tells WorldToProjectedFace to return null.
				if(vertice_y_next < vertice_y)
					return -1;
				
				vertice_y = vertice_y_next;
			}
		}
		
		var theid = j*__nbLines + Mathf.Clamp(i-1, 0, __nbLines - 2);
		
		if(theid < 0 || theid > 2000)
		{
			Debug.LogError ("ERRRRR : " + theid);
		}
		
		return theid;
	}
	
	protected YRQuadFace3D tmpFace;
	
	public YRQuadFace3D WorldToProjectedFace(Vector3 worldPosition)
	{
		int index = GetClosestProjectedVerticeIndex(worldPosition);
		if(index == -1)
		{
			return null;
		}
		
		if(index + 1 + __nbLines > 2000)
		{
			return null;
		}
		
		if(index % __nbLines == 0)
			++index;
		
		tmpFace.Set(	GetVerticePosition(index),
		           	GetVerticePosition(index+1),
		            GetVerticePosition(index+__nbLines),
		            GetVerticePosition(index+1+__nbLines));
				       
		return tmpFace;
	}
	
	public Vector3 GetVerticePosition(int x, int y)
	{
		var index = x*__nbLines + y;
		return GetVerticePosition(index);
		
	}
	
	public Vector3 GetVerticePosition(int index)
	{
		var vertice_position = __vertices[index];
		
		// Scale is applied per axis, and then the transform position is added.
		vertice_position.x *= cachedTransform.localScale.x;
		vertice_position.y *= cachedTransform.localScale.y;
		vertice_position.z *= cachedTransform.localScale.z;
		
		return vertice_position + cachedTransform.position;
	}
	
	public void GetExtremitiesVertices(ref Vector3[] extremities)
	{
		// The first half of the array holds column 0 and the second half holds the last column.
		// These are unscaled mesh-space positions, unlike GetVerticePosition.
		if(extremities == null)
			extremities = new Vector3[__nbLines * 2];
		
		for(int line=0; line < __nbLines; line++)
		{
			extremities[line] = __vertices[line];
			extremities[line + __nbLines] =  __vertices[line +  ((__nbColumns-1)*__nbLines)];
		}
	}
	
	#endregion
	protected Vector3 tmpVector3;
}
