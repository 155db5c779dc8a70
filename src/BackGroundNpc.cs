/*
 * Animates a mesh by swapping its material's main texture through m_list every m_speed seconds,
 * wrapping to the first texture after the last.
 */
using UnityEngine;

public class BackGroundNpc : MonoBehaviour
{
    public Texture2D[] m_list;
    private MeshRenderer m_render;
    private Material m_Material;
    private int m_count;
    private int m_index;
    private float m_speed = 0.02f;

    void Start()
    { 
        m_render = gameObject.GetComponent<MeshRenderer>();
        m_Material = m_render.material;

        m_count = m_list.Length;

        InvokeRepeating("ChangeTexture", 0, m_speed);
    }

    public void ChangeTexture()
    {
        // With three textures the sequence is 1, 2, 0, 1 and so on, since the first call advances
        // from 0 before assigning.
        if (m_index < (m_count - 1))
        {
            m_index++;
        }
        else
        {
            m_index = 0;
        }
        m_Material.mainTexture = m_list[m_index];
    }
}
