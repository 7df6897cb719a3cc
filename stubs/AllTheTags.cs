// Stand-in for the All The Tags plug-in: a Tags component holds an object's tags (the host gives
// them), HasTag asks for one, FindGameObjectsWithTag finds the active objects that have it.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace PigeonCoopToolkit.AllTheTags
{
    public class Tags : MonoBehaviour
    {
        public List<string> tags = new List<string>();

        public static ReadOnlyCollection<GameObject> FindGameObjectsWithTag(string tag) =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy && g.HasTag(tag)).ToList().AsReadOnly();
    }

    public static class TagExtensions
    {
        public static bool HasTag(this GameObject go, string tag)
        {
            var t = go.GetComponent<Tags>();
            return t != null && t.tags.Contains(tag);
        }
    }
}
