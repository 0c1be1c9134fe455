/*
 * On Start, sets the root's manual height to its active height times 16/15 on screens taller than
 * 480 pixels (720 gives 768), else to minHeight.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/UI/UIRootHeight")]
[RequireComponent(typeof(UIRoot))]
public class UIRootHeight : UIBase
{ 
	public int minHeight = 580; 
	public int maxHeight = 768; 

	void Start () 
	{ 
		UIRoot root = cachedGameObject.GetComponent<UIRoot>(); 

		if (Screen.height > 480)
		{
			var value = Mathf.RoundToInt(root.activeHeight * 16 / 15);
			root.manualHeight = value;
		}
		else 
		{
			root.manualHeight = minHeight; 
		}
	} 
} 
