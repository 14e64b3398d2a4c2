/*
 * Builds and keeps up a grid mesh of __nbColumns rows by __nbLines vertices per row, with the
 * vertex at row i and column j stored at index i*__nbLines + j. Awake creates the vertex,
 * triangle, normal and UV arrays and assigns them to a new Mesh on the MeshFilter. Update then
 * writes the three offsets into the vertex array and assigns it to the mesh again, so edits made
 * through setVertice appear on the next frame. The triangle, normal and lookup helpers all use the
 * same index layout. WorldToFace and WorldToProjectedFace turn a world position into a quad of
 * four world-space vertices, converting local to world by localScale and transform.position with
 * no rotation.
 */
using UnityEngine;

public class YRHorizonMeshCtrl : MonoBehaviour {
	
	/// <summary>
	/// X coordinates that UpdateSecondLine writes each frame into columns 1, 2 and 3 of every row.
	/// </summary>
	public int decalage1, decalage2, decalage3;
	
	/// <summary>
	/// __nbColumns counts rows (index i, along z) and __nbLines counts vertices per row (index j,
	/// along x); UpdateSecondLine writes column 3, so __nbLines must be at least 4.
	/// </summary>
	public int __nbColumns = 4;
	public int __nbLines = 4;
	
	/// <summary>
	/// Reciprocals of the grid counts, set in Awake before the UV loops multiply by them.
	/// </summary>
	private float INV_NB_COLUMN;
	private float INV_NB_LINE;
	
	public Vector3[] __vertices;
	public int[] __triangles;
	public Vector3[] __normals;
	/// <summary>
	/// One normal per triangle, in the same order as the index triples in __triangles.
	/// </summary>
	public Vector3[] __triNormals;
	public Vector2[] __uvs;
	
	public Mesh __mesh;
	
	public MeshCollider __meshCollider;
	
	/// <summary>
	/// Scratch edge vectors, overwritten for every triangle in updateTriNormals.
	/// </summary>
	public Vector3 __u;
	public Vector3 __v;
	private Vector3 tmpVector3;
	
	public Vector2 __currentTriangle;

	private void Awake() {
	
		INV_NB_LINE = 1f / __nbLines;
		INV_NB_COLUMN = 1f / __nbColumns;
		
		__mesh = new Mesh();
		__mesh.name = "horizonMesh";
		
		// The mesh must exist before UpdateSecondLine, which assigns vertices to it; this needs a
		// MeshFilter on the same GameObject.
		GetComponent<MeshFilter>().mesh = __mesh;
		
		createVerticesWithPlane ();
		UpdateSecondLine();
		
		createTriangles ();
		createNormals ();
		createTriNormals ();
		
		createUVsForPlan(); 
		
		// Vertices are assigned before triangles because Unity rejects triangle indices beyond the
		// current vertex count.
		__mesh.vertices = __vertices;
		__mesh.triangles = __triangles;
		__mesh.normals = __normals;
		__mesh.uv = __uvs;
		
		ISUtils.TangentSolver(__mesh);
		
		__u = new Vector3 (0f, 1f, 0f);
		__v = new Vector3 (0f, 1f, 0f);
		
		__currentTriangle = new Vector2();
	}
	
	private void Update() {
		UpdateSecondLine();
	}

	protected void createVertices() {
		
		__vertices = new Vector3[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) {
			for(int j=0; j<__nbLines; j++) {
				
				int n = i*__nbLines + j;
				// Unit-spaced grid: column j sits at x = j and row i at z = __nbColumns - i, so
				// with 4 rows z runs 4, 3, 2, 1.
				Vector3 vertice = new Vector3((float) j, 0f, (float)(__nbColumns-i));
				__vertices[n] = vertice;
			}
		}
		
	}
	
	protected void createVerticesWithPlane() {
		
		__vertices = new Vector3[__nbColumns * __nbLines];
		int n;
		for (int i=0; i<__nbColumns; i++) 
		{
			for(int j=0; j<__nbLines; j++) 
			{
				n = i*__nbLines + j;
				Vector3 vertice = new Vector3((float) j, 0f, (float)(__nbColumns-i));
				__vertices[n] = vertice;
			}
		}
		
		// Moves the first row to z = 100 and the last to z = -100, so with 4 rows z becomes 100,
		// 3, 2, -100.
		for(int i=0; i<__nbLines; i++) 
		{
			n = i;
			__vertices[n].z = 100;
	
			n = (__nbColumns-1) * __nbLines + i;
			__vertices[n].z = -100;
		}
		
		// The first vertex of each row goes to x = -100 and the last to x = 100, so a wide border
		// surrounds the unit-spaced inner vertices.
		for(int j=0; j<__nbColumns; j++) 
		{
			n = j*__nbLines;
			__vertices[n].x = -100;
			
			n = j*__nbLines + (__nbLines-1);
			__vertices[n].x = 100;
		}
	}
	
