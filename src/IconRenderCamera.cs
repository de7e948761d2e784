using UnityEngine;

/// <summary>
/// Renders every avatar's model into one shared texture, one cell each by index, so the skin shop
/// rows can show their part of it.
/// </summary>
[RequireComponent(typeof(Camera))]
public class IconRenderCamera : MonoBehaviour
{
    public int columns = 4;
    public int rows = 4;
    public int cellSize = 256;
    public float cellWorldSize = 2;

    private RenderTexture m_texture;

    public Texture Texture
    {
        get
        {
            if (m_texture == null)
            {
                m_texture = new RenderTexture(columns * cellSize, rows * cellSize, 24);
                GetComponent<Camera>().targetTexture = m_texture;
            }
            return m_texture;
        }
    }

    /// <summary>
    /// Places the model in front of the camera, in the cell of its index.
    /// </summary>
    public void Set(int index, GameObject player)
    {
        Vector3 position = new Vector3((index % columns + 0.5f - columns / 2f) * cellWorldSize,
            (rows / 2f - index / columns - 0.5f) * cellWorldSize, 10);
        player.transform.position = transform.position + transform.rotation * position;
    }

    /// <summary>
    /// The cell of the index in the texture, from the bottom left, in 0 to 1.
    /// </summary>
    public void GetUV(int index, ref Rect uv)
    {
        uv = new Rect((float)(index % columns) / columns, (float)(rows - 1 - index / columns) / rows, 1f / columns, 1f / rows);
    }
}
