/*
 * Two delegate types whose handlers receive a GameObject.
 */
using UnityEngine;

public delegate void ButtonEvent(GameObject obj);

public delegate void ItemEvent(GameObject obj);
