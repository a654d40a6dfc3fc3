/*
 * Simulates ripples on a 51-by-51 vertex plane. At startup it builds a flat grid mesh with UVs and
 * two triangles per cell. While the left mouse button is held, a raycast presses a bell-shaped
 * dent under the cursor. About every 0.036 seconds, Update pushes the heights into the mesh, runs
 * a damped two-buffer wave step, and swaps the buffers.
 */
using UnityEngine;

public class proceduralPlaneMesh : MonoBehaviour
{
		const int WIDTH = 50;
		const int HEIGHT = 50;
		const float inverseWIDTH = 1 / (float)WIDTH;
		const float inverseHEIGHT = 1 / (float)HEIGHT;
		float accum = 0;
		const float TICK = 0.036f;
		const int RADIUS = 3;
		const int DISPLACEMENT = -10;
		float posx = 0;
		float posy = 0;
	int x = 0;
		/// <summary>
		/// Applied to every vertex each tick, so an undisturbed height halves after about 46 ticks
		/// (0.985^46 ≈ 0.5).
		/// </summary>
		float DAMPING = 0.985f;
	Vector2 hitpoint = new Vector2(0, 0);
		MeshFilter mf;
		/// <summary>
		/// Indexed [x, y]; vertex (x, y) starts at local (x, 0, y) and sits at index y * 51 + x in
		/// the flattened mesh arrays.
		/// </summary>
		Vector3[,] startVertices = new Vector3[WIDTH + 1, HEIGHT + 1];
		Vector2[,] uvMy = new Vector2[WIDTH + 1, HEIGHT + 1];
		Vector3[,] currentVertices = new Vector3[WIDTH + 1, HEIGHT + 1];
		Vector3[,] lastVertices = new Vector3[WIDTH + 1, HEIGHT + 1];

		Vector3[] meshVertices = new Vector3[(WIDTH + 1) * (HEIGHT + 1)];
		Vector2[] meshUV = new Vector2[(WIDTH + 1) * (HEIGHT + 1)];
		int[] meshTriangles = new int[WIDTH * HEIGHT * 6];

		void Awake ()
		{
				mf = GetComponent<MeshFilter> ();
		}

		// Use this for initialization
		void Start ()
		{
				// Vertices and UVs are assigned before CreateTriangles, since triangle indices
				// must refer to vertices the mesh already has.
				CreateVerticesNUV ();
				updateMesh ();
				updateMeshUV ();
				CreateTriangles ();
				accum = 0;
				copyStart2Current ();
				copyCurrent2Last ();
		}

		void CreateTriangles ()
		{
				int i = 0;

				short vertexIndex = 0;
				for (int y = 0; y < HEIGHT; y++) {
						vertexIndex = (short)(y * (WIDTH + 1));
						for (int x = 0; x < WIDTH; x++) {
								// Vertex v at a cell's lower-left corner gives triangles (v+51,
								// v+1, v) and (v+51, v+52, v+1); the largest index, 2600, fits in
								// a short.
								meshTriangles [i++] = (short)(vertexIndex + (WIDTH + 1));
								meshTriangles [i++] = (short)(vertexIndex + 1);
								meshTriangles [i++] = vertexIndex;

								meshTriangles [i++] = (short)(vertexIndex + (WIDTH + 1));
								meshTriangles [i++] = (short)(vertexIndex + (WIDTH + 1) + 1);
								meshTriangles [i++] = (short)(vertexIndex + 1);
								vertexIndex++;
						}
				}
				mf.mesh.triangles = meshTriangles;
				mf.mesh.RecalculateNormals ();
				mf.mesh.RecalculateBounds ();
		}

		void CreateVerticesNUV ()
		{
				for (int y = 0; y < WIDTH + 1; y++) {
						for (int x = 0; x < HEIGHT + 1; x++) {
								startVertices [x, y].x = x;
								startVertices [x, y].y = 0;
								startVertices [x, y].z = y;

								uvMy [x, y].x = x * inverseWIDTH;
								uvMy [x, y].y = y * inverseHEIGHT;
						}
				}
		}

		void updateMeshUV ()
		{
				int i = 0;

				for (int y = 0; y < WIDTH + 1; y++) {
						for (int x = 0; x < HEIGHT + 1; x++) {
								meshUV [i] = uvMy [x, y];
								i++;
						}
				}
				mf.mesh.uv = meshUV;
		}

