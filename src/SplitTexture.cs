/*
 * Remaps the mesh's first 24 UVs so each face samples one cell of a three-column grid over the
 * texture. It then replaces the main texture with a point-filtered copy that has no mipmaps, so
 * samples near cell edges are not blended with neighbouring cells.
 */
using UnityEngine;

/// <summary>
/// Split the on-screen texture into 9 parts.
/// Usage: Attach this script to the object to un-texturfy (removing items deserves a 'u') 
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(Renderer))]
public class SplitTexture : MonoBehaviour {
	private void Start() {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// The array is sized to the vertex count, but indices 0 to 23 are written, so the mesh
		// needs at least 24 vertices. Any extra vertices stay at (0,0).
		Vector2[] uv = new Vector2[mesh.vertices.Length];

		uv[0] = new Vector2(0f, 0f);
		uv[1] = new Vector2(0.333f, 0f);
		uv[2] = new Vector2(0f, 0.333f);
		uv[3] = new Vector2(0.333f, 0.333f);
		// Columns span 0–0.333, 0.334–0.666 and 0.667–1, with 0.001 gaps between them. Rows use
		// only 0–0.333 and 0.334–0.666.
		uv[4] = new Vector2(.334f, 0.333f);
		uv[5] = new Vector2(.666f, 0.333f);
		uv[8] = new Vector2(.334f, 0f);
		uv[9] = new Vector2(.666f, 0f);
		uv[6] = new Vector2(1f, 0f);
		uv[7] = new Vector2(.667f, 0f);
		uv[10] = new Vector2(1f, 0.333f);
		uv[11] = new Vector2(.667f, 0.333f);
		uv[12] = new Vector2(0f, .334f);
		uv[13] = new Vector2(0f, .666f);
		uv[14] = new Vector2(.333f, .666f);
		uv[15] = new Vector2(.333f, .334f);
		uv[16] = new Vector2(.334f, .334f);
		uv[17] = new Vector2(.334f, .666f);
		uv[18] = new Vector2(.666f, .666f);
		uv[19] = new Vector2(.666f, .334f);
		uv[20] = new Vector2(.667f, .334f);
		uv[21] = new Vector2(.667f, .666f);
		uv[22] = new Vector2(1f, .666f);
		uv[23] = new Vector2(1f, .334f);

		mesh.uv = uv;

		Material mat = GetComponent<Renderer>().material;
		Texture2D texture = mat.mainTexture as Texture2D;
		Texture2D newTexture = new Texture2D(texture.width, texture.height, texture.format, 1, false);
		// GetPixels needs the source texture to be readable.
		newTexture.SetPixels(texture.GetPixels());
		newTexture.filterMode = FilterMode.Point;
		newTexture.Apply();
		mat.mainTexture = newTexture;
	}
}
