/*
 * Row pool that alternates two templates: row i is copied from obj1 when i is even and from obj2
 * when odd. InstantiateNum hides every pooled row, re-shows the first num and creates only the
 * missing rows under this transform, so the pool grows and never shrinks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIContentTwo : MonoBehaviour {
    private List<GameObject> prefabList = new List<GameObject>();
    public GameObject obj1, obj2;

    // Use this for initialization
    void Start() {

        obj1.SetActive(false);
        obj2.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
    }

    public GameObject this[int index] {
        get { return prefabList[index]; }
    }

    /// <summary>
    /// 创建数量
    /// </summary>
    /// <param name="num">数量</param>
    public void InstantiateNum(int num) {
        CloseAll();
        for (int i = 0; i < prefabList.Count; ++i) {
            if (i >= num)
                break;
            prefabList[i].SetActive(true);
        }

        // With 3 rows pooled and num 5, row 3 is copied from obj2 and row 4 from obj1.
        if (num > prefabList.Count) {
            for (int i = prefabList.Count; i < num; ++i) {
                GameObject row;
                if (i % 2 == 0)
                    row = GameObject.Instantiate(obj1, gameObject.transform);
                else
                    row = GameObject.Instantiate(obj2, gameObject.transform);
                // Start hides the templates and a copy keeps that state, so each new row is
                // activated.
                row.SetActive(true);
                prefabList.Add(row);
            }
        }
    }

    /// <summary>
    /// 隐藏生成物体
    /// </summary>
    public void CloseAll() {
        foreach (GameObject obj in prefabList) {
            obj.SetActive(false);
        }
    }
}
