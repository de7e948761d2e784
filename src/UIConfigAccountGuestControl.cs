/*
 * Panel controller whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfigAccountGuestControl : UIPanelControl {
    void Start() {

    }

    void Update() {
    }
}
