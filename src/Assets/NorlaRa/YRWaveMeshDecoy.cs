using UnityEngine;

public class YRWaveMeshDecoy  
{
	private YRWaveMeshCtrl waveMesh;
	public UnityEngine.Mesh decoyMesh;
	
	private Vector3 scale; 
	
	private const int VERTEX_NUMBER = 4; 
	private const int COLUMN_NUMBER = 50;
	private const int TRIANGLE_NUMBER = 196 ;
	
	private Vector3[] vertices;
	private int[] triangles;
	
	public Vector3[] __normals;
	public Vector3[] __triNormals;
	public Vector2[] __uvs;
	
	private Vector3[] extremityColumns;
	
	public YRWaveMeshDecoy(YRWaveMeshCtrl waveMesh)
	{
		this.waveMesh = waveMesh;
		
		// Mesh
		decoyMesh = new Mesh();
		decoyMesh.name = "Decoy";
		
		// get Scale
		scale = waveMesh.transform.localScale;
		// Vertices
		vertices = new Vector3[COLUMN_NUMBER * VERTEX_NUMBER];
		CreateMesh();
		
		// Triangles
		ComputeTriangles();
		
		// Normals
		CreateNormals();
		
		// Uvs
		CreateUVs();
		
		// Call at least once to initialize the Mesh.
		decoyMesh.vertices = vertices;
	}
	
	//Create the array of vectors3 describing our mesh
	public void CreateMesh()
	{
		int x;
		int z;  
		Vector3 myVector;
		
		// We have COLUMN_NUMBER vertices on a side, we create the initial mesh in its plane
		for(z=0; z < VERTEX_NUMBER; z++)
		{
			x = z*COLUMN_NUMBER;	
			myVector = new Vector3(-2000, 0, VERTEX_NUMBER - z );
			vertices[x] = myVector;
			
			for(int i=1; i<COLUMN_NUMBER; ++i)
			{
				x = z*COLUMN_NUMBER + i;
				myVector = new Vector3(i, 0, VERTEX_NUMBER - z );
				myVector.Scale(scale);
				vertices[x] = myVector;
			}
		}
		
		// Assign our generated vertices
		decoyMesh.vertices = vertices;
	}
	
	// Must be called only once at the creation of the object
	public void ComputeTriangles()
	{
		int trianglelen = (COLUMN_NUMBER-1) * 6 * 2; 
    	triangles = new int[trianglelen];
		
		int bottomOffset = 100;
		int a = 0;
		for(int col=0; col<COLUMN_NUMBER-1; ++col) // -1 because the last adds two vertices each lap
		{
			triangles[a]		= col;
			triangles[a+2] 		= col + 50;
			triangles[a+1] 		= col + 51;
			a+=3;			
			triangles[a]		= col;
			triangles[a+2] 		= col + 51;
			triangles[a+1] 		= col + 1;
			a+=3;
		}
		
		for(int col=0; col<COLUMN_NUMBER-1; ++col)
		{
			triangles[a]		= bottomOffset + col;
			triangles[a+2] 		= bottomOffset + col + 50;
			triangles[a+1] 		= bottomOffset + col + 51;
			a+=3;			
			triangles[a]		= bottomOffset + col;
			triangles[a+2] 		= bottomOffset + col + 51;
			triangles[a+1] 		= bottomOffset + col + 1;
			a+=3;
		}
		
		decoyMesh.triangles = triangles;
	}
	
	public void UpdateMesh()
	{  
		// Update vertices, normal, uvs according to the mesh's new state
		waveMesh.GetExtremitiesVertices(ref extremityColumns);
		
		for(int i = 0 ; i < COLUMN_NUMBER ; i ++) 
		{
			extremityColumns[i].Scale(scale);
			vertices[i] = extremityColumns[i] + Vector3.forward * 200;
			vertices[i].y = 0;
			vertices[i + 50] = extremityColumns[i];
		}
		
		for(int i = COLUMN_NUMBER ; i < extremityColumns.Length ; i ++) 
		{
			extremityColumns[i].Scale(scale);
			vertices[i + 50] = extremityColumns[i];
			vertices[i + 100] = extremityColumns[i] + Vector3.back * 200;
			vertices[i + 100].y = 0;
		}
		
		// Assign our generated vertices
		decoyMesh.vertices = vertices;
		
		decoyMesh.RecalculateNormals();
		
		decoyMesh.RecalculateBounds();
	}
	
	protected void CreateNormals()
	{
		if(__normals != null)
			System.Array.Clear(__normals, 0, __normals.Length); // for oldness sake :)
		
		__normals = new Vector3[vertices.Length];
		for(int i=0; i<vertices.Length; ++i)
			__normals[i] = new Vector3(0, scale.y, 0);
		decoyMesh.normals = __normals;
	}
	
	protected void CreateUVs()
	{
		__uvs = new Vector2[COLUMN_NUMBER * VERTEX_NUMBER];
		
		int z; 
		int i;
		
		int horizNbOfVertices = COLUMN_NUMBER;
		int vertNbOfVertices = 2;
		
		float slope = 0.02f;
		
		for(z=0; z < vertNbOfVertices; z++)
		{
			i = z * horizNbOfVertices;							
			__uvs[i] = new Vector2(Mathf.Log(COLUMN_NUMBER) * 0.85f, 1 - z );
			__uvs[i + 100] = new Vector2( Mathf.Log(COLUMN_NUMBER) * 0.85f, 1 - z );
			
			for(int x=1; x<COLUMN_NUMBER; ++x)
			{
				i = z*horizNbOfVertices + x;
				__uvs[i] = new Vector2((COLUMN_NUMBER-x)* slope, 1 - z );
				__uvs[i + 100] = new Vector2((COLUMN_NUMBER-x)* slope, 1 - z );
			}
		}
		
		decoyMesh.uv = __uvs;
		
		// Tangent Solver for bumpshader : MUST BE PERFORMED AFTER UVS
		ISUtils.TangentSolver(decoyMesh);
	}
	
	
}