	private void UpdateSecondLine()
    {
        // With the default __nbLines of 4, column 3 is the last vertex of its row, so decalage3
        // replaces the x of 100 set by createVerticesWithPlane.
        for (int i=0; i < __nbColumns; ++i)
        {
            int n = i * __nbLines + 1;
            __vertices[n].x = decalage1;
            
            n = i * __nbLines + 2;
            __vertices[n].x = decalage2;
             
            n = i * __nbLines + 3;
            __vertices[n].x = decalage3;

           
        }
        // Assigning the array again is what carries in-place edits into the rendered mesh.
        __mesh.vertices = __vertices;
    }

	protected void createTriangles() {
		
		// Two triangles for each quad between neighbouring rows; a 4 by 4 grid gives 3*3*2 = 18
		// triangles and 54 indices.
		__triangles = new int[(__nbColumns-1)*(__nbLines-1)*2*3];
		
		int nb = 0;
		for (int i=1; i<__nbColumns; i++) {
			for (int j=0; j<__nbLines-1; j++) {
				// n1 is the vertex above n in row i-1, n2 is right of n1 and n3 is right of n;
				// quad (i, j) yields triangles ((i-1)*(__nbLines-1)+j)*2 and the one after it.
				int n = i * __nbLines + j;
				
				int n1 = n          - __nbLines;
				int n2 = n - __nbLines  + 1;
				int n3 = n                  + 1;
				
				__triangles[nb  ] = n2;
				__triangles[nb+1] = n ;
				__triangles[nb+2] = n1;
				
				nb += 3;
				
				__triangles[nb  ] = n                          ;
				__triangles[nb+1] = n2                         ;
				__triangles[nb+2] = n3                         ;
				
				nb += 3;
			}
		}
	}
	
	
	
	
	protected void createNormals() {
		__normals = new Vector3[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) {
			for(int j=0; j<__nbLines; j++) {
				int n = i*__nbLines + j;
				
				__normals[n] = new Vector3(0f, 1f, 0f);
			}
		}
	}
	
	protected void createTriNormals() {
		
		if (__triangles != null) {
			int nbTri = __triangles.Length / 3;
			
			__triNormals = new Vector3[nbTri];
			
			for (int i=0; i<nbTri; i++) {
					Vector3 triNormal = new Vector3(0f, 1f, 0f);
					
					__triNormals[i] = triNormal;
			}
		}
	}
	
	
	protected void createUVs() 
	{
		__uvs = new Vector2[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) 
		{
			for(int j=0; j<__nbLines; j++) {
				int n = i*__nbLines + j;
				// u runs from 1 at column 0 down to 1/__nbLines, and v runs from 0 down the rows
				// to (__nbColumns-1)/__nbColumns.
				__uvs[n] = new Vector2((__nbLines-j)*INV_NB_LINE, i*INV_NB_COLUMN);
			}
		}
	}
	
