/*
 * Settings for a dialog frame: texts, localization data, alignment, color and whether confirming
 * closes it.
 */
using UnityEngine;

public class UIFrameData  {

	public string title;
	public string text;			//本地化文本
	public string[] textdata;	//本地化数据
	public string buttonText;
    public TextAnchor textAnchor;
    public Color32 color;
    public bool okExit;         //点击确认退出
}
