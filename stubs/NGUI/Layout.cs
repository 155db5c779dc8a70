// Stand-in for NGUI's UIGrid and UIScrollView.
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    /// <summary>Lays the active children out in a row, in the order of their names.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).OrderBy(c => c.name))
            child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Moves the panel sideways by delta.</summary>
    public void Scroll(float delta) => transform.localPosition += new Vector3(delta, 0, 0);
}