	protected void createUVsForPlan()
	{
		int n;
		__uvs = new Vector2[__nbColumns * __nbLines];

        //Compute the uvs for the first column 
        for (int i = 0; i < __nbColumns;++i )
        {
            n = i * __nbLines;
            // The border vertices at x = -100 and x = 100 get u values of 2 and 0; with 4 lines,
            // the inner vertices get 0.75 and 0.5.
            __uvs[n] = new Vector2(2.0f, i * INV_NB_COLUMN);
        }

        for (int i = 0; i < __nbColumns; ++i)
        {
            for (int j = 1; j < __nbLines - 1; ++j)
            {
                n = i * __nbLines + j;
                __uvs[n] = new Vector2((__nbLines - j) * INV_NB_LINE, i * INV_NB_COLUMN);
            }
        }

        //Compute the uvs for the last column 
        for (int i = 0; i < __nbColumns; ++i)
        {
            n = i * __nbLines + __nbLines-1;
            __uvs[n] = new Vector2(0.0f, i * INV_NB_COLUMN);
        }
	}
	
	
	/*
	 * 
	 * Call this method to update the normals after issuing 
	 * a translation of the wave
	 * 
	 */
	public void updateNormals(bool _debug = false) {
		
		// The array is rebuilt, so only rows 1 to __nbColumns-3 and columns 1 to __nbLines-2 get
		// values and the rest stay zero; the result is not assigned to the mesh.
		__normals = new Vector3[__nbColumns * __nbLines];
		
		Vector3 sum;
		sum = new Vector3();
		for (int i=1; i<__nbColumns-2; i++) {
			for (int j=1; j<__nbLines-1; j++) {
				
				// Compute Sum of all triangles
				sum.Set(0, 0, 0);
				int n = i*__nbLines + j;
				
				// Reads __triNormals, so updateTriNormals must run first for moved vertices to
				// count.
				int[] ids = getTriNormalIdsAroundVertices(i, j);
				
				// Add all triangle around 
				foreach(int id in ids) {
					sum.Set(
						sum.x 	+ __triNormals[id].x
						, sum.y + __triNormals[id].y
						, sum.z + __triNormals[id].z
					);
				}
				
				// Normalize it !
				sum.Normalize();
				__normals[n].Set(sum.x, sum.y, sum.z);
			}
		}
	}
	
	/*
	 * 
	 * Call this method if you have to update noraml !
	 * 
	 */
	public void updateTriNormals(bool _debug = false) {
		
		if (__triNormals != null) {
			for (int i=0; i<__triNormals.Length; i++) {
				int n = i*3;
				int n1 = __triangles[n  ];
				int n2 = __triangles[n+1];
				int n3 = __triangles[n+2];
				
				// Edges are taken from the second vertex; for a unit quad's first triangle, v =
				// (1,0,1) and u = (0,0,1), and u cross v gives (0,1,0), pointing up.
				__v.Set(__vertices[n1].x - __vertices[n2].x, __vertices[n1].y - __vertices[n2].y, __vertices[n1].z - __vertices[n2].z);
				__u.Set(__vertices[n3].x - __vertices[n2].x, __vertices[n3].y - __vertices[n2].y, __vertices[n3].z - __vertices[n2].z);
				
				__triNormals[i].x = __u.y * __v.z - __u.z * __v.y;
				__triNormals[i].y = __u.z * __v.x - __u.x * __v.z;
				__triNormals[i].z = __u.x * __v.y - __u.y * __v.x;
				
				// Unity's Normalize sets a near-zero vector, such as one from a degenerate
				// triangle, to zero.
				__triNormals[i].Normalize();
				
		}
	
	}
	
	}
	
	protected void UpdateUVs() {
		__uvs = new Vector2[__nbColumns * __nbLines];
		
		for (int i=0; i<__nbColumns; i++) {
			for(int j=0; j<__nbLines; j++) {
				int n = i*__nbLines + j;
				__uvs[n] = new Vector2((__nbLines-j)*INV_NB_LINE, i*INV_NB_COLUMN);
			}
		}
	}
	
	public Vector3[] GetVertices() {
		return __vertices;
	}
	
	public Vector3 GetVertice(int _x, int _y) {
		// _x is the row and _y the column.
		return __vertices[_x*__nbLines + _y];
	}
	
	public bool HasVertices() {
		return (__vertices != null);
	}
	
	public bool IsMeshEmpty() {
		return (__vertices.Length <= 0);
	}

	public bool IsMeshReady()
	{
		// Unlike IsMeshEmpty, this also returns false when the array was never created.
		return __vertices != null && __vertices.Length > 0;
	}
	
	protected int[] getTriNormalIdsAroundVertices(int _i, int _j) {
		
		int[] _ids = new int[6];
		
		int nb = 0;
		
		// Adds 1, 2 and 3 to ((_i-1)*(__nbLines-1)+_j-1)*2, then 3, 2 and 1 to
		// (_i*(__nbLines-1)+_j-2)*2; for _i = 1 and _j = 1 with 4 lines this gives 1, 2, 3, 7, 6,
		// 5.
		_ids[nb  ] = (((_i-1) * (__nbLines-1) + (_j-1))) * 2 	+ 1;
		_ids[nb+1] = (((_i-1) * (__nbLines-1) + (_j-1))) * 2 	+ 2;
		_ids[nb+2] = (((_i-1) * (__nbLines-1) + (_j-1))) * 2 	+ 3;
		nb+=3;
		
		_ids[nb  ] = (((_i  ) * (__nbLines-1) + (_j-2))) * 2 	+ 3;
		_ids[nb+1] = (((_i  ) * (__nbLines-1) + (_j-2))) * 2 	+ 2;
		_ids[nb+2] = (((_i  ) * (__nbLines-1) + (_j-2))) * 2 	+ 1;
		
		return _ids;
	}

	
	public void setVertice(int _id, float _x, float _y, float _z) {
		tmpVector3.Set(_x, _y, _z);
		// Changes only the array; the mesh takes the change on the next Update, and columns 1 to 3
		// have their x replaced by the offsets.
		__vertices[_id] = tmpVector3;
	}
	
