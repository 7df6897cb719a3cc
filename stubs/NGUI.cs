// Stand-in for the NGUI plug-in (widgets, panels, grid, slider, toggle, centring, NGUITools):
// called members only. Nothing is drawn; each keeps its state for the host to show. The host
// delivers OnClick and OnPress(bool) to the object touched.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int width = 100;
    public Color color = Color.white;
    public Transform cachedTransform => transform;
    public GameObject cachedGameObject => gameObject;
}

public class UISprite : UIWidget { public string spriteName = ""; }
public class UILabel : UIWidget { public string text = ""; }

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public bool widgetsAreStatic;
    public Transform cachedTransform => transform;
    public GameObject cachedGameObject => gameObject;
}

/// <summary>Lays its active children out in a row, cellWidth apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 250f;
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
    public Transform GetChild(int index) => transform.GetChild(index);
}

public class UIProgressBar : MonoBehaviour { public float value; }
public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public bool value;
    public void Set(bool state) => value = state;
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }
    public void CenterOn(Transform target) => centeredObject = target.gameObject;
}

public class SpringPanel : MonoBehaviour { public Vector3 target; }

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) => go.SetActive(state);

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = Vector3.zero;
        go.layer = parent.layer;
        return go;
    }

    /// <summary>As NGUI does, each child is taken off its parent at once and destroyed at the end of the frame.</summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t.Cast<Transform>().ToList())
        {
            child.SetParent(null, false);
            Object.Destroy(child.gameObject);
        }
    }

    public static void MarkParentAsChanged(GameObject go) { }
}
