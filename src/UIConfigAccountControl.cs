/*
 * Panel controller whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfigAccountControl : UIPanelControl {
    void Start() {

    }

    void Update() {
    }
}
