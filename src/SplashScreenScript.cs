/*
 * Shows a full-screen splash quad while scene index 1 loads additively, then destroys itself.
 * Awake scales the camera and builds the quad; the Start coroutine loads the scene, waits, and
 * removes the object.
 */
using System.Collections;
using UnityEngine;

public class SplashScreenScript : MonoBehaviour
{
    private const float WIDTH = 480f;
    private const float HEIGHT = 800f;
    private Mesh splashMesh;

    private Vector3[] vertices = new Vector3[4]
    {
        new Vector3(-240f, -400f, 10f),
        new Vector3(240f, -400f, 10f),
        new Vector3(240f, 400f, 10f),
        new Vector3(-240f, 400f, 10f)
    };

    private Vector2[] uv = new Vector2[4]
    {
        new Vector2(0f, 0f),
        new Vector2(1f, 0f),
        new Vector2(1f, 1f),
        new Vector2(0f, 1f)
    };

    private int[] triangles = new int[6] { 2, 1, 0, 3, 2, 0 };

    private void Awake()
    {
        transform.position = new Vector3(1000f, 1000f, 1000f);
        Matrix4x4 projectionMatrix = camera.projectionMatrix;
        // 2/WIDTH maps x from -240..240 onto -1..1, so the 480-wide quad spans the view
        // horizontally; only the scale entries are replaced.
        projectionMatrix.m00 = 2f / WIDTH;
        projectionMatrix.m11 = 2f / HEIGHT;
        camera.projectionMatrix = projectionMatrix;
        splashMesh = new Mesh();
        splashMesh.vertices = vertices;
        splashMesh.uv = uv;
        splashMesh.triangles = triangles;
        transform.GetComponent<MeshFilter>().mesh = splashMesh;
    }

    private IEnumerator Start()
    {
        Application.LoadLevelAdditive(1);
        // Polls once per second, so removal can lag loading completion by up to a second.
        while (Application.isLoadingLevel)
        {
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(1f);
        // Removes the whole object, including this camera and mesh.
        DestroyImmediate(gameObject);
    }
}