		void updateMesh ()
		{
				int i = 0;
				for (int y = 0; y < WIDTH + 1; y++) {
						for (int x = 0; x < HEIGHT + 1; x++) {
								meshVertices[i] =currentVertices[x,y];
								i++;
						}

				}
				mf.mesh.vertices = meshVertices;
		}

		void copyStart2Current ()
		{
				for (int x = 0; x < WIDTH + 1; x++) {
						for (int y = 0; y < HEIGHT + 1; y++) {
								currentVertices [x, y] = startVertices [x, y];
						}
				}
		}

		void copyCurrent2Last ()
		{
				for (int x = 0; x < WIDTH + 1; x++) {
						for (int y = 0; y < HEIGHT + 1; y++) {
								lastVertices [x, y] = currentVertices [x, y];
						}
				}
		}

		void touchPoint (Vector2 point)
		{
				// Only a box of up to 8 by 8 vertices around the point is touched, clamped so
				// indices stay inside the grid.
				int minY = Mathf.Max ((int)(point.y - 4), 0);
				int maxY = Mathf.Min ((int)(point.y + 4), HEIGHT + 1);
				int minX = Mathf.Max ((int)(point.x - 4), 0);
				int maxX = Mathf.Min ((int)(point.x + 4), WIDTH + 1);
				for (int y = minY; y < maxY; y++) {
						for (int x = minX; x < maxX; x++) {
								// The height becomes -2.7^(-(d/2)^2) for distance d, e.g. -1 at
								// the point and about -0.37 two units away.
								currentVertices [x, y].y = -Mathf.Pow (2.7f, -Mathf.Pow (Vector2.Distance (point, new Vector2 (startVertices [x, y].x, startVertices [x, y].z)) / 2, 2));
						}
				}
		}

		void updateCurrentVertices (Vector2 pt)
		{
				// Each vertex with x and y of at least 1 gets 20 times a cosine ripple centred on
				// pt, shrunk by squared distance and Time.time, minus its current height.
				float 	wx = -pt.x, 
				wy = -pt.y;
				for (int x = 1; x < WIDTH + 1; x++) {
						for (int y = 1; y < HEIGHT + 1; y++) {
								currentVertices [x, y].y = 20 * 
										(Mathf.Cos (.5f * Mathf.Sqrt ((x + wx) * (x + wx) +
										(y + wy) * (y + wy)) - 6 * Time.time) /
										(.5f * ((x + wx) * (x + wx) +
										(y + wy) * (y + wy)) + 1 + 2 * Time.time) - currentVertices [x, y].y);
						}
				}
		}

		// Update is called once per frame
		void Update ()
		{
		
				if (Input.GetMouseButton (0)) {
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RaycastHit hitinfo = new RaycastHit ();
						if (Physics.Raycast (ray, out hitinfo, 100)) {
								hitpoint.x = hitinfo.point.x;
								// The hit's world x and z are used directly as grid x and y.
								hitpoint.y = hitinfo.point.z;
								touchPoint (hitpoint);
						}
				}
		
				accum += Time.deltaTime;

				// accum resets to zero instead of subtracting TICK, so at most one step runs per
				// frame.
				if (accum > TICK) {
						accum = 0;
						updateMesh ();

						for (int y = 0; y <= WIDTH; y++) {
								for (int x = 0; x <= HEIGHT; x++) {
										// Edge vertices skip the average so x±1 and y±1 stay in
										// range, but they are still damped.
										if (x > 0 && x < HEIGHT && y > 0 && y < WIDTH) {
												// Averaging the neighbours from the newer buffer and
												// subtracting the older height held here gives the
												// next wave height in place.
												currentVertices[x,y].y = (	lastVertices[x-1, y].y +
												                         	lastVertices[x+1, y].y +
												                         	lastVertices[x, y+1].y +
												                         	lastVertices[x, y-1].y )/4-currentVertices[x,y].y;
										}
										currentVertices[x,y].y *= DAMPING;
								}
						}

						// After the swap, lastVertices holds the newest heights and
						// currentVertices the older ones, which the next tick overwrites.
						Vector3[,] temp = lastVertices;
						lastVertices = currentVertices;
						currentVertices = temp;

						mf.mesh.RecalculateNormals ();
						mf.mesh.RecalculateBounds ();
				}
		}
}
