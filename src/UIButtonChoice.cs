/*
 * Two-way switch: each click on the UIEventButton, which must sit on the same object, flips select
 * between 0 and 1, shows image1 or image2 and gives the matching text selectColor and the other
 * normalColor, then raises onButtonClick with this object. SetState sets the choice without
 * raising the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonChoice : MonoBehaviour {
    public GameObject image1;
    public GameObject text1;

    public GameObject image2;
    public GameObject text2;

    public Color selectColor;
    public Color normalColor;

    public int select = 0;

    void Start() {
        UIEventButton button = this.GetComponent<UIEventButton>();
        button.onButtonClick += onButtonUp;
        select = 0;
        UpdateState();
    }

    public event ButtonEvent onButtonClick;

    void onButtonUp(GameObject obj) {
        select = select == 0 ? 1 : 0;
        UpdateState();

        if (onButtonClick != null) {
            onButtonClick(this.gameObject);
        }
    }

    public void SetState(int state) {
        this.select = state;
        UpdateState();
    }

    void UpdateState() {
        // Any nonzero select, such as 2 from SetState, shows the second option, and the next click
        // turns it into 0.
        if (select == 0) {
            image1.SetActive(true);
            image2.SetActive(false);
            text1.GetComponent<Text>().color = selectColor;
            text2.GetComponent<Text>().color = normalColor;
        }
        else {
            image1.SetActive(false);
            image2.SetActive(true);
            text1.GetComponent<Text>().color = normalColor;
            text2.GetComponent<Text>().color = selectColor;
        }
    }
}
