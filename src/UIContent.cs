using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a template child plus its clones so rows can be addressed by index.
/// </summary>
public class UIContent : MonoBehaviour {
    private List<GameObject> prefabList = new List<GameObject>();
    public GameObject obj;
    public int Count {
        get { return prefabList.Count; }
    }
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
	}

    public GameObject this[int index] {
        get { return prefabList[index]; }
    }

    /// <summary>
    /// 创建数量
    /// </summary>
    /// <param name="num">数量</param>
    public void InstantiateNum(int num) {
        // The template itself becomes entry 0, so num 3 yields the template plus two clones; num 0
        // or less still adds the template.
        prefabList.Add(obj);
        for (int i = 0; i < num - 1; ++i) {
            prefabList.Add(GameObject.Instantiate(obj, gameObject.transform));
        }
    }

    /// <summary>
    /// 销毁生成物体
    /// </summary>
    public void DestoryObj() {
        // The template stays for a later InstantiateNum; the list starts again empty.
        foreach (GameObject row in prefabList) {
            if (row != null && row != obj)
                GameObject.Destroy(row);
        }
        prefabList.Clear();
    }
}
