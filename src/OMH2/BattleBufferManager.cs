using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The battle scene's roots that spawned objects are parented to: weapons under s_objectRoot,
    /// other items under s_itemRoot. Each is made on first use in the loaded scene, so a new
    /// battle scene gets new ones.
    /// </summary>
    public static class BattleBufferManager
    {
        private static GameObject m_objectRoot;
        private static GameObject m_itemRoot;

        public static GameObject s_objectRoot
        {
            get { return GetRoot(ref m_objectRoot, "ObjectRoot"); }
        }

        public static GameObject s_itemRoot
        {
            get { return GetRoot(ref m_itemRoot, "ItemRoot"); }
        }

        private static GameObject GetRoot(ref GameObject root, string name)
        {
            if (root == null)
            {
                root = new GameObject(name);
            }
            return root;
        }
    }
}