	public void setNormal(int _id, float _x, float _y, float _z) {
		// Changes only __normals; after Awake, nothing in this class assigns __normals to the
		// mesh.
		__normals[_id].x = _x;
		__normals[_id].y = _y;
		__normals[_id].z = _z;
	}
	
	public int getTriangleId(ref Vector2 _triangle) {
		// x picks the row band and y the triangle within it, with (__nbLines-1)*2 triangles per
		// band; with 4 lines, (1, 3) gives 1*6 + 3 = 9.
		return (int) (_triangle.x * (__nbLines-1)*2f + _triangle.y);
	}
	
	public void getTriangleNormal(Vector2 _triangle, ref Vector3 _normal) {
		if (__mesh != null) {
			int triangle = getTriangleId(ref _triangle);
			Debug.Log("Triangle id : "+triangle);
			// Adds up the three vertex normals stored in the mesh rather than __triNormals; when
			// __mesh is null, _normal is left as passed in.
			int ver = __triangles[triangle * 3];
			
			Vector3 normal1 = __mesh.normals[ver];
			Vector3 normal2 = __mesh.normals[__triangles[triangle * 3 + 1]];
			Vector3 normal3 = __mesh.normals[__triangles[triangle * 3 + 2]];
			
			_normal.x = normal1.x + normal2.x + normal3.x;
			_normal.y = normal1.y + normal2.y + normal3.y;
			_normal.z = normal1.z + normal2.z + normal3.z;
			_normal.Normalize();
		}
	}
	
	public void getTriangleInclination(Vector2 _triangle, ref Vector2 _inclination) {
		
		Vector3 triNormal;
		triNormal = new Vector3();
		getTriangleNormal(_triangle, ref triNormal);
		
		float normalX = triNormal.x, normalY = triNormal.y, normalZ = triNormal.z;

		// 57.29578 converts radians to degrees; for a normal of (0,1,0), x is 0 and the positive-y
		// branch gives y = 180.
		_inclination.x = Mathf.Atan(normalZ / normalY) * 57.29578f;
		
		if (normalY <= 0) {
			_inclination.y = -Mathf.Atan(normalX / normalY) * 57.29578f;
		}
		else {
			_inclination.y = 180f - Mathf.Atan(normalX / normalY) * 57.29578f;
		}
	}
	
	
	public YRQuadFace3D WorldToFace(Vector3 worldPosition) {
		
		int verticeIndex = GetClosestVerticeIndex(worldPosition);
		
		YRQuadFace3D face = new YRQuadFace3D(
			GetVerticePosition(verticeIndex),
            GetVerticePosition(verticeIndex + 1),
            GetVerticePosition(verticeIndex + __nbLines),
            GetVerticePosition(verticeIndex + 1 + __nbLines)
		);
		return face;
	}
	
	int GetClosestVerticeIndex(Vector3 worldPosition) {
		// center.z is the world z of row 0 at unit spacing, so (center.z - z) / scale.z gives the
		// row; with 4 rows, scale.z of 2 and position.z of 0, z = 5 gives floor(1.5) = 1.
		Vector3 center = new Vector3(-transform.position.x, 0f, ((float)__nbColumns * transform.localScale.z + transform.position.z));
		int yPosition = Mathf.FloorToInt((-worldPosition.z+center.z) * 1f / transform.localScale.z);
		int xPosition = 0;
		float vertUnscaledX = worldPosition.x + center.x;
		if (vertUnscaledX >= 0){
			float unscaledCurrentX = __vertices[__nbLines*yPosition].x * transform.localScale.x;
			
			// Walks along the row until a vertex's scaled x reaches the point's x relative to the
			// transform, then steps back one within 0 to __nbLines-2; a point left of the
			// transform gets column 0.
			while (unscaledCurrentX < vertUnscaledX && xPosition < __nbLines - 1) {
				xPosition++;
				unscaledCurrentX = __vertices[yPosition*__nbLines + xPosition].x * transform.localScale.x;
			}
		}
		return (yPosition*__nbLines + Mathf.Clamp (xPosition-1 , 0 , (__nbLines -2)));	
	}
	
