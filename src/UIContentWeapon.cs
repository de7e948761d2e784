/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;

public class UIContentWeapon : MonoBehaviour {
    void Start() {
		
    }
	
    void Update() {
		
    }
}