	int GetClosestProjectedVerticeIndex(Vector3 worldPosition) {
		Vector3 center = new Vector3(-transform.position.x, 0f, ((float)__nbColumns * transform.localScale.z + transform.position.z));
		int yPosition = Mathf.FloorToInt((-worldPosition.z+center.z) * 1f / transform.localScale.z);
		int xPosition = 0;
		float vertUnscaledY = worldPosition.y + center.y;
		// Uses the same row lookup but walks by height; center.y is 0, so world y is compared
		// directly, and a drop in height along the row returns -1.
		if (vertUnscaledY >= 0){
			float unscaledCurrentY = __vertices[__nbLines*yPosition].y * transform.localScale.y;
			while (unscaledCurrentY < vertUnscaledY && xPosition <= __nbLines) {
				xPosition++;
				float nextUnscaledY = __vertices[yPosition*__nbLines + xPosition].y * transform.localScale.y;
				if (nextUnscaledY < unscaledCurrentY) { return -1; }
				unscaledCurrentY = nextUnscaledY;
			}
		}
		return (yPosition*__nbLines + Mathf.Clamp (xPosition-1 , 0 , (__nbLines -2)));	
	}
	
	
	public YRQuadFace3D WorldToProjectedFace(Vector3 worldPosition) {
		
		int verticeIndex = GetClosestProjectedVerticeIndex(worldPosition);
		
        if (verticeIndex == -1)
        {
            return null;
        }
        // A quad that would start at the first vertex of a row is moved one column to the right.
        if ((verticeIndex % __nbLines) == 0)
        {
            verticeIndex += 1;
        }


		YRQuadFace3D face = new YRQuadFace3D(
			GetVerticePosition(verticeIndex),
            GetVerticePosition(verticeIndex + 1),
            GetVerticePosition(verticeIndex + __nbLines),
            GetVerticePosition(verticeIndex + 1 + __nbLines)
		);
		return face;
	}
	
	public Vector3 GetVerticePosition(int x, int y){
		
		int index = x*__nbLines + y;
		return GetVerticePosition(index);
	}
	
	public Vector3 GetVerticePosition(int index){
		// Converts by scale and translation only; rotation is not applied.
		Vector3 position = __vertices[index];
		position.x *= transform.localScale.x;
		position.y *= transform.localScale.y;
		position.z *= transform.localScale.z;
		return position +transform.position;
	}
	
	public int GetTriangleId(int vertexIndex){
		// Recovers the row as the whole part of index / __nbLines and column - 1 from the
		// fraction; with 4 lines, index 6 gives 1.5, so row 1 and (3*1 + 1)*2 = 8.
		float rowIndex = vertexIndex * INV_NB_LINE;
		int xPosition = (int)rowIndex;
		int yPosition = (int)((rowIndex - xPosition) * __nbLines - 1f);
		return  ((((__nbLines-1)*xPosition) + yPosition) * 2);
	}
	
	public void DrawVerticeNormal(int x , int y, float size, Color color){
		int index = x*__nbLines + y;
		DrawVerticeNormal(index,  size, color);
	}
	
	public void DrawVerticeNormal(int index, float size, Color color){
		Vector3 position = __vertices[index];
		
		position.x *= transform.localScale.x;
		position.y *= transform.localScale.y;
		position.z *= transform.localScale.z;
		
		Debug.DrawRay(position+transform.position, __normals[index]*size, color);
	}
	
	public void DrawVerticesNormals(){
		
		for (int index = 0; index < __vertices.Length; index++) {
			
			Vector3 position = __vertices[index];
		
			position.x *= transform.localScale.x;
			position.y *= transform.localScale.y;
			position.z *= transform.localScale.z;
			
			Debug.DrawRay(position+transform.position, __normals[index]*0.3f, Color.blue);
		}
	}

	public void DrawTriangleNormal(int index, float size, Color color){
		
		// The ray starts at the world origin, not at the triangle.
		Debug.DrawRay(Vector3.zero, __triNormals[index]*size, color);
		
	}
	
	private void OnDrawGizmosSelected(){
		
	}
}
